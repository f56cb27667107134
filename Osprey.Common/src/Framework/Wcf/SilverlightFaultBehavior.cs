/*
 * An endpoint behavior, usable from configuration as a behavior extension, that installs a
 * dispatch inspector rewriting the HTTP status of fault replies to 200 OK. Clients that cannot
 * read the body of an error response, such as Silverlight's browser HTTP stack, then receive the
 * SOAP fault itself.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Osprey.Common.Framework.Wcf
{
	public class SilverlightFaultBehavior : BehaviorExtensionElement, IEndpointBehavior
	{
		public override Type BehaviorType => typeof(SilverlightFaultBehavior);

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			var inspector = new SilverlightFaultMessageInspector();
			endpointDispatcher.DispatchRuntime.MessageInspectors.Add(inspector);
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}

		/// <summary>
		/// Called by configuration to build the behavior; it carries no settings.
		/// </summary>
		protected override object CreateBehavior()
		{
			return new SilverlightFaultBehavior();
		}

		#region Nested Types

		public class SilverlightFaultMessageInspector : IDispatchMessageInspector
		{
			public void BeforeSendReply(ref Message reply, object correlationState)
			{
				if (reply.IsFault)
				{
					var resp = new HttpResponseMessageProperty {StatusCode = HttpStatusCode.OK};
					// Replaces any existing HTTP response property, so other settings on it, such
					// as headers, are not kept.
					reply.Properties[HttpResponseMessageProperty.Name] = resp;
				}
			}

			public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
			{
				return null;
			}
		}

		#endregion
	}
}
