/*
 * Declares a WCF contract to add a GraphTemplate (returning an int), list templates for one
 * GraphTemplateType, and remove one by int templateId; Name and Namespace fix its wire identity.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="GraphTemplatesService", Namespace="http://www.vendor.example/Osprey/GraphTemplates/1.0.0")]
    public interface IGraphTemplatesServiceContract
    {
		[OperationContract]
		int AddTemplate(GraphTemplate graphTemplate);

		[OperationContract]
		IEnumerable<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType);

		[OperationContract]
		void RemoveTemplate(int templateId);
    }
}
