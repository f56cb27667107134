/*
 * Maps one source field to an export field, with flags derived from the harmonic number and the
 * decoder type.
 */
using System;

namespace Osprey.Common.DataContracts
{
    public class DataExportFieldMapping
    {
        /// <summary>
        /// -1 marks a non-harmonic field; IsHarm is true for any value from 0 up.
        /// </summary>
        public double Harm = -1;

        public bool IsHarm
        {
            get { return Harm >= 0; }
        }

        public bool IsMinMax
        {
            get { return IsMin || IsMax; }
        }

        /// <summary>
        /// Checks only the harmonic and trend RMS minimum decoder types; IsMax does the same for
        /// maximums.
        /// </summary>
        public bool IsMin
        {
            get
            {
                return DecoderType == BlobDecoderTypes.HarmRmsMin
                    || DecoderType == BlobDecoderTypes.TrendRmsMin;
            }
        }

        public bool IsMax
        {
            get
            {
                return DecoderType == BlobDecoderTypes.HarmRmsMax
                    || DecoderType == BlobDecoderTypes.TrendRmsMax;
            }
        }

        /// <summary>
        /// True for a fractional order: 2.5 gives true, while 3 and the default -1 give false.
        /// </summary>
        public bool IsInterHarmonic
        {
            get { return Harm != Math.Round(Harm); }
        }

        public string DestField;
        public string SourceField;
        public int? Channel;
        public bool IsDelta;
        public bool IsStar;
        public string Description;
        public string Unit;
        public BlobDecoderTypes DecoderType;
        public MonitorParameterTypes ParamType;

        public override string ToString()
        {
            return $"{SourceField} => {DestField} [{Unit}]";
        }
    }
}
