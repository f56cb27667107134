/*
 * Holds a device's firmware details: a version string, a numeric version and a validity flag. The
 * setters are internal, so only code in the same assembly assigns them, while outside callers can
 * only read the string and the flag.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// This class stores firmware information about a VectoGraph.
	/// </summary>
	public class VectoGraphFirmwareInfo
	{
		#region Class Fields

		private double _firmwareVersionNumber;
		private bool   _firmwareValid;
		/// <summary>
		/// Defaults to "0", so FirmwareVersion and ToString do not see null until a version is
		/// assigned.
		/// </summary>
		private String _firmwareVersion = "0";

		#endregion

		#region Constructors

		public VectoGraphFirmwareInfo()
		{
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Internal only, and not printed by ToString.
		/// </summary>
		internal Double FirmwareVersionNumber
		{
			get
			{
				return _firmwareVersionNumber;
			}
			set
			{
				_firmwareVersionNumber = value;
			}
		}

		#endregion

		#region Public Properties

		public String FirmwareVersion
		{
			get
			{
				return _firmwareVersion;
			}
			internal set
			{
				_firmwareVersion = value;
			}
		}

		public Boolean FirmwareValid
		{
			get
			{
				return _firmwareValid;
			}
			internal set
			{
				_firmwareValid = value;
			}
		}

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("Firmware Version  : {0}", FirmwareVersion));
			stringBuilder.AppendLine(String.Format("Hardware Is Valid : {0}", FirmwareValid));

			return stringBuilder.ToString();
		}

		#endregion
	}
}
