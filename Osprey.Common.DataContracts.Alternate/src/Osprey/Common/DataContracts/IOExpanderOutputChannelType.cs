/*
 * Serializable record binding one IO expander output channel to a physical parameter, an optional
 * phase and a Min to Max range.
 */
namespace Osprey.Common.DataContracts
{
    using System;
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
