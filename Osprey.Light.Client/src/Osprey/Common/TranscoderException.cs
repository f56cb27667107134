/*
 * An exception type that adds no state of its own; each constructor forwards its arguments
 * unchanged to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common
{
    [Serializable]
    public class TranscoderException : Exception
    {
        public TranscoderException()
        {
        }

        public TranscoderException(string message)
            : base(message)
        {
        }

        public TranscoderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt; the base constructor reads the message and
        /// inner exception back from info.
        /// </summary>
        protected TranscoderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
