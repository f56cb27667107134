using System;

namespace ProvoGraphLib
{
    /// <summary>
    /// Exception thrown when there is a protocol error with the ProvoGraph device
    /// </summary>
    public class ProvoGraphProtocolException : Exception
    {
        public ProvoGraphProtocolException() : base()
        {
        }

        public ProvoGraphProtocolException(string message) : base(message)
        {
        }

        /// <summary>
        /// Wraps a lower-level failure; the original exception stays reachable through
        /// InnerException.
        /// </summary>
        public ProvoGraphProtocolException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Exception thrown when authentication with ProvoGraph fails
    /// </summary>
    public class ProvoGraphAccessDeniedException : Exception
    {
        /// <summary>
        /// Derives directly from Exception, so a catch for ProvoGraphProtocolException will not
        /// catch this type; each needs its own handler.
        /// </summary>
        public ProvoGraphAccessDeniedException() : base()
        {
        }

        public ProvoGraphAccessDeniedException(string message) : base(message)
        {
        }

        public ProvoGraphAccessDeniedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
