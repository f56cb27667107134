/*
 * Encodes and decodes the 240-byte scratch area, which holds the configuration date, the declared
 * voltages and site naming. Decoding sets ConfigurationDate, VTRatio, DeclaredVoltage and
 * VoltageLevel, then reads the naming strings in one of two layouts chosen by a marker byte. In
 * the legacy layout it falls back to a generated meter point name when the stored one is unusable.
 * Encoding writes the same layout back, and the field sizes in either layout add up to 213, so the
 * trailing spare byte lands in the same position.
 */
using ProvoGraphLib.RecordTypes;
using Osprey.Common.DataContracts;
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using TimeZone = ElreLin.Util.TimeZone;

namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphScratchAreaCodec
    {
        private const double Sqrt3 = 1.73205080756887719317660842100745545299663412516924;

        /// <summary>
        /// The configuration is updated in place. GetVoltageLevel reads its Topology, so a topology
        /// decoded earlier changes which level is chosen.
        /// </summary>
        public static void DecodeReadResponsePayload(VectoProvoPacket packet, ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            packet.ValidatePayloadMinLength(240);

            try
            {
                // The stored date passes through the configuration's FromInstrument before it is
                // kept.
                configuration.ConfigurationDate = configuration.FromInstrument(packet.Reader.ReadDaysSince1900Utc()); // Scratch Area is in UTC
                var rVoltageAdc = packet.Reader.ReadInt16(); // YR
                var wVoltageAdc = packet.Reader.ReadInt16(); // YW
                var bVoltageAdc = packet.Reader.ReadInt16(); // YB
                // The ADC counts are averaged through the calibration into one voltage, while the
                // three floats below are averaged directly. Their ratio becomes VTRatio, and the
                // float average becomes DeclaredVoltage.
                var declaredVoltagePrimary = calibration.AdcsToVoltageAverage(rVoltageAdc, wVoltageAdc, bVoltageAdc);
                double rVoltage = packet.Reader.ReadSingle(); // YR
                double wVoltage = packet.Reader.ReadSingle(); // YW
                double bVoltage = packet.Reader.ReadSingle(); // YB
                var declaredVoltageSecondary = (rVoltage + wVoltage + bVoltage) / 3.0;
                configuration.VTRatio = (float) (declaredVoltageSecondary / declaredVoltagePrimary); // YPB Vp:Vs transformer ratio
                configuration.DeclaredVoltage = declaredVoltageSecondary; // YPB Vp (Expected Primary Voltage)
                // Passing 0 makes GetVoltageLevel always pick from the level table.
                configuration.VoltageLevel = GetVoltageLevel(0, configuration); // YPB RATED_PRIMARY_U || RATED_LINE_U (Voltage Level KV)

                // This check reads the raw payload at a fixed offset, whatever the reader's
                // position. A 255 there selects the newer layout, whose branch consumes that
                // marker byte first.
                configuration.LegacyCompatible = !(packet.Payload[26] == 255);
                if (configuration.LegacyCompatible)
                {
                    configuration.MeterPointName = packet.Reader.ReadByteLengthPrefixedPackedString(21).Trim(); // YPB STATION_NAME (Station, padded to 20 with 0xFF)
                    var sFilename = packet.Reader.ReadByteLengthPrefixedPackedString(21).Trim();
                    configuration.Metadata.Add(ProvoGraphConfiguration.MetadataField_Filename, sFilename); // YPB INSTRUMENT_TAG (DATA_TAG: Filename used last time this card was programmed, padded to 20 with 0xFF)
                    var feeder = packet.Reader.ReadByteLengthPrefixedPackedString(21).Trim();
                    configuration.Metadata.Add(ProvoGraphConfiguration.MetadataField_Feeder, feeder); // YPB VOLT_NODE (Quadrant, padded to 20 with 0xFF)
                    var op = packet.Reader.ReadByteLengthPrefixedPackedString(21).Trim();
                    configuration.Metadata.Add(ProvoGraphConfiguration.MetadataField_Operator, op); // YPB SPARE (Operator string, padded to 20 with 0xFF)
                    var client = packet.Reader.ReadByteLengthPrefixedPackedString(21).Trim();
                    configuration.Metadata.Add(ProvoGraphConfiguration.MetadataField_Client, client); // YPB CLIENT (Client string, padded to 20 with 0xFF)
                    configuration.MeterPointDescription = packet.Reader.ReadByteLengthPrefixedPackedString(108); // YPB NOTES (Notes, padded to 107 with 0xFF)
                    // A blank name, or one containing DEFAULT, is replaced. By this point Client
                    // and Feeder are in Metadata, which GetMeterPointName looks up by key.
                    if (!NameIsUsable(configuration.MeterPointName))
                    {
                        configuration.MeterPointName = GetMeterPointName(configuration, packet.InstrumentNumber);
                    }
                }
                else
                {
                    packet.Reader.ReadByte();// 0xFF
                    // The newer layout has a name of size 100 and a description of size 112, with
                    // no metadata fields.
                    configuration.MeterPointName = packet.Reader.ReadByteLengthPrefixedPackedString(100).Trim();
                    configuration.MeterPointDescription = packet.Reader.ReadByteLengthPrefixedPackedString(112);
                }
                // YPB3_ADDR_SPARE1
                packet.Reader.ReadByte();
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }

        /// <summary>
        /// Produces a fresh 240-byte payload. Bytes that are not written stay zero, and the fixed
        /// MemoryStream cannot grow past 240.
        /// </summary>
        public static Byte[] EncodeWriteRequestPayload(ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            const int length = 240;
            var buffer = new Byte[length];
            var binaryWriter = new BinaryWriter(new MemoryStream(buffer));

            binaryWriter.WriteDaysSince1900Utc(configuration.ToInstrument(configuration.ConfigurationDate));
            for (int i = 0; i < 3; i++) // YR,YW,YB
            {
                // Each channel gets its own ADC count for the secondary declared voltage, because
                // each channel has its own calibration.
                var adc = (short)calibration.VoltageToAdc((Channel)i, configuration.SecondaryDeclaredVoltage);
                binaryWriter.WriteInt16(adc);
            }
            for (int i = 0; i < 3; i++) // YR,YW,YB
            {
                // The same value is written three times, so the decoder's average returns it
                // unchanged.
                binaryWriter.WriteSingle((float)configuration.DeclaredVoltage);
            }
            if (configuration.LegacyCompatible)
            {
                binaryWriter.WriteByteLengthPrefixedPackedString(configuration.MeterPointName, 21);
                string fileName = null;
                // A missing metadata key leaves the variable null, and that null is passed on to
                // the writer.
                configuration.Metadata.TryGetValue(ProvoGraphConfiguration.MetadataField_Filename, out fileName);
                binaryWriter.WriteByteLengthPrefixedPackedString(fileName, 21);
                string feeder = null;
                configuration.Metadata.TryGetValue(ProvoGraphConfiguration.MetadataField_Feeder, out feeder);
                binaryWriter.WriteByteLengthPrefixedPackedString(feeder, 21);
                string op = null;
                configuration.Metadata.TryGetValue(ProvoGraphConfiguration.MetadataField_Operator, out op);
                binaryWriter.WriteByteLengthPrefixedPackedString(op, 21);
                string client = null;
                configuration.Metadata.TryGetValue(ProvoGraphConfiguration.MetadataField_Client, out client);
                binaryWriter.WriteByteLengthPrefixedPackedString(client, 21);
                binaryWriter.WriteByteLengthPrefixedPackedString(configuration.MeterPointDescription, 108);
            }
            else
            {
                // Marks the newer layout; the decoder picks that layout when it finds 255 at
                // payload offset 26.
                binaryWriter.WriteByte(255);
                binaryWriter.WriteByteLengthPrefixedPackedString(configuration.MeterPointName, 100);
                binaryWriter.WriteByteLengthPrefixedPackedString(configuration.MeterPointDescription, 112);
            }
            // Fills the spare byte that the decoder reads last and discards.
            binaryWriter.WriteByte(0);
            return buffer;
        }

        /// <summary>
        /// Nominal levels in ascending order; GetVoltageLevel relies on this order when it compares
        /// against the midpoints between neighbours.
        /// </summary>
        private static int[] VoltageLevels = new[] { 110, 400, 550, 600, 2200, 3300, 6600, 11000, 22000, 33000, 63500, 66000, 88000, 120000, 132000, 220000, 320000, 400000 };

        /// <summary>
        /// A positive voltageLevel is returned as given. Otherwise the magnitude is compared with
        /// the integer midpoint of each neighbouring pair, and the lower level of the first pair
        /// whose midpoint it falls below is returned. For example, 11000 is not below 8800 but is
        /// below 16500, so it gives 11000. Anything at or above 360000 gives 400000.
        /// </summary>
        private static int GetVoltageLevel(int voltageLevel, ProvoGraphConfiguration configuration)
        {
            if (voltageLevel > 0)
            {
                return voltageLevel;
            }
            // Topology is unknown, so just use the magnitude to pick.
            var groundToNeutralMagnitude = configuration.DeclaredVoltage;
            if (configuration.Topology == MeterPointTopologyEnum.Delta) 
            {
                // For Delta the magnitude is multiplied by √3, so a declared voltage of 6350
                // becomes about 10999 and maps to 11000.
                groundToNeutralMagnitude *= Sqrt3;
            }

            for (int i = 0; i < VoltageLevels.Length-1; i++)
            {
                if (groundToNeutralMagnitude < (VoltageLevels[i] + VoltageLevels[i+1]) / 2)
                {
                    return VoltageLevels[i];
                }
            }
            return VoltageLevels[VoltageLevels.Length - 1];
        }

        /// <summary>
        /// Tries, in order: the meter point name, the Client metadata, the Feeder metadata, then
        /// "PRO" followed by the instrument number padded to four digits (42 gives PRO0042).
        /// Indexing Metadata directly requires both keys to be present.
        /// </summary>
        private static string GetMeterPointName(ProvoGraphConfiguration configuration, ushort instrumentNumber)
        {
            if (NameIsUsable(configuration.MeterPointName))
            {
                return configuration.MeterPointName;
            }
            if (NameIsUsable(configuration.Metadata[ProvoGraphConfiguration.MetadataField_Client]))
            {
                return configuration.Metadata[ProvoGraphConfiguration.MetadataField_Client];
            }
            if (NameIsUsable(configuration.Metadata[ProvoGraphConfiguration.MetadataField_Feeder]))
            {
                return configuration.Metadata[ProvoGraphConfiguration.MetadataField_Feeder];
            }
            return "PRO" + instrumentNumber.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// A name is usable when it is not blank and does not contain DEFAULT in any letter case,
        /// so "Default site" is rejected.
        /// </summary>
        private static bool NameIsUsable(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            if (name.ToUpper().Contains("DEFAULT"))
            {
                return false;
            }
            return true;
        }
    }
}
