/*
 * Lets WCF metadata import recognize the gzip encoding policy assertion in a service's WSDL. The
 * assertion becomes a GZipMessageEncodingBindingElement on the imported binding.
 */
using System;
using System.IO.Compression;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Osprey.Common.Framework.Wcf
{
	public class GZipMessageEncodingBindingElementImporter : IPolicyImportExtension
	{
		#region IPolicyImportExtension Members

		void IPolicyImportExtension.ImportPolicy(MetadataImporter importer, PolicyConversionContext context)
		{
			if (importer == null) throw new ArgumentNullException("importer");
			if (context == null) throw new ArgumentNullException("context");

			var bindingAssertions = context.GetBindingAssertions();
			foreach (var bindingAssertion in bindingAssertions)
			{
				if (bindingAssertion.NamespaceURI == "http://schemas.microsoft.com/ws/06/2004/mspolicy/netgzip1" &&
				    bindingAssertion.LocalName == "GZipEncoding")
				{
					// Removing the assertion marks it as handled. The break is needed because the
					// collection changed during the foreach, and it means only the first match is
					// used.
					bindingAssertions.Remove(bindingAssertion);
					context.BindingElements.Add(new GZipMessageEncodingBindingElement());
					break;
				}
			}
		}

		#endregion
	}
}
