using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Permissions;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common
{
    /// <summary>
    /// The secure channel real proxy.
    /// </summary>
    /// <typeparam name="T">
    /// The type parameter.
    /// </typeparam>
    public class SecureChannelRealProxy<T> : RealProxy, ISecureProxy
    {
        #region Fields

        /// <summary>
        /// The channel.
        /// </summary>
        private readonly SecureChannelProxy _proxy;

        #endregion

        public bool DecryptResult
        {
            get => _proxy.DecryptResult;
            set => _proxy.DecryptResult = value;
        }

        #region Constructors and Destructors

        internal SecureChannelRealProxy(ISecureChannelServiceContract channel, SecurityProvider securityProvider)
            : base(typeof(T))
        {
            _proxy = new SecureChannelProxy(channel, securityProvider);
            _proxy.TransferStatAvailable += delegate (TransferStat x)
            {
                TransferStatAvailable?.Invoke(x);
            };
            _proxy.TransferSpeedAvailable += delegate (double x)
            {
                TransferSpeedAvailable?.Invoke(x);
            };
        }

        #endregion

        #region Public Externals
        public event Action<double> TransferSpeedAvailable;

        public event Action<TransferStat> TransferStatAvailable;
        /// <summary>
        /// The set security provider.
        /// </summary>
        /// <param name="securityProvider">
        /// The security provider.
        /// </param>
        public void SetSecurityProvider(SecurityProvider securityProvider)
        {
            _proxy.SetSecurityProvider(securityProvider);
        }

        /// <summary>
        /// Makes calls against the remote object.
        /// </summary>
        /// <param name="msg">
        /// Contains information about the method that is being invoked as well as the arguments to be
        ///     passed to the method each argument is extracted from the array and passed to the formal parameters of the method.
        /// </param>
        /// <returns>
        /// The return message holding the return value and out values of the remote procedure call,
        ///     or the exception raised by the remote procedure call.
        /// </returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override IMessage Invoke(IMessage msg)
        {
            // Obtain the packed message.
            var methodName = (string)msg.Properties["__MethodName"];
            var arguments = (object[])msg.Properties["__Args"];

            try
            {
                // Find the local method
                var methodInfo = (MethodInfo)((IMethodCallMessage)msg).MethodBase;

                var results = _proxy.PerformRemoteProcedureCall(methodInfo, arguments);

                var returnValue = results[0];
                var outValues = (object[])results[1];
                var parameters = methodInfo.GetParameters();
                var allArgs = new object[parameters.Length];
                for (int i = 0, k = 0; i < parameters.Length; i++)
                    allArgs[i] = parameters[i].IsOut ? outValues[k++] : arguments[i];
                return new ReturnMessage(returnValue, // Return value
                    allArgs, // Array: all arguments, each out value at its parameter's position
                    allArgs.Length, // Number of arguments
                    null, // Logical call context object.
                    (IMethodCallMessage)msg);
            }
            catch (Exception rpcEx)
            {
                return new ReturnMessage(rpcEx, (IMethodCallMessage)msg);
            }
        }

        public void Terminate()
        {
        }
        #endregion
    }
}
