using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using GaldeRio.RecordTypes;
using Osprey.Common.DataContracts;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Encoder/decoder for the VectoGraph scratch area.
    /// </summary>
    public static class VectoGraphScratchAreaCodec
    {
        private const double Sqrt3 = 1.7320508075688772;

        // Format indicator for subsequent data:
        private const ushort V2FormatIndicator = 0xFFFF;

        private const string DefaultTemplate = "Typical";

        /// <summary>
        /// Both encode and decode require a buffer of exactly this size; all positions below must
        /// stay within it.
        /// </summary>
        private const int ScratchAreaSizeInBytes = 600;

        // Scratch area positions:
        private const int TemplatePosition = 20;
        /// <summary>
        /// V2 keeps the 2-byte format indicator at offset 20 and puts the int32 voltage level right
        /// after it, at offset 22.
        /// </summary>
        private const int V2VoltageLevelPosition = 22;
        private const int V2MeterpointInformationStart = 50;
        private const int LabelPosition = 100;
        private const int MetadataNamesPosition = 200;
        private const int MetadataValuesPosition = 400;

        // Maximum string lengths:
        private const byte MaxStringLengthTemplateName = 32;
        private const byte MaxStringLengthLabel = 100;
        private const byte MaxStringLengthMetadata = 200;

        /// <summary>
        /// Encodes the VectoGraph scratch area read request payload.
        /// </summary>
        /// <returns>The read request payload.</returns>
        /// <param name="startPosition">Start position.</param>
        /// <param name="noBytes">Number of bytes.</param>
        public static Byte[] EncodeReadRequestPayload(int startPosition, Byte noBytes)
        {
            // Only the start position is range-checked here; start plus length can still go past
            // 600.
            if (startPosition < 0 || startPosition >= ScratchAreaSizeInBytes) {
                throw new ArgumentOutOfRangeException("startPosition", startPosition, String.Format("Must be between 0 and {0}.", (ScratchAreaSizeInBytes - 1)));
            }
            if (noBytes < 1) {
                throw new ArgumentOutOfRangeException("noBytes", noBytes, "Must be greater or equal to 1.");
            }

            Byte[] payload = new byte[5];

            payload.WriteInt32(0, startPosition);
            payload.WriteByte(4, noBytes);

            return payload;
        }


        /// <summary>
        /// Decodes the VectoGraph scratch area read response payload.
        /// </summary>
        /// <returns>The read response payload.</returns>
        /// <param name="packet">The VectoGraph response packet.</param>
        /// <param name="requestedStartPosition">Requested start position.</param>
        /// <param name="requestedNoBytes">Requested number of bytes.</param>
        public static Byte[] DecodeReadResponsePayload(VectoProvoPacket packet, int requestedStartPosition, Byte requestedNoBytes)
        {
            if (packet == null) {
                throw new ArgumentNullException("packet");
            }

            // A valid flag, the start echo and the length echo must be present before the data
            // bytes.
            packet.ValidatePayloadMinLength(sizeof(byte) + sizeof(int) + sizeof(byte));

            try {
                bool valid = packet.Reader.ReadBoolean();
                if (!valid) {
                    throw new VectoGraphProtocolException("Scratch area request was reported by the VectoGraph is being invalid.");
                }

                int returnedStartPosition = packet.Reader.ReadInt32();
                // Start and length echoes are checked so that a reply to another request is never
                // merged into the buffer.
                if (requestedStartPosition != returnedStartPosition) {
                    throw new VectoProvoInvalidPayloadException(String.Format("The requested start position {0} does not match the reported start position {1}.",
                                                                    requestedStartPosition, returnedStartPosition));
                }
                int returnedNoBytes = packet.Reader.ReadByte();
                if (requestedNoBytes != returnedNoBytes) {
                    throw new VectoProvoInvalidPayloadException(
                        String.Format("The requested number of bytes {0} does not match the reported number of bytes {1}.",
                            requestedNoBytes, returnedNoBytes));
                }
                // ReadBytes returns fewer bytes without throwing if the payload is short.
                return packet.Reader.ReadBytes(returnedNoBytes);
            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        /// <summary>
        /// Encodes the VectoGraph scratch area write request payload.
        /// </summary>
        /// <returns>The write request payload.</returns>
        /// <param name="scratchArea">VectoGraph scratch area as byte array.</param>
        /// <param name="startPosition">Start position.</param>
        /// <param name="noBytes">Number of bytes.</param>
        public static Byte[] EncodeWriteRequestPayload(Byte[] scratchArea, int startPosition, Byte noBytes)
        {
            if (scratchArea == null) {
                throw new ArgumentNullException("scratchArea");
            }
            if (scratchArea.Length != ScratchAreaSizeInBytes) {
                throw new ArgumentOutOfRangeException("scratchArea", String.Format("The length {0} of parameter scratchArea is not equal to {1}", scratchArea.Length, ScratchAreaSizeInBytes));
            }
            if (startPosition < 0 || startPosition >= ScratchAreaSizeInBytes) {
                throw new ArgumentOutOfRangeException("startPosition", startPosition, String.Format("Must be between 0 and {0}.", (ScratchAreaSizeInBytes - 1)));
            }
            if (noBytes < 1) {
                throw new ArgumentOutOfRangeException("noBytes", noBytes, "Must be greater or equal to 1.");
            }
            // The layout is a valid flag, the int32 start, the byte count and then the data slice.
            Byte[] payload = new byte[sizeof(byte) + sizeof(int) + sizeof(byte) + noBytes];

            MemoryStream ms = new MemoryStream(payload);
            BinaryWriter writer = new BinaryWriter(ms);

            writer.WriteBoolean(true);
            writer.WriteInt32(startPosition);
            writer.WriteByte(noBytes);
            // The slice throws if startPosition + noBytes exceeds 600.
            writer.WriteBytes(scratchArea.SubArray(startPosition, noBytes));

            return payload;
        }

        /// <summary>
        /// Decoded a retrieved byte[] scratch area into the VectoGraphConfiguration object.
        /// </summary>
        /// <param name="scratchArea">Scratch area as byte[].</param>
        /// <param name="configuration">The VectoGraph configuration.</param>
        /// <exception cref="VectoProvoInvalidPayloadException">Thrown if the encoded values exceed parameter limits.</exception>
        public static void DecodeScratchArea(Byte[] scratchArea, VectoGraphConfiguration configuration)
        {
            if (scratchArea == null) {
                throw new ArgumentNullException("scratchArea");
            }
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }
            if (scratchArea.Length != ScratchAreaSizeInBytes) {
                throw new ArgumentOutOfRangeException("scratchArea", String.Format("The length {0} of parameter scratchArea is not equal to {1}", scratchArea.Length, ScratchAreaSizeInBytes));
            }

            // Test whether the data was encoded according to the original version 1 spec.
            // Version 2 has a format indicator in the v1 meter point field (2 bytes at offset 20)):

            bool v1 = false;

            // Any value other than 0xFFFF at offset 20 is treated as V1. In V1 that offset holds
            // the template string's length prefix.
            if (scratchArea.ReadUInt16(TemplatePosition) != V2FormatIndicator) {
                v1 = true;
            }

            if (v1 == true) {
                DecodeScratchArea_V1(scratchArea, configuration);
            } else {
                DecodeScratchArea_V2(scratchArea, configuration);
            }
        }

        /// <summary>
        /// Encodes the VectoGraph scratch area configuration.
        /// </summary>
        /// <param name="configuration">The VectoGraph configuration.</param>
        /// <exception cref="VectoProvoInvalidPayloadException">Thrown if the encoded values exceed parameter limits.</exception>
        public static Byte[] EncodeScratchArea(VectoGraphConfiguration configuration)
        {
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }
            // LegacyCompatible selects the layout, and decoding sets it again, so a
            // read-modify-write keeps the same format.
            if (configuration.LegacyCompatible) {
                return EncodeScratchArea_V1(configuration);
            } else {
                return EncodeScratchArea_V2(configuration);
            }
        }

        /// <summary>
        /// This list must stay ascending: GetVoltageLevel picks the entry whose midpoint range
        /// contains the declared voltage.
        /// </summary>
        private static int[] VoltageLevels = new[] {
            110,
            400,
            550,
            600,
            2200,
            3300,
            6600,
            11000,
            22000,
            33000,
            63500,
            66000,
            88000,
            120000,
            132000,
            220000,
            320000,
            400000
        };
        /// <summary>
        /// A positive stored level is kept as is. Otherwise the level is derived from the declared
        /// voltage, which is multiplied by sqrt(3) for 3-wire systems, and snapped to the nearest
        /// nominal level.
        /// </summary>
        private static int GetVoltageLevel(int voltageLevel, VectoGraphConfiguration configuration)
        {
            if (voltageLevel > 0) {
                return voltageLevel;
            }

            double magnitude = configuration.DeclaredVoltage;
            if (configuration.Topology == MeterPointTopologyEnum.Delta) {
                magnitude *= Sqrt3;
            }

            for (int i = 0; i < VoltageLevels.Length - 1; i++) {
                // The midpoint uses integer division. Example: 10000 is below (6600 + 11000) / 2 =
                // 8800? No, so the loop moves on and 11000 is chosen, since 10000 < 16500.
                if (magnitude < (VoltageLevels[i] + VoltageLevels[i + 1]) / 2) {
                    return VoltageLevels[i];
                }
            }

            // Voltages above the last midpoint map to the highest level.
            return VoltageLevels[VoltageLevels.Length - 1];
        }

        private static void DecodeScratchArea_V1(Byte[] scratchArea, VectoGraphConfiguration configuration)
        {
            try {
                configuration.LegacyCompatible = true;
                // The metadata is cleared first, so keys from an earlier decode do not survive.
                configuration.Metadata.Clear();

                BinaryReader reader = new BinaryReader(new MemoryStream(scratchArea));

                // Template: Not used due to complexity in selecting the correct template in the VectoGraph software + not used for any specific purposes here.
                reader.BaseStream.Position = TemplatePosition;
                string template = DataTypeEncodings.Sanitize(reader.ReadByteLengthPrefixedPackedString(MaxStringLengthTemplateName));
                configuration.Metadata[VectoGraphConfiguration.MetadataField_TemplateName] = template;

                // V1 stores no voltage level, so it is always derived from the declared voltage.
                configuration.VoltageLevel = GetVoltageLevel(-1, configuration);

                reader.BaseStream.Position = LabelPosition;
                string label = reader.ReadNullTerminatedString(MaxStringLengthLabel);
                configuration.MeterPointDescription = label;

                reader.BaseStream.Position = MetadataNamesPosition;

                // Names and values are CRLF-separated lines paired by position; extra lines on the
                // longer side are ignored.
                string[] metadataNames = reader.ReadNullTerminatedString(MaxStringLengthMetadata).Split(new string[] { "\r\n" }, StringSplitOptions.None);

                reader.BaseStream.Position = MetadataValuesPosition;
                string[] metadataValues = reader.ReadNullTerminatedString(MaxStringLengthMetadata).Split(new string[] { "\r\n" }, StringSplitOptions.None);

                int fields = Math.Min(metadataNames.Length, metadataValues.Length);

                string substation = null, mpk = null;
                for (int i = 0; i < fields; i++) {
                    if (!String.IsNullOrWhiteSpace(metadataNames[i])) {
                        // METERPOINT becomes the meter point name and is never added to Metadata.
                        if (metadataNames[i].Equals(VectoGraphConfiguration.MetadataField_MeterPointName)) {
                            configuration.MeterPointName = metadataValues[i];
                        } else {
                            configuration.Metadata[metadataNames[i]] = metadataValues[i];
                            if (metadataNames[i].Equals(VectoGraphConfiguration.MetadataField_Substation)) {
                                substation = metadataValues[i];
                            } else if (metadataNames[i].Equals(VectoGraphConfiguration.MetadataField_MPK)) {
                                mpk = metadataValues[i];
                            }
                        }
                    }
                }

                // If the name is blank, Substation is used as the fallback, then MPK.
                if (String.IsNullOrWhiteSpace(configuration.MeterPointName)) {
                    if (substation != null) {
                        configuration.MeterPointName = substation;
                    } else if (mpk != null) {
                        configuration.MeterPointName = mpk;
                    }
                }

            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static Byte[] EncodeScratchArea_V1(VectoGraphConfiguration configuration)
        {
            Byte[] scratchArea = new Byte[ScratchAreaSizeInBytes];

            BinaryWriter writer = new BinaryWriter(new MemoryStream(scratchArea));

            // Control panel compatible formatting (however this is ignored in the VectoGraph software):
            writer.BaseStream.Position = TemplatePosition;

            // Default template: This is used if provided metadata does not contain a String named "Template Name".
            string template = DefaultTemplate;

            // The template is kept in Metadata under this key and is written to its own field, not
            // to the metadata lines.
            if (configuration.Metadata.ContainsKey(VectoGraphConfiguration.MetadataField_TemplateName)) {
                // sanitize for template: allows only letters, digits, underscore, dot. 
                template = DataTypeEncodings.Sanitize(configuration.Metadata[VectoGraphConfiguration.MetadataField_TemplateName]);
            }

            writer.WriteByteLengthPrefixedPackedString(template, MaxStringLengthTemplateName);

            writer.BaseStream.Position = LabelPosition;
            writer.WriteNullTerminatedString(configuration.MeterPointDescription, MaxStringLengthLabel);


            // If metakeys or metavalues are empty, the entire line will be empty or contain only spaces.
            string metadataKeys = VectoGraphConfiguration.MetadataField_MeterPointName;
            // METERPOINT is always line 0, so the names and values stay paired. A null name
            // becomes an empty string when concatenated.
            string metadataValues = configuration.MeterPointName;

            foreach (var meta in configuration.Metadata) {
                if (!String.IsNullOrWhiteSpace(meta.Key) && meta.Key != VectoGraphConfiguration.MetadataField_TemplateName) {
                    metadataKeys += "\r\n" + meta.Key;
                    metadataValues += "\r\n" + meta.Value;
                }
            }

            // Throw exceptions for meta key / meta value strings that do not fit into the available number of positions.
            // this is required as parameters could not have been validated before / the scratch area value are generated dynamically from key value pairs.
            int keysLength = VectoGraphConfiguration.GetAsciiStringLengthInBytes(metadataKeys);
            // The lengths are checked before writing, because the writer would otherwise truncate
            // silently or misalign the pairs.
            if (keysLength > MaxStringLengthMetadata) {
                throw new VectoProvoInvalidPayloadException(String.Format("Metadata keys encoded to {0} bytes, maximum {1} bytes are allowed.", keysLength, MaxStringLengthMetadata));
            }

            int valuesLength = VectoGraphConfiguration.GetAsciiStringLengthInBytes(metadataValues);
            if (valuesLength > MaxStringLengthMetadata) {
                throw new VectoProvoInvalidPayloadException(String.Format("Metadata values encoded to {0} bytes, maximum {1} bytes are allowed.", valuesLength, MaxStringLengthMetadata));
            }

            writer.BaseStream.Position = MetadataNamesPosition;
            writer.WriteNullTerminatedString(metadataKeys, MaxStringLengthMetadata);

            writer.BaseStream.Position = MetadataValuesPosition;
            writer.WriteNullTerminatedString(metadataValues, MaxStringLengthMetadata);


            return scratchArea;
        }

        private static void DecodeScratchArea_V2(Byte[] scratchArea, VectoGraphConfiguration configuration)
        {
            try {
                // LegacyCompatible is reset here so that re-encoding keeps the V2 format.
                configuration.LegacyCompatible = false;

                BinaryReader reader = new BinaryReader(new MemoryStream(scratchArea));

                //  Voltage Level field(4 bytes at offset 22):
                reader.BaseStream.Position = V2VoltageLevelPosition;
                configuration.VoltageLevel = GetVoltageLevel(reader.ReadInt32(), configuration);


                //  Meter Point Information
                //  Meter Point ID field(var length with a max of above 30 bytes) at default offset 50:
                reader.BaseStream.Position = V2MeterpointInformationStart;
                configuration.MeterPointName = reader.ReadByteLengthPrefixedString();

                // Meter Point Description field(var length with a max of above 46 bytes):
                configuration.MeterPointDescription = reader.ReadByteLengthPrefixedString();

                configuration.Metadata.Clear();
                // A single byte counts the pairs; blank-name pairs are still read so that the
                // stream stays aligned.
                int noMetaData = reader.ReadByte();
                for (int i = 0; i < noMetaData; i++) {
                    string metaName = reader.ReadByteLengthPrefixedString();
                    string metaValue = reader.ReadByteLengthPrefixedString();
                    if (!string.IsNullOrWhiteSpace(metaName)) {
                        configuration.Metadata[metaName] = metaValue;
                    }
                }
            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static Byte[] EncodeScratchArea_V2(VectoGraphConfiguration configuration)
        {
            Byte[] scratchArea = new Byte[ScratchAreaSizeInBytes];

            BinaryWriter writer = new BinaryWriter(new MemoryStream(scratchArea));

            try {
                //  Format ID field(2 bytes at offset 20):
                writer.BaseStream.Position = TemplatePosition;
                writer.WriteUInt16(V2FormatIndicator);

                //  Voltage Level field(4 bytes at offset 22):
                writer.WriteInt32(configuration.VoltageLevel);

                //  Meter Point Information

                //  Meter Point ID field(var length with a max of above 30 bytes) at default offset 50:
                writer.BaseStream.Position = V2MeterpointInformationStart;
                writer.WriteByteLengthPrefixedString(configuration.MeterPointName);

                //  Meter Point Description field(var length with a max of above 46 bytes):
                writer.WriteByteLengthPrefixedString(configuration.MeterPointDescription);

                // Meta data
                writer.WriteByte((byte)(configuration.Metadata.Count));
                foreach (var meta in configuration.Metadata) {
                    if (!string.IsNullOrWhiteSpace(meta.Key)) {
                        writer.WriteByteLengthPrefixedString(meta.Key);
                        writer.WriteByteLengthPrefixedString(meta.Value);
                    }
                }
            } catch (IOException ex) {
                // The fixed 600-byte stream throws on overflow, and that error is reported as a
                // payload error.
                throw new VectoProvoInvalidPayloadException("Values possibly did not fit into available space for the scratch area.", ex);
            }

            return scratchArea;
        }
    }
}
