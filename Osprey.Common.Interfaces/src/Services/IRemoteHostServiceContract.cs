using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Service for refreshing local data from remote host.
   /// </summary>
   [ServiceContract(Namespace = "http://www.meteringvendor.example/Osprey/RemoteHost/1.0.0", Name = "RemoteHostService")]
   public interface IRemoteHostServiceContract
   {
      /// <summary>
      /// Import all appropriate data from the specified DBLink Server
      /// </summary>
      /// <param name="hostAddress">host Address</param>
      [OperationContract]
      void ImportFromDBLink(string hostAddress);
   }
}
