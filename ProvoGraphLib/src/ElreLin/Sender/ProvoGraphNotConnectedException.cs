/*
 * Defines an exception for a not-connected condition; its three constructors pass no arguments, a
 * message, or a message with an inner exception to Exception.
 */
using System;
using System.Collections.Concurrent;
using NLog;
using ElreLin.Sender;

namespace ElreLin.Sender
{
    public class ProvoGraphNotConnectedException : Exception
    {
        public ProvoGraphNotConnectedException() : base()
        {
        }

        public ProvoGraphNotConnectedException(string message) : base(message)
        {
        }

        public ProvoGraphNotConnectedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
