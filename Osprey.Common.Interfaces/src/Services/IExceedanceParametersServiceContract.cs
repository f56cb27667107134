/*
 * Declares a WCF contract returning ExceedanceParameters records with no filter argument; its
 * fixed Name and Namespace, not the interface name, identify it to clients.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name = "ExceedanceParametersService", Namespace = "http://www.vendor.example/Osprey/ExceedanceParameters/1.0.0")]
	public interface IExceedanceParametersServiceContract
	{
		[OperationContract]
		IEnumerable<ExceedanceParameters> GetExceedanceParameters();
	}

}
