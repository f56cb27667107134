/*
 * Exception type for transcoder errors, with the standard constructors, including the
 * serialization constructor used with the Serializable attribute.
 */
using System;

namespace Osprey.Common
{
    [Serializable]
    public class TranscoderException : Exception
    {
        public TranscoderException() : base() { }
        public TranscoderException(string message) : base(message) { }
        public TranscoderException(string message, Exception innerException) : base(message, innerException) { }
        protected TranscoderException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
