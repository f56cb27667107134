/*
 * WCF service contract for remote opkg package updates: start one, optionally with pre- and
 * post-scripts and a list of feeds, stop it, poll its status, list package versions and clear the
 * package cache.
 */
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
    [ServiceContract]
    public interface IPackageManagementContract
    {
        [OperationContract]
        void PerformOpkgUpdate(string opkSourceUrl, string opkgCommand, string opkgArgs);

        [OperationContract]
        void PerformOpkgUpdateWithScript(string opkSourceUrl, string command, string args, string prescript, string postscript, string[] feeds);

        [OperationContract]
        void StopOpkgUpdate();

        [OperationContract]
        string GetOpkgUpdateStatus();

        [OperationContract]
        string[] GetOpkgPackageVersions();

        [OperationContract]
        void DeleteOpkgPackageCache();
    }
}
