/*
 * Holds relay settings: whether the relay is open by default, which event types toggle it, and
 * four percentage thresholds, each with a default. The threshold setters check their range. When
 * validation is on, an out-of-range value throws and the old value stays. When validation is off,
 * the value is stored anyway and IsValid turns false. The validation mode comes from the
 * constructor and can later be changed by assembly code through Validate.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// This class encapsulates the VectoGraph relay settings.
	/// </summary>
	public class VectoGraphRelayConfiguration
	{
		#region Class Fields

		private Boolean	_toggleOnDipSurgeEvent;
		private Boolean	_toggleOnThdEvent;
		private Boolean	_toggleOnUnbalanceEvent;
		private Boolean	_toggleOnRegulationEvent;
		/// <summary>
		/// Both start true. _isValid is only ever set to false in this class, so once a bad value
		/// has been stored without validation, it stays false for this object.
		/// </summary>
		private Boolean _validate = true;
		private Boolean _isValid = true;
		private Boolean	_openByDefault = true;
		/// <summary>
		/// Defaults: THD 8, unbalance 2, and a regulation band of 95 to 105 percent.
		/// </summary>
		private Double	_thdThresholdPct = 8.0;
		private Double	_unbalanceThresholdPct = 2.0;
		private Double	_regulationLowerThresholdPctDeclaredVoltage = 95.0;
		private Double	_regulationUpperThresholdPctDeclaredVoltage = 105.0;

		#endregion

		#region Constructors

		/// <summary>
		/// With false, out-of-range values are stored and recorded through IsValid instead of
		/// throwing.
		/// </summary>
		public VectoGraphRelayConfiguration(Boolean validate = true)
		{
			_validate = validate;
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Write-only and internal, so the mode can change after construction; values already
		/// stored are not re-checked.
		/// </summary>
		internal Boolean Validate
		{
			set
			{
				_validate = value;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Read-only from outside; it reflects only values that were accepted while validation was
		/// off.
		/// </summary>
		public Boolean IsValid
		{
			get
			{
				return _isValid;
			}
		}

		public Boolean OpenByDefault
		{
			get
			{
				return _openByDefault;
			}
			set
			{
				_openByDefault = value;
			}
		}

		public Boolean ToggleOnDipSurgeEvent
		{
			get
			{
				return _toggleOnDipSurgeEvent;
			}
			set
			{
				_toggleOnDipSurgeEvent = value;
			}
		}

		public Boolean ToggleOnThdEvent
		{
			get
			{
				return _toggleOnThdEvent;
			}
			set
			{
				_toggleOnThdEvent = value;
			}
		}

		public Boolean ToggleOnUnbalanceEvent
		{
			get
			{
				return _toggleOnUnbalanceEvent;
			}
			set
			{
				_toggleOnUnbalanceEvent = value;
			}
		}

		public Boolean ToggleOnRegulationEvent
		{
			get
			{
				return _toggleOnRegulationEvent;
			}
			set
			{
				_toggleOnRegulationEvent = value;
			}
		}

		public Double ThdThresholdPct
		{
			get
			{
				return _thdThresholdPct;
			}
			set
			{
				// Negative values fail. With validation on, -1 throws before the assignment; with
				// it off, -1 is stored and IsValid becomes false. Zero is accepted.
				if (value < 0)
				{
					if (_validate)
					{
						throw new ArgumentOutOfRangeException("ThdThresholdPct", value, "Must be greater or equal to 0.");
					}
					else
					{
						_isValid = false;
					}
				}

				_thdThresholdPct = value;
			}
		}

		public Double UnbalanceThresholdPct
		{
			get
			{
				return _unbalanceThresholdPct;
			}
			set
			{
				// Same rule as ThdThresholdPct: negative values fail and zero passes.
				if (value < 0)
				{
					if (_validate)
					{
						throw new ArgumentOutOfRangeException("UnbalanceThresholdPct", value, "Must be greater or equal to 0.");
					}
					else
					{
						_isValid = false;
					}
				}

				_unbalanceThresholdPct = value;
			}
		}

		public Double RegulationLowerThresholdPctDeclaredVoltage
		{
			get
			{
				return _regulationLowerThresholdPctDeclaredVoltage;
			}
			set
			{
				// Both ends are excluded: 0 and 100 fail, while 95 and 99.9 pass.
				if ((value <= 0) || (value >= 100))
				{
					if (_validate)
					{
						throw new ArgumentOutOfRangeException("RegulationLowerThresholdPctDeclaredVoltage", value, "Must be more than 0 and less than 100.");
					}
					else
					{
						_isValid = false;
					}
				}

				_regulationLowerThresholdPctDeclaredVoltage = value;
			}
		}

		public Double RegulationUpperThresholdPctDeclaredVoltage
		{
			get
			{
				return _regulationUpperThresholdPctDeclaredVoltage;
			}
			set
			{
				// An open range from 100 to 200: 100 and 200 fail, and 105 passes. The lower and
				// upper bounds are each checked on their own, never against each other.
				if ((value <= 100) || (value >= 200))
				{
					if (_validate)
					{
						throw new ArgumentOutOfRangeException("RegulationUpperThresholdPctDeclaredVoltage", value, "Must be greater than 100 and less than 200.");
					}
					else
					{
						_isValid = false;
					}
				}

				_regulationUpperThresholdPctDeclaredVoltage = value;
			}
		}
		#endregion

		#region ToString()

		/// <summary>
		/// Lines are indented by two spaces, and IsValid is not printed.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("  OpenByDefault                              : {0}", OpenByDefault));
			stringBuilder.AppendLine(String.Format("  ToggleOnDipSurgeEvent                      : {0}", ToggleOnDipSurgeEvent));
			stringBuilder.AppendLine(String.Format("  ToggleOnThdEvent                           : {0}", ToggleOnThdEvent));
			stringBuilder.AppendLine(String.Format("  ToggleOnUnbalanceEvent                     : {0}", ToggleOnUnbalanceEvent));
			stringBuilder.AppendLine(String.Format("  ToggleOnRegulationEvent                    : {0}", ToggleOnRegulationEvent));
			stringBuilder.AppendLine(String.Format("  ThdThresholdPct                            : {0}", ThdThresholdPct));
			stringBuilder.AppendLine(String.Format("  UnbalanceThresholdPct                      : {0}", UnbalanceThresholdPct));
			stringBuilder.AppendLine(String.Format("  RegulationLowerThresholdPctDeclaredVoltage : {0}", RegulationLowerThresholdPctDeclaredVoltage));
			stringBuilder.AppendLine(String.Format("  RegulationUpperThresholdPctDeclaredVoltage : {0}", RegulationUpperThresholdPctDeclaredVoltage));

			return stringBuilder.ToString();
		}

		#endregion
	}
}
