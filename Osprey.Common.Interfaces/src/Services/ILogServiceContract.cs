/*
 * Declares a WCF logging contract with two Log overloads; because WCF needs unique operation
 * names, the OperationContract Name values Log and LogExceptionAndMessage keep them apart on the
 * wire.
 */
using Osprey.Common.DataContracts.Framework;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Osprey.Common.Interfaces.Services
{
  [ServiceContract(Name = "LogService", Namespace = "http://www.vendor.example/OspreyLightServices/Log/1.0.0")]
  public interface ILogServiceContract
  {
		[OperationContract(Name="Log")]
		void Log(LogLevelEnum level, string message, params object[] args);

    [OperationContract(Name = "LogExceptionAndMessage")]
    void Log(LogLevelEnum level, string exception, string message, params object[] args);
  }
}
