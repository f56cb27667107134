using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Osprey.Common.DataContracts.Extensions;
using Constants = Osprey.Common.DataContracts.Constants;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Defines the abilities of an instrument.
	/// </summary>
	public class InstrumentAbilities
	{
		/// <summary>
		/// Abilities that EnableAll leaves off on Unix meters; IsAllEnabled treats them as
		/// satisfied.
		/// </summary>
		private readonly HashSet<string> DisabledMeterAbilities = new HashSet<string>
		{
			nameof(AllowDisplayTrends)
		};

		#region constructors

		/// <summary>
		/// Define all the settings to enabled
		/// </summary>
		public InstrumentAbilities() { }

		/// <summary>
		/// Define the abilities by <c>MeterTypeEnum</c>
		/// </summary>
		/// <param name="meterType"></param>
		public InstrumentAbilities(MeterTypeEnum meterType)
		{
			// Without a meter type nothing is enabled; every case calls EnableAll, and VectoNode
			// first adds more names to the disabled set so EnableAll leaves them off on Unix.
			switch (meterType)
			{
				case MeterTypeEnum.VectoNode:
					DisabledMeterAbilities.Add(nameof(HasDhcpEth));
					DisabledMeterAbilities.Add(nameof(HasSFP));

					DisabledMeterAbilities.Add(nameof(HasCurrentSensors));
					DisabledMeterAbilities.Add(nameof(HasBattery));
					DisabledMeterAbilities.Add(nameof(AllowRideThroughConfig));
					EnableAll();
					break;

				case MeterTypeEnum.VectoIII:
					EnableAll();
					NumDigitalIn = 4;
					NumDigitalOut = 4;
					// Ride-through depends on the build constant, overriding what EnableAll set.
					AllowRideThroughConfig = Constants.Meter.IsKudu;
					break;

				case MeterTypeEnum.VectoII:
					EnableAll();

					NumDigitalIn = 4;
					NumDigitalOut = 4;

					HasWifi = false;
					HasModem = false;
					AllowRideThroughConfig = false;

					break;

				default:
					EnableAll();
					NumDigitalIn = 4;
					NumDigitalOut = 4;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Gets all <c>bool</c> Properties ordered by there <c>OrderAttribute</c> value
		/// </summary>
		/// <returns>an <c>IEnumerable</c> that contains all <c>bool</c> properties with a <c>OrderAttribute</c></returns>
		public IEnumerable<PropertyInfo> GetBoolProperties()
		{
			// Wire order comes from Order attributes, not declaration order; changing or inserting
			// an Order value shifts every later bit in saved streams.
			return typeof(InstrumentAbilities).GetProperties()
				.Where(property => Attribute.IsDefined(property, typeof(OrderAttribute)) && property.PropertyType == typeof(bool))
				.OrderBy(property => ((OrderAttribute)property.GetCustomAttributes(typeof(OrderAttribute), false).Single()).Order);
		}


		/// <summary>
		/// Writes all <c>bool</c> properties to a <c>Stream</c>
		/// </summary>
		/// <param name="stream"></param>
		public void WriteBoolsToStream(Stream stream)
		{
			// Packs eight flags per byte, least significant bit first; 43 flags give six bytes,
			// the last holding three.
			byte current = 0;
			int index = 0;

			foreach (var property in GetBoolProperties())
			{
				if ((bool)property.GetValue(this))
				{
					current |= (byte)(1 << index);
				}

				index++;

				// A full byte is flushed and the accumulator restarted.
				if (index != 8) continue;
				stream.WriteByte(current);

				index = 0;
				current = 0;
			}

			// Writes the trailing partial byte so flag counts not divisible by eight are not lost.
			if (index > 0)
			{
				stream.WriteByte(current);
			}
		}

		/// <summary>
		/// Read all <c>bool</c> properties from a <c>Stream</c>
		/// </summary>
		/// <param name="stream"></param>
		public void ReadBoolsFromStream(Stream stream)
		{
			int index = 0;
			// At end of stream ReadByte returns -1, whose bits are all set, so missing bytes read
			// as true.
			int readByte = stream.ReadByte();

			foreach (var property in GetBoolProperties())
			{
				property.SetValue(this, (readByte & 1 << index) != 0);
				index++;

				if (index != 8) continue;
				readByte = stream.ReadByte();
				index = 0;
			}
		}

		/// <summary>
		/// Get all <c>non-bool</c> properties ordered by there <c>OrderAttribute</c> value
		/// </summary>
		/// <returns>an <c>IEnumerable</c> that contains all <c>non-bool</c> properties with a <c>OrderAttribute</c></returns>
		public IEnumerable<PropertyInfo> GetNonBoolProperties()
		{
			return typeof(InstrumentAbilities).GetProperties()
				.Where(property => Attribute.IsDefined(property, typeof(OrderAttribute)) && property.PropertyType != typeof(bool))
				.OrderBy(property => ((OrderAttribute)property.GetCustomAttributes(typeof(OrderAttribute), false).Single()).Order);
		}

		/// <summary>
		/// Writes all <c>non-bool</c> properties to a <c>Stream</c>
		/// </summary>
		/// <param name="stream"></param>
		public void WriteNonBoolsToStream(Stream stream)
		{
			// write the number of props
			BinaryWriter binaryWriter = new BinaryWriter(stream);
			// Count includes every non-bool public property, not just those with Order, so it can
			// exceed what the loop writes; a byte cast caps it at 255.
			binaryWriter.Write((byte)typeof(InstrumentAbilities).GetProperties().Where(x => x.PropertyType != typeof(bool)).Count());

			foreach (PropertyInfo property in GetNonBoolProperties())
			{
				if (property.PropertyType == typeof(byte))
				{
					binaryWriter.Write((byte)property.GetValue(this));
				}
				else if (property.PropertyType == typeof(Int16))
				{
					binaryWriter.Write((Int16)property.GetValue(this));
				}
				else if (property.PropertyType == typeof(Int32))
				{
					binaryWriter.Write((Int32)property.GetValue(this));
				}
				else if (property.PropertyType == typeof(float))
				{
					binaryWriter.Write((float)property.GetValue(this));
				}
				else if (property.PropertyType == typeof(double))
				{
					binaryWriter.Write((double)property.GetValue(this));
				}
				else
				{
					// Only byte, Int16, Int32, float and double have a binary encoding.
					throw new Exception("Property type not supported: " + property.PropertyType.Name);
				}
			}
		}

		/// <summary>
		/// Reads all <c>non-bool</c> properties from a <c>Stream</c>
		/// </summary>
		/// <param name="stream"></param>
		public void ReadNonBoolsFromStream(Stream stream)
		{
			// Properties beyond the stored count keep their current values, allowing older streams
			// with fewer fields.
			int nonBoolCount = stream.ReadByte();
			int readProps = 0;
			BinaryReader binaryReader = new BinaryReader(stream);

			foreach (PropertyInfo property in GetNonBoolProperties())
			{
				if (readProps >= nonBoolCount) continue;

				Object value = null;

				if (property.PropertyType == typeof(byte))
				{
					value = binaryReader.ReadByte();
				}
				else if (property.PropertyType == typeof(Int16))
				{
					value = binaryReader.ReadInt16();
				}
				else if (property.PropertyType == typeof(Int32))
				{
					value = binaryReader.ReadInt32();
				}
				else if (property.PropertyType == typeof(float))
				{
					value = binaryReader.ReadSingle();
				}
				else if (property.PropertyType == typeof(double))
				{
					value = binaryReader.ReadDouble();
				}
				
				// Unsupported types read nothing, which would misalign any later fields.
				if (value != null)
				{
					property.SetValue(this, value);
				}

				readProps++;

			}
		}

		/// <summary>
		/// Disables every ability
		/// </summary>
		public void DisableAll()
		{
			GetBoolProperties().ForEach(x => x.SetValue(this, false));
		}

		/// <summary>
		/// Enables every ability (does not enable <c>DisabledMeterAbilities</c>)
		/// </summary>
		public void EnableAll()
		{
			// On Unix, names in the disabled set are skipped; on other platforms every flag is
			// set.
			GetBoolProperties().ForEach(x =>
			{
				if (!Constants.Meter.IsUnix)
				{
					x.SetValue(this, true);
				}
				else
				{
					//only enable the meter abilities that are not in the disabled set
					if (!DisabledMeterAbilities.Contains(x.Name))
					{
						x.SetValue(this, true);
					}

				}
			});
		}

		/// <summary>
		/// Checks if every property is true 
		/// </summary>
		/// <returns><c>True</c> if every property has the value of <c>True</c></returns>
		public bool IsAllEnabled()
		{
			// On non-Unix the disabled set is ignored and every flag must be true.
			return GetBoolProperties().All(x => Constants.Meter.IsUnix
				? DisabledMeterAbilities.Contains(x.Name) ||  (bool)x.GetValue(this)
				: (bool)x.GetValue(this));
		}

		#region Instrument abilities

		[Order(246)]
		public bool HasWifi { get; set; }

		[Order(248)]
		public bool HasModem { get; set; }

		[Order(250)]
		public bool HasDhcpEth { get; set; }

		[Order(252)]
		public bool HasSFP { get; set; }

		[Order(254)]
		public bool HasGps { get; set; }

		[Order(256)]
		public bool HasCurrentSensors { get; set; }

		[Order(258)]
		public bool HasPtp { get; set; }

		[Order(260)]
		public bool HasDnp3 { get; set; }

		[Order(262)]
		public bool HasIec61850 { get; set; }

		[Order(264)]
		public bool HasTwoRelayExtension { get; set; }

		[Order(266)]
		public bool Allow50kHzMonitors { get; set; }

		[Order(268)]
		public bool AllowBlockMonitors { get; set; }

		[Order(270)]
		public bool AllowTrendMonitors { get; set; }

		[Order(272)]
		public bool AllowExtendedMonitors { get; set; }

		[Order(274)]
		public bool AllowVariableTrends { get; set; }

		[Order(276)]
		public bool Allow3STrends { get; set; }

		[Order(278)]
		public bool AllowSpecializedTrends { get; set; }

		[Order(280)]
		public bool AllowBesf { get; set; }

		[Order(282)]
		public bool AllowFcas { get; set; }

		[Order(284)]
		public bool AllowOscillationPhasors { get; set; }

		[Order(286)]
		public bool AllowDynamicInputRange { get; set; }

		[Order(288)]
		public bool AllowDigitalInputs { get; set; }

		[Order(290)]
		public bool AllowDigitalOutputs { get; set; }

		[Order(292)]
		public bool AllowAdvancedTopology { get; set; }

		[Order(294)]
		public bool AllowSeperate4thChannel { get; set; }

		[Order(296)]
		public bool AllowWaveformRecording { get; set; }

		[Order(298)]
		public bool AllowContWaves { get; set; }

		[Order(300)]
		public bool AllowHigherHarmonics { get; set; }

		[Order(302)]
		public bool AllowMinMax { get; set; }

		[Order(304)]
		public bool AllowSynchroPhasor { get; set; }

		[Order(306)]
		public bool AllowEventModbus { get; set; }

		[Order(308)]
		public bool AllowEventDiagnosticConfig { get; set; }

		[Order(310)]
		public bool AllowConfigExtras { get; set; }

		[Order(312)]
		public bool AllowFtpExport { get; set; }

		[Order(314)]
		public bool AllowPmuServer { get; set; }

		[Order(316)]
		public bool AllowShowCalibration { get; set; }

		[Order(318)]
		public bool AllowLuaExecutionEngine { get; set; }

		[Order(320)]
		public bool AllowPacketizerConfig { get; set; }

		[Order(322)]
		public bool AllowRideThroughConfig { get; set; }

		[Order(324)]
		public bool AllowRadius { get; set; }

		[Order(326)]
		public bool AllowLdap { get; set; }

		[Order(328)]
		public bool AllowSyslog { get; set; }

		[Order(330)]
		public bool AllowSnpm { get; set; }

		[Order(332)]
		public bool HasBattery { get; set; }

		[Order(334)]
		public bool AllowDisplayTrends { get; set; }


		// single byte for this section
		[Order(341)]
		public byte NumDigitalIn { get; set; }
		[Order(343)]
		public byte NumDigitalOut { get; set; }

		#endregion Instrument abilities
	}
}
