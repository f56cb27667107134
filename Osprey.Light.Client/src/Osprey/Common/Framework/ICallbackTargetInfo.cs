using System;
using System.Collections.Generic;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// Data about the target object that will receive callbacks/notifications from a service/server (on the client)
    /// </summary>
    public interface ICallbackTargetInfo : IDisposable
    {
        /// <summary>
        /// Enables/Disables data compression from caller to target
        /// </summary>
        bool CompressData { get; }
        /// <summary>
        /// Enables/Disables encryption from caller to target
        /// </summary>
        bool EncryptData { get; }
        /// <summary>
        /// Username of this caller
        /// </summary>
        string Username { get; }
        /// <summary>
        /// Whether or not this user may invoke/call the method on the target (when invoked using Reflection)
        /// </summary>
        bool UserMayAccessMethod(string methodName);
        /// <summary>
        /// Connections made with this credentials may only be unused for a maximum of this time period 
        /// </summary>
        TimeSpan InactivityTimeoutPeriod { get; }
        /// <summary>
        /// Closes an open connection for this callbackTarget
        /// </summary>
        void CloseConnection();
        /// <summary>
        /// Settable, unlike CompressData, so compression can be switched off on a live target.
        /// </summary>
        bool DisableCompression { get; set; }

        /// <summary>
        /// Connections negotiate the minimum protocol version to use in order for older clients
        /// </summary>
        int ProtocolVersion { get; set; }

        /// <summary>
        /// Browser hack, start processing receive calls on receive connect
        /// </summary>
        bool StartReceiveCallHandlingOnReceiveConnect { get; }

        /// <summary>
        /// Object on which reflected method calls are invoked.
        /// </summary>
        object ServiceTarget { get; }

        string OspreyUser { get; }

        /// <summary>
        /// Methods in this set are named as callable before the user has authenticated.
        /// </summary>
        HashSet<string> AllowedNonAuthenticatedMethods { get; }
    }
}
