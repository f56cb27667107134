/*
 * Picks the client proxy and server stub types for a session by the protocol version it reports.
 * Version 1 uses the binary secure channel types, versions 2 and 3 share the JSON ones, and any
 * other version throws.
 */
using Osprey.Common.Framework.Remote;
using System;

namespace Osprey.Common
{
	public static class SecureProxyFactory<T>
	{
		public static T Create(IOspreySession session, SecurityProvider securityProvider = null)
		{
			// Casts the transparent proxy to T so callers invoke the contract directly.
			return (T)CreateProxy(session, securityProvider).GetTransparentProxy();
		}

		public static ISecureProxy CreateProxy(IOspreySession session, SecurityProvider securityProvider = null)
		{
			// The session must also implement IVersionedSecureChannelServiceContract, or this cast
			// throws InvalidCastException before any version is checked.
			switch (((IVersionedSecureChannelServiceContract)session).ProtocolVersion)
			{
				case 1:
					return new SecureChannelRealProxy<T>(session, securityProvider);
				case 2:
				case 3:
					return new SecureChannelJsonRealProxy<T>(session, securityProvider);
				default:
					throw new Exception(string.Format("Protocol version {0} not supported", ((IVersionedSecureChannelServiceContract)session).ProtocolVersion));
			}
		}
	}

	public static class SecureStubFactory
	{
		public static ISecureStub Create(IOspreySession session)
		{
			switch (((IVersionedSecureChannelServiceContract)session).ProtocolVersion)
			{
				case 1:
					// The version 1 stub takes only the callback target, timeout and token source
					// from the session.
					return new SecureChannelStub(session.CallbackTarget, session.Timeout, session.TokenSource);
				case 2:
				case 3:
					return new SecureChannelJsonStub(session);
				default:
					throw new Exception($"Protocol version {((IVersionedSecureChannelServiceContract)session).ProtocolVersion} not supported");
			}
		}
	}
}
