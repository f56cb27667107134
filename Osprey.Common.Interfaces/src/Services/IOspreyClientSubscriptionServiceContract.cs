using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Contract for Service Subscriptions
   /// </summary>
   [ServiceContract(CallbackContract = typeof (IOspreyClientCallback), Name = "OspreyClientSubscriptionService", Namespace = "http://www.meteringvendor.example/Osprey/OspreyClientSubscriptionService/1.0.0")]
   public interface IOspreyClientSubscriptionServiceContract
   {
      /// <summary>
      /// Subscribe to Service notifications.
      /// </summary>
      /// <param name="id">Unique identity for the application.</param>
      /// <returns>
      /// True - client is in sync with the service,
      /// False - client is out of sync and a reload is required.
      /// </returns>
      [OperationContract]
      bool Subscribe(string id);

      /// <summary>
      /// Unsubscribe from Service Notifications.
      /// </summary>
      [OperationContract]
      void Unsubscribe();

      /// <summary>
      /// Ping the service.
      /// Used to prevent service timeout over long periods of
      /// inactivity.
      /// </summary>
      /// <param name="id">Unique identity for the application.</param>
      /// <returns>
      /// True - client is in sync with the service,
      /// False - client is out of sync and a reload is required.
      /// </returns>
      [OperationContract]
      bool Ping(string id);
   }
}
