using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Allow list/cancellation of currently executing tasks
   /// </summary>
   [ServiceContract]
   public interface ITaskControl
   {
      /// <summary>
      /// Gets the list currently running tasks
      /// </summary>
      [OperationContract]
      IEnumerable<TaskInfo> ListTasks();

      /// <summary>
      /// Cancels the task with the specified ID.
      /// </summary>
      [OperationContract]
      bool CancelTask(string id);
   }
}
