/*
 * WCF contract with one operation returning the communications public key.
 */
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
  [ServiceContract]
  public interface ICertificateService
  {
    [OperationContract]
    string GetCommunicationsPublicKey();
  }
}
