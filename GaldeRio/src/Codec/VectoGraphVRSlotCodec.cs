/*
 * Converts between the instrument's virtual-recorder slot table and the configuration's enable
 * flags and VRSlots map. Decoding clears every flag, then enables each recognised recorder found
 * in the eight slot bytes and records its slot position. Encoding packs the enabled recorders in a
 * fixed order from slot 0 and pads the table with zeros.
 */
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using GaldeRio.RecordTypes;

namespace GaldeRio.Codec
{
    public static class VectoGraphVRSlotCodec
    {
        public const int NoVRSlots = 8; // This is a protocol property, it will not change over time.

        public static void DecodeReadResponsePayload(VectoProvoPacket packet, VectoGraphConfiguration configuration)
        {
            if (packet == null) {
                throw new ArgumentNullException("packet");
            }
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }

            // One count byte followed by eight slot bytes.
            packet.ValidatePayloadMinLength(1 + NoVRSlots);

            try {
                // Every flag is cleared first, so recorders absent from the table end up disabled.
                configuration.SystemEventsEnabled = false;
                configuration.DipSurgeEnabled = false;
                configuration.PhasorEnabled = false;
                configuration.ImpulseEnabled = false;
                configuration.TrendEnabled = false;
                configuration.RelaysEnabled = false;

                // The count is skipped, and all eight entries are read regardless of its value.
                packet.Reader.ReadByte(); // Number of VR slots.
                // If a read fails partway through, VRSlotsRead stays false and VRSlots may be
                // partly filled.
                configuration.VRSlotsRead = false;
                configuration.VRSlots.Clear();
                for (int i = 0; i < NoVRSlots; i++) {
                    int vrIndex = packet.Reader.ReadByte();
                    // Values matching no recorder, such as 0, are ignored. A recorder listed twice
                    // keeps the later slot index.
                    switch (vrIndex) {
                        case (int)VectoGraphVirtualRecorder.System:
                            configuration.SystemEventsEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.System] = i;
                            break;
                        case (int)VectoGraphVirtualRecorder.DipSurge:
                            configuration.DipSurgeEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.DipSurge] = i;
                            break;
                        case (int)VectoGraphVirtualRecorder.Phasor:
                            configuration.PhasorEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.Phasor] = i;
                            break;
                        case (int)VectoGraphVirtualRecorder.Impulse:
                            configuration.ImpulseEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.Impulse] = i;
                            break;
                        case (int)VectoGraphVirtualRecorder.Trend:
                            configuration.TrendEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.Trend] = i;
                            break;
                        case (int)VectoGraphVirtualRecorder.Relay:
                            configuration.RelaysEnabled = true;
                            configuration.VRSlots[VectoGraphVirtualRecorder.Relay] = i;
                            break;
                    }
                }
                configuration.VRSlotsRead = true;
            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        public static Byte[] EncodeWriteRequestPayload(VectoGraphConfiguration configuration)
        {
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }

            // The buffer holds nine bytes, and the writer fills all of them.
            Byte[] payload = new byte[1 + NoVRSlots];

            MemoryStream ms = new MemoryStream(payload);
            BinaryWriter writer = new BinaryWriter(ms);

            // With System and Trend enabled, the table becomes 2,6,0,0,0,0,0,0. At most six
            // recorders can be enabled, so noSlots never passes the array end.
            Byte[] vrSlots = new byte[NoVRSlots];
            int noSlots = 0;
            if (configuration.SystemEventsEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.System;
                noSlots++;
            }
            if (configuration.DipSurgeEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.DipSurge;
                noSlots++;
            }
            if (configuration.PhasorEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.Phasor;
                noSlots++;
            }
            if (configuration.ImpulseEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.Impulse;
                noSlots++;
            }
            if (configuration.TrendEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.Trend;
                noSlots++;
            }
            if (configuration.RelaysEnabled) {
                vrSlots[noSlots] = (int)VectoGraphVirtualRecorder.Relay;
                noSlots++;
            }

            // The count byte is always the array length, 8, and noSlots only moves the packing
            // position.
            writer.WriteByte((byte)vrSlots.Length);
            writer.WriteBytes(vrSlots);

            return payload;
        }
    }
}
