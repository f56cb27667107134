/*
 * Serializable settings for one IO expander output channel: the physical parameter it carries, an
 * optional phase and an unchecked Min/Max range.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
    public class IOExpanderOutputChannelType
    {
        public int ChannelId { get; set; }
        public PQPhysicalParameters Parameter { get; set; }
        public int? Phase { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }
}
