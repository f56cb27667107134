/*
 * A WCF service contract that combines the telemetry and package management contracts with login,
 * network settings, restarts, reboot, file access and environment variables. Large uploads are
 * split across operations: one takes a total size and filename, one writes byte chunks at offsets,
 * one completes the upload under a final filename, and one lists pending uploads. Environment
 * variable values travel as object, and reading one takes a default value.
 */
using Osprey.Common.DataContracts;
using System.Collections.Generic;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract]
	public interface ICommonGatewayServiceContract :  ITelemetryManagementContract, IPackageManagementContract
	{

		[OperationContract]
		void Pong();

		[OperationContract]
		void LoginUser(string username, string password, string ospreyUser);

		[OperationContract]
		NetworkInfo GetNetworkInfo();

		[OperationContract]
		void SetNetworkInfo(NetworkInfo networkInfo);

		[OperationContract]
		void RestartStorer();

		[OperationContract]
		void DisableStorer(bool disable);

		[OperationContract]
		void RestartMeterGateway();

		[OperationContract]
		void RebootDevice();

		[OperationContract]
		void PrepareLargeFileUpload(int fileSize, string filename, MeterFolders folder);

		[OperationContract]
		void CompleteLargeFileUpload(string filename, MeterFolders folder, string finalFilename);

		[OperationContract]
		List<string> ListLargeFileUploads();

		[OperationContract]
		void WriteLargeFileChunk(string filename, MeterFolders folder, int offset, byte[] chunk);

		[OperationContract]
		byte[] ReadFile(string filename, MeterFolders folder);

		[OperationContract]
		List<FileInformation> ListFolder(MeterFolders folder);

		[OperationContract]
		void SetEnvironmentVariable(string variableName, object value);

		[OperationContract]
		object GetEnvironmentVariable(string variableName, object defaultValue);
	}
}
