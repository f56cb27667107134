/*
 * Declares a WCF contract for metering templates: saving, listing, renaming and deleting them, and
 * moving one to and from a file by name, where importing takes a new name and returns a string.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="MeteringTemplateService", Namespace="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0")]
	public interface IMeteringTemplateServiceContract
	{
		[OperationContract]
		void SaveToTemplate(MeteringTemplates meteringTemplate);

		[OperationContract]
		IEnumerable<MeteringTemplates> GetAllMeteringTemplates();

		[OperationContract]
		void UpdateTemplateName(MeteringTemplates meteringTemplate);

		[OperationContract]
		void DeleteMeteringTemplate(int configId);

		[OperationContract]
		void ExportMeteringTemplate(string templateName, string filename, MeteringTemplateTypeEnum meteringTemplateType);

		[OperationContract]
		string ImportMeteringTemplate(string filename, string newTemplateName);
	}
}
