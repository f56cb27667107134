using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Contract for Config service.
   /// </summary>
   [ServiceContract(Namespace = "http://www.meteringvendor.example/Osprey/OspreyConfig/1.0.0", Name = "OspreyConfigService")]
   public interface IOspreyConfigServiceContract
   {
      /// <summary>
      /// Retrieve Osprey Config.
      /// </summary>
      /// <returns>Osprey configuration object.</returns>
      [OperationContract]
      OspreyConfig ListConfig();

      /// <summary>
      /// Update the Osprey configuration.
      /// </summary>
      /// <param name="config">The new configuration.</param>
      [OperationContract]
      void UpdateConfig(OspreyConfig config);

      /// <summary>
      /// Retrieve collection of cultures.
      /// </summary>
      /// <returns>Culture collection</returns>
      [OperationContract]
      IEnumerable<OspreyCulture> ListCultures();

      /// <summary>
      /// Get tree representing the Parameter Hierarchy
      /// </summary>
      /// <returns>
      /// Root node of the parameter tree
      /// </returns>
      [OperationContract]
      GraphNode GetOspreyParameterTree();

      /// <summary>
      /// Get the Auto Retrieve Data config item
      /// </summary>
      [OperationContract]
      bool GetAutoRetrieveData();

      /// <summary>
      /// Set the Auto Retrieve Data config item
      /// </summary>
      [OperationContract]
      void SetAutoRetrieveData(bool autoRetrieveData);

      /// <summary>
      /// Gets the Sync Legacy Instrument Clock on download config item.
      /// </summary>
      [OperationContract]
      bool GetSyncLegacyInstrumentClockOnDownload();

      /// <summary>
      /// Sets the Sync Legacy Instrument Clock on download config item.
      /// </summary>
      [OperationContract]
      void SetSyncLegacyInstrumentClockOnDownload(bool sync);

      /// <summary>
      /// Gets the Save DOCX Report Graphs as images config item
      /// </summary>
      [OperationContract]
      bool GetSaveDOCXReportGraphsAsImages();

      /// <summary>
      /// Sets the Save DOCX Report Graphs as images config item
      /// </summary>
      [OperationContract]
      void SetSaveDOCXReportGraphsAsImages(bool disableEMF);

      /// <summary>
      /// Reports whether the Elvolio export is switched on. With no Name set on the
      /// OperationContract, WCF uses the method name in the operation's action, so renaming this
      /// method changes the wire contract and breaks clients built against the current name.
      /// </summary>
      [OperationContract]
      bool GetElvolioExportEnabled();

      /// <summary>
      /// Gets the Elvolio Export Secondary config item.
      /// </summary>
      [OperationContract]
      bool GetElvolioExportSecondary();

      /// <summary>
      /// Sets the Elvolio Export Secondary config item.
      /// </summary>
      [OperationContract]
      void SetElvolioExportSecondary(bool exportSecondary);

      /// <summary>
      /// Get the Elvolio Export path
      /// </summary>
      [OperationContract]
      string GetElvolioExportPath();

      /// <summary>
      /// Set the Elvolio Export path
      /// </summary>
      /// <param name="path">Export path</param>
      [OperationContract]
      void SetElvolioExportPath(string path);

      /// <summary>
      /// Returns the Elvolio export setting in whole minutes. This value is kept separately from
      /// the export event delay, which has its own getter and setter below, so the two must not be
      /// swapped.
      /// </summary>
      [OperationContract]
      int GetElvolioExportMinutes();

      /// <summary>
      /// Takes the Elvolio export setting in whole minutes. The contract places no range on the
      /// value, so zero or negative numbers reach the service implementation unchanged and any
      /// checking has to happen there.
      /// </summary>
      [OperationContract]
      void SetElvolioExportMinutes(int minutes);

      /// <summary>
      /// Gets the Elvolio Export Event Delay config item.
      /// </summary>
      /// <returns>Minutes</returns>
      [OperationContract]
      int GetElvolioExportEventDelayMinutes();

      /// <summary>
      /// Sets the Elvolio Export Event Delay config item.
      /// </summary>
      /// <param name="minutes">Delay in minutes</param>
      [OperationContract]
      void SetElvolioExportEventDelayMinutes(int minutes);

      /// <summary>
      /// Gets all the key/value pairs stored in the app.config file.
      /// </summary>
      [OperationContract]
      Dictionary<string, string> GetAppSettings();

      /// <summary>
      /// Gets the data window (hours) for Graph things.
      /// </summary>
      [OperationContract]
      int GetGraphDataWindow();

      /// <summary>
      /// Sets the data window (hours) for Graph things.
      /// </summary>
      [OperationContract]
      void SetGraphDataWindow(int graphDataWindow);

      /// <summary>
      /// Sets the given environment variable.
      /// </summary>
      /// <param name="name">Name of the variable</param>
      /// <param name="value">The value to set</param>
      [OperationContract]
      void SetEnvironmentVariable(string name, object value);

      /// <summary>
      /// Gets the value of the given environment variable.
      /// </summary>
      /// <param name="name">Name of the variable to get</param>
      /// <param name="defaultValue">Value to return if not found.</param>
      /// <returns>The value or the default value</returns>
      [OperationContract]
      object GetEnvironmentVariable(string name, object defaultValue);

      /// <summary>
      /// Authenticate a meter user.
      /// </summary>
      /// <param name="user">The user to authenticate</param>
      [OperationContract]
      void AuthenticateMeterUser(UserAuthentication user);

      /// <summary>
      /// Authenticate an Osprey user.
      /// </summary>
      /// <param name="user">The user to authenticate</param>
      [OperationContract]
      void AuthenticateOspreyUser(UserAuthentication user);

      /// <summary>
      /// Log out of Osprey and the meter.
      /// </summary>
      [OperationContract]
      void LogoutOspreyAndMeterUsers();

      /// <summary>
      /// Determine if the Osprey user has Administrator role.
      /// </summary>
      [OperationContract]
      bool IsOspreyUserAdministrator(UserAuthentication user);

      /// <summary>
      /// Get authentication.
      /// </summary>
      /// <returns>Authentication details</returns>
      [OperationContract]
      UserAuthentication GetUserAuthentication();

      /// <summary>
      /// Get the current log level.
      /// </summary>
      /// <returns>Current log level</returns>
      [OperationContract]
      LogLevelEnum GetCurrentLogLevel();

      /// <summary>
      /// Set the current log level.
      /// </summary>
      /// <param name="level">New log level</param>
      [OperationContract]
      void SetCurrentLogLevel(LogLevelEnum level);
   }
}
