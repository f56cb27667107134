/*
 * Exposes one remote service object whose public methods forward client requests to injected MEF
 * services, data-access layers and meter gateways. Subscription methods keep a capped,
 * lock-protected count of service clients and register each with the server gateway, marking it
 * disconnected when the remote session is disposed. Configuration getters and setters persist
 * values through the config data-access layer, while instrument methods look up a connected meter
 * client per call and forward to its gateway service, often logging failures before rethrowing
 * them. Long operations such as imports, firmware updates and deletions are queued as gateway
 * thread-pool tasks that report progress and check cancellation. Imported properties and the
 * internally set session members must be in place before methods are called, as none are checked
 * for null.
 */
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;


using Newtonsoft.Json;
using Osprey.Common;
using ServerGatewayTypes = Osprey.Common.DataContracts.Constants.ServerGatewayTypes;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Framework.Logging;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;
using Osprey.Light.ServerGateway;
using Osprey.Light.ServerGateway.Legacy;
using Osprey.Light.Services.Services;
using ScottPlot;
using PackageVersion = System.Tuple<string, string>;

namespace Osprey.Light.Services;

/// <summary>
/// Exported under IElveTecService with a non-shared creation policy, so MEF builds a new instance
/// for each import; the client count, lock and imported services below belong to that instance. It
/// answers ICallbackTargetInfo with constant transport settings and names itself as the service
/// target.
/// </summary>
[Export(typeof (IElveTecService)), PartCreationPolicy(CreationPolicy.NonShared)]
public class OspreyLightServices : ICallbackTargetInfo, IDisposable, IElveTecService
{
  /// <summary>
  /// Upper bound for _clientCount; AddServiceClient throws once the count reaches it, so at most 20
  /// registrations are counted by this instance at a time.
  /// </summary>
  private const int MaximumClientCount = 20;
  /// <summary>
  /// Guards the subscription bookkeeping: Subscribe, Unsubscribe, Ping and the session-dispose
  /// handler all take it before reading the gateway's client collections or changing _clientCount.
  /// </summary>
  private object _lock = new object();
  /// <summary>
  /// Number of service clients counted by this instance; incremented in AddServiceClient and
  /// decremented by Unsubscribe or the session-dispose handler, each time while _lock is held.
  /// Volatile lets reads made outside the lock see the latest value.
  /// </summary>
  private volatile int _clientCount;

  private SecureString _internalPass =
    new NetworkCredential("", "<INTERNAL_PASSWORD>")
      .SecurePassword;

  /// <summary>
  /// Filled once per instance with the name of every public method reflected from this type,
  /// including property accessors such as get_CompressData and inherited object methods; overloads
  /// collapse into one name because the collection is a set.
  /// </summary>
  public HashSet<string> AllowedNonAuthenticatedMethods { get; } =
    new HashSet<string>(
      typeof (OspreyLightServices).GetMethods().Select(x => x.Name));

  private byte[] _padding = new byte[16];


#pragma warning disable CS8618
  public OspreyLightServices()
#pragma warning restore CS8618
  {
  }

  private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();
  public static bool ShutdownStarted = false;
  public int ProtocolVersion { get; set; } = 2;


  /// <summary>
  /// Registers a service client id and returns true when a new registration was made. Three cases
  /// under the lock: an id the gateway does not list is added (true); a listed id with no client
  /// object is added again (true); a listed id with a client object returns false, but if that
  /// client is no longer connected it is first removed and re-added so the stale entry is replaced.
  /// AddServiceClient may throw when the client cap is reached.
  /// </summary>
  public bool Subscribe(string id)
  {
    var result = false;

    lock (_lock)
    {
      if (!ServerGateway.ServiceClientIds.Contains(id))
      {
        result = true;
      }
      else
      {
        // The id list and the client list are separate gateway collections, so an id can be listed
        // without a matching client object; this lookup tells the two cases apart.
        var serviceClient =
          ServerGateway.ServiceClients.FirstOrDefault(s => s.Id == id);

        if (serviceClient != null)
        {
          if (!serviceClient.IsConnected)
          {
            // Drops the disconnected client so the add in AddServiceClient replaces it rather than
            // sitting beside it in the gateway list.
            ServerGateway.ServiceClients.Remove(serviceClient);
            AddServiceClient(id);
          }

          result = false;
        }
        else
        {
          result = true;
        }
      }

      if (result)
      {
        AddServiceClient(id);
      }
    }

    return result;
  }


  /// <summary>
  /// There is no id parameter: the client registered with this instance's ClientService callback is
  /// what gets removed, and one slot of the count is released.
  /// </summary>
  public void Unsubscribe()
  {
    lock (_lock)
    {
      ServerGateway.RemoveServiceClient(ClientService);

      _clientCount--;
    }
  }

  /// <summary>
  /// Returns false only when the id is listed but no client object carries it; an unknown id and an
  /// id with a client object both return true. IsConnected is not consulted, so a disconnected
  /// client still pings true.
  /// </summary>
  public bool Ping(string id)
  {
    lock (_lock)
    {
      if (!ServerGateway.ServiceClientIds.Contains(id))
      {
        return true;
      }

      if (ServerGateway.ServiceClients.FirstOrDefault(s => s.Id == id) is null)
      {
        return false;
      }

      return true;
    }
  }

  /// <summary>
  /// Creates a client wrapping this instance's ClientService callback, adds it to the gateway and
  /// counts it. The cap check runs before anything is created, so a refused id leaves the gateway
  /// list unchanged. Subscribe, the only caller shown, holds _lock around this, which keeps the
  /// check and the increment together.
  /// </summary>
  private void AddServiceClient(string id)
  {
    if (_clientCount < MaximumClientCount)
    {
      var serviceClient = new OspreyServiceClient(id, ClientService);
      ServerGateway.AddServiceClient(serviceClient);

      // Each added client hooks the RemoteSession Disposing event, so RemoteSession must be set
      // before Subscribe. The handler runs later under the lock and acts only when a client with
      // the id is still in the gateway list: it marks the captured client disconnected, which lets
      // a later Subscribe with the same id replace it, and frees one slot of the count.
      RemoteSession.Disposing += s =>
      {
        lock (_lock)
        {
          if (ServerGateway.ServiceClients.Any(c => c.Id == id))
          {
            //Ensure it is disconnected
            serviceClient.IsConnected = false;
            _clientCount--;
          }
        }
      };

      // Counted only after the gateway add and event hook succeed, so an exception from either
      // leaves the count unchanged.
      _clientCount++;
    }
    else
    {
      throw new Exception(
        "Connection refused.  Maximum number of clients connected.");
    }
  }

  /// <summary>
  /// Gateway used for service-client registration. Unlike Gateway and MGateway it is imported
  /// without a required creation policy, so MEF may supply a shared instance here.
  /// </summary>
  [Import(typeof (OspreyServerGateway))]
  public OspreyServerGateway ServerGateway { get; set; }

  #region Configuration

  /// <summary>
  /// Configuration and environment data-access layer; ConfigDal further down imports the same
  /// contract, and some methods read through that property instead of this one.
  /// </summary>
  [Import(typeof (IOspreyConfigDal))]
  public IOspreyConfigDal OspreyConfigDal { get; set; }

  /// <summary>
  /// Stored configuration and the culture list are read and written straight through the
  /// data-access layer, with no caching in this class.
  /// </summary>
  public OspreyConfig ListConfig()
  {
    return OspreyConfigDal.ListConfig();
  }

  public void UpdateConfig(OspreyConfig config)
  {
    OspreyConfigDal.UpdateConfig(config);
  }

  public List<OspreyCulture> ListCultures()
  {
    return OspreyConfigDal.ListCultures()
      .ToList();
  }

  /// <summary>
  /// Telemetry nodes are requested only when the app setting is exactly the lower-case string true;
  /// a missing key, True or any other text passes false to the data-access layer.
  /// </summary>
  public GraphNode GetOspreyParameterTree()
  {
    var allowTelemetry =
      ConfigurationManager.AppSettings.Get("AllowElveTecTelemetryAccess") == "true";
    return OspreyConfigDal.GetOspreyParameterTree(allowTelemetry);
  }

  /// <summary>
  /// Stored under the environment key Osprey.AutoRetrieveData; returns false when the key is unset.
  /// </summary>
  public bool GetAutoRetrieveData()
  {
    return OspreyConfigDal.GetEnvironmentValue<bool>("Osprey.AutoRetrieveData",
      false);
  }

  /// <summary>
  /// Applies the flag to both the current and the legacy gateway before persisting it, so the
  /// running gateways change at once and GetAutoRetrieveData later returns the stored value. If
  /// either gateway call throws, nothing is persisted and the other gateway may already have
  /// changed.
  /// </summary>
  public void SetAutoRetrieveData(bool autoRetrieveData)
  {
    if (autoRetrieveData)
    {
      Gateway.EnableAutoRetrieve();
      LegacyGateway.EnableAutoRetrieve();
    }
    else
    {
      Gateway.DisableAutoRetrieve();
      LegacyGateway.DisableAutoRetrieve();
    }

    OspreyConfigDal.SetEnvironmentValue("Osprey.AutoRetrieveData",
      autoRetrieveData);
  }

  /// <summary>
  /// The legacy clock-sync flag and the DOCX image flag below follow the same pattern: a bool
  /// environment value read with a default of false.
  /// </summary>
  public bool GetSyncLegacyInstrumentClockOnDownload()
  {
    return OspreyConfigDal.GetEnvironmentValue<bool>(
      "Osprey.SyncLegacyInstrumentClockOnDownload", false);
  }

  public void SetSyncLegacyInstrumentClockOnDownload(bool sync)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.SyncLegacyInstrumentClockOnDownload",
      sync);
  }

  public bool GetSaveDOCXReportGraphsAsImages()
  {
    return OspreyConfigDal.GetEnvironmentValue<bool>(
      "Osprey.SaveDOCXReportGraphsAsImages", false);
  }

  /// <summary>
  /// The parameter value is stored as the flag itself: passing true makes
  /// GetSaveDOCXReportGraphsAsImages return true.
  /// </summary>
  public void SetSaveDOCXReportGraphsAsImages(bool disableEMF)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.SaveDOCXReportGraphsAsImages",
      disableEMF);
  }

  /// <summary>
  /// Returns 14 when no Osprey.GraphDataWindow value is stored.
  /// </summary>
  public int GetGraphDataWindow()
  {
    return OspreyConfigDal.GetEnvironmentValue("Osprey.GraphDataWindow", 14);
  }

  public void SetGraphDataWindow(int graphDataWindow)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.GraphDataWindow", graphDataWindow);
  }

  /// <summary>
  /// Getters in this group call dedicated data-access methods, while the matching setters write
  /// named environment keys directly, so any default for an unset key comes from the data-access
  /// layer rather than from this class.
  /// </summary>
  public bool GetElvolioExportEnabled()
  {
    return OspreyConfigDal.GetElvolioExportEnabled();
  }

  public bool GetElvolioExportSecondary()
  {
    return OspreyConfigDal.GetElvolioExportSecondary();
  }

  public void SetElvolioExportSecondary(bool exportSecondary)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.ElvolioExportSecondary", exportSecondary);
  }

  public string GetElvolioExportPath()
  {
    return OspreyConfigDal.GetElvolioExportPath();
  }

  public void SetElvolioExportPath(string path)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.ElvolioExportPath", path);
  }

  public int GetElvolioExportMinutes()
  {
    return OspreyConfigDal.GetElvolioExportMinutes();
  }

  public void SetElvolioExportMinutes(int minutes)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.ElvolioExportMinutes", minutes);
  }

  /// <summary>
  /// Writes or reads any environment key by name as a string, with no check on the name, so it can
  /// also reach the keys the typed accessors above use.
  /// </summary>
  public void SetEnvironmentVariable(string name, string value)
  {
    OspreyConfigDal.SetEnvironmentValue(name, value);
  }

  public string GetEnvironmentVariable(string name, string defaultValue)
  {
    return OspreyConfigDal.GetEnvironmentValue(name, defaultValue);
  }

  public int GetElvolioExportEventDelayMinutes()
  {
    return OspreyConfigDal.GetElvolioExportEventDelayMinutes();
  }

  public void SetElvolioExportEventDelayMinutes(int minutes)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.ElvolioExportEventDelayMinutes", minutes);
  }

  /// <summary>
  /// Sets the meter-side credentials on Gateway. An empty user name becomes null; the password is
  /// decrypted with StringEncryption and decoded as UTF-8, and an empty or undecryptable value
  /// becomes null rather than failing the call. After the credentials change, every online Modbus
  /// meter client is disconnected through MeterPointService.
  /// </summary>
  public void AuthenticateMeterUser(UserAuthentication user)
  {
    var username = string.IsNullOrEmpty(user.RadiusUserName)
      ? null
      : user.RadiusUserName;

    string password;
    if (string.IsNullOrEmpty(user.EncryptedRadiusPassword))
    {
      password = null;
    }
    else if (StringEncryption.DecryptString(
               user.EncryptedRadiusPassword,
               out var plaintext))
    {
      password = Encoding.UTF8.GetString(plaintext);
    }
    else
    {
      password = null;
    }

    Gateway.Username = username;
    Gateway.Password = password;
    // Copies the same null-or-name value into the logging base class.
    OspreyLoggerBase.Username = string.IsNullOrEmpty(username) ? null : username;
    // Each online client is resolved to its stored Meter record by id before Disconnect is called
    // with it.
    foreach (var meterClient in Gateway.GetOnlineMeterClients<OspreyMeterClient>(
               MeterClientTypesEnum.ModbusClients))
    {
      Disconnect(GetMeter(meterClient.Id));
    }
  }

  /// <summary>
  /// Validates the domain user against a directory group and, on success, records the user and
  /// domain on Gateway and in the logger. The group comes from the Osprey.LDAPGroupName environment
  /// value, with a built-in default; the domain falls back to the OspreyDomain app setting when the
  /// request carries none. The still-encrypted password is what LDAPServices receives. Failure
  /// throws a UserAuthenticationFailed3 exception naming the user and leaves the previous Gateway
  /// values in place.
  /// </summary>
  public void AuthenticateOspreyUser(UserAuthentication user)
  {
    var group = ConfigDal.GetEnvironmentValue("Osprey.LDAPGroupName",
      "Northwind PQ Analysers");
    var domain = user.Domain;

    // GetAppSettings rebuilds the whole dictionary on each call, so the check and the read here
    // enumerate the configuration twice.
    if (string.IsNullOrEmpty(domain) && GetAppSettings().ContainsKey("OspreyDomain"))
    {
      domain = GetAppSettings()["OspreyDomain"];
    }

    if (LDAPServices.ValidateCredentials(user.DomainUserName,
          user.EncryptedDomainPassword, domain, group))
    {
      Gateway.OspreyUser = user.DomainUserName;
      Gateway.OspreyDomain = domain;
      OspreyLoggerBase.OspreyUser =
        string.IsNullOrEmpty(user.DomainUserName) ? null : user.DomainUserName;
      _logger.Info("Authenticated Osprey user {0}", user.DomainUserName);
    }
    else
    {
      throw OspreyExceptionManager.CreateException(
        ElveTecExceptions.UserAuthenticationFailed3,
        "Failed to authenticate user {0} for access to PQ analyzers",
        new object[1] { user.DomainUserName });
    }
  }

  /// <summary>
  /// Clears the meter user name and password, the Osprey user on Gateway and both logger contexts;
  /// Gateway.OspreyDomain stays set. The user name is captured first only for the closing log line.
  /// Online Modbus meter clients are disconnected just as after AuthenticateMeterUser.
  /// </summary>
  public void LogoutOspreyAndMeterUsers()
  {
    var ospreyUser = Gateway.OspreyUser;

    Gateway.Username = null;
    Gateway.Password = null;
    OspreyLoggerBase.Username = null;
    OspreyLoggerBase.OspreyUser = null;
    Gateway.OspreyUser = null;
    foreach (var meterClient in Gateway.GetOnlineMeterClients<OspreyMeterClient>(
               MeterClientTypesEnum.ModbusClients))
    {
      Disconnect(GetMeter(meterClient.Id));
    }

    _logger.Info("De-authenticated Osprey user {0}", ospreyUser);
  }

  /// <summary>
  /// Membership check against the administrator group that changes no state; it returns false both
  /// when validation fails and when anything throws, including a config read error. It uses
  /// user.Domain as given, without the OspreyDomain app-setting fallback that
  /// AuthenticateOspreyUser applies.
  /// </summary>
  public bool IsOspreyUserAdministrator(UserAuthentication user)
  {
    try
    {
      var group =
        ConfigDal.GetEnvironmentValue("Osprey.LDAPAdministratorGroupName",
          "Northwind PQ Analyser Admins");

      if (LDAPServices.ValidateCredentials(user.DomainUserName,
            user.EncryptedDomainPassword, user.Domain, group))
      {
        return true;
      }
    }
    catch
    {
    }

    return false;
  }

  /// <summary>
  /// Same as IsOspreyUserAdministrator but with the system-administrator group key and default
  /// name.
  /// </summary>
  public bool IsOspreyUserSystemAdministrator(UserAuthentication user)
  {
    try
    {
      var group =
        ConfigDal.GetEnvironmentValue("Osprey.LDAPSystemAdministratorGroupName",
          "Northwind PQ Analyser System Admins");

      if (LDAPServices.ValidateCredentials(user.DomainUserName,
            user.EncryptedDomainPassword, user.Domain, group))
      {
        return true;
      }
    }
    catch
    {
    }

    return false;
  }


  /// <summary>
  /// Builds a snapshot of the session identity for the client. As a side effect it fills
  /// Gateway.OspreyDomain from the OspreyDomain app setting when that is empty, so later calls see
  /// it set. The plain RADIUS password is never returned: RadiusPassword is null and the stored
  /// password is re-encrypted with StringEncryption, or left null when none is set.
  /// </summary>
  public UserAuthentication GetUserAuthentication()
  {
    UserAuthentication result = new UserAuthentication();
    if (string.IsNullOrEmpty(Gateway.OspreyDomain) &&
        GetAppSettings().ContainsKey("OspreyDomain"))
    {
      Gateway.OspreyDomain = GetAppSettings()["OspreyDomain"];
    }

    result.Domain =
      Gateway.OspreyDomain;

    result.DomainUserName = Gateway.OspreyUser;
    result.RadiusUserName =
      Gateway.Username;
    result.RadiusPassword = null;
    result.EncryptedRadiusPassword = Gateway.Password == null
      ? null
      : StringEncryption.EncryptString(Gateway.Password);
    return result;
  }


  /// <summary>
  /// Copies every appSettings entry by index, then adds a platform entry of x64 or x86 from the
  /// current process bitness; a 64-bit process with one setting OspreyDomain yields two entries,
  /// OspreyDomain and platform=x64. Dictionary.Add throws on an existing key, so an appSettings key
  /// named platform makes this method, and the callers that use it, throw.
  /// </summary>
  public Dictionary<string, string> GetAppSettings()
  {
    var result = new Dictionary<string, string>();
    for (var i = 0; i < ConfigurationManager.AppSettings.Count; i++)
    {
      result.Add(ConfigurationManager.AppSettings.GetKey(i),
        ConfigurationManager.AppSettings[i]);
    }

    result.Add("platform",Environment.Is64BitProcess ? "x64":"x86");
    return result;
  }

  #endregion

  /// <summary>
  /// Fixed ICallbackTargetInfo answers for the remote transport: no compression, no encryption, no
  /// receive handling at connect, no per-session user names and a zero inactivity timeout, with
  /// this object as the target of remote calls.
  /// </summary>
  public bool CompressData
  {
    get
    {
      return false;
    }
  }

  public bool StartReceiveCallHandlingOnReceiveConnect
  {
    get
    {
      return false;
    }
  }

  public object ServiceTarget
  {
    get
    {
      return this;
    }
  }

  public bool EncryptData
  {
    get
    {
      return false;
    }
  }

  public string Username
  {
    get
    {
      return null;
    }
  }

  public string OspreyUser
  {
    get
    {
      return null;
    }
  }

  public TimeSpan InactivityTimeoutPeriod
  {
    get
    {
      return TimeSpan.Zero;
    }
  }

  public bool DisableCompression { get; set; }

  /// <summary>
  /// CloseConnection and Dispose have empty bodies, so neither releases or resets anything held by
  /// the instance.
  /// </summary>
  public void CloseConnection()
  {
  }

  public void Dispose()
  {
  }


  /// <summary>
  /// Returns true for every method name without consulting AllowedNonAuthenticatedMethods or the
  /// current user.
  /// </summary>
  public bool UserMayAccessMethod(string methodName)
  {
    return true;
  }

  [Import(typeof (ExceedanceParameterService))]
  public ExceedanceParameterService ExceedanceParametersService { get; set; }

  /// <summary>
  /// Exceedance parameters and graph templates are forwarded unchanged to their imported services.
  /// </summary>
  public List<ExceedanceParameters> GetExceedanceParameters()
  {
    return ExceedanceParametersService.GetExceedanceParameters();
  }

  #region GraphTemplates

  [Import(typeof (GraphTemplatesService))]
  public GraphTemplatesService GraphTemplatesService { get; set; }

  public int AddTemplate(GraphTemplate graphTemplate)
  {
    return GraphTemplatesService.AddTemplate(graphTemplate);
  }

  public List<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType)
  {
    return GraphTemplatesService.GetTemplates(graphTemplateType);
  }

  public void RemoveTemplate(int templateId)
  {
    GraphTemplatesService.RemoveTemplate(templateId);
  }

  #endregion

  #region Help

  /// <summary>
  /// Collects the executing assembly's four-part version, the database version and, when present, a
  /// release-notes text file from a docs folder beside the application base directory. A missing
  /// notes file just leaves ReleaseNotes unset; any other failure is logged and rethrown, so the
  /// caller never receives a partly filled result.
  /// </summary>
  public HelpDetails GetHelpDetails()
  {
    HelpDetails helpDetails = null;
    try
    {
      helpDetails = new HelpDetails();
      // ToString(4) formats major, minor, build and revision, so all four parts appear even when
      // trailing ones are zero.
      helpDetails.OspreyVersion = Assembly.GetExecutingAssembly()
        .GetName().Version.ToString(4);
      helpDetails.DatabaseVersion = OspreyConfigDal.GetDatabaseVersion();

      var releaseNotesFilePath =
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\docs\\ElveTecReleaseNotes.txt");
      if (File.Exists(releaseNotesFilePath))
      {
        helpDetails.ReleaseNotes = File.ReadAllText(releaseNotesFilePath);
      }
    }
    catch (Exception e)
    {
      _logger.ErrorException("An error occurred while retrieving help details.", e);
      throw;
    }

    return helpDetails;
  }

  #endregion

  #region Log

  [Import(typeof (LogService))]
  public LogService LogService { get; set; }

  /// <summary>
  /// The argument list is turned into an array for LogService; LogExceptionAndMessage passes the
  /// exception text as a separate string ahead of the message.
  /// </summary>
  public void Log(LogLevelEnum level, string message, List<string> args)
  {
    LogService.Log(level, message, args.ToArray());
  }

  public void LogExceptionAndMessage(LogLevelEnum level, string exception, string message,
    List<string> args)
  {
    LogService.Log(level, exception, message, args.ToArray());
  }

  /// <summary>
  /// Reads the in-memory level, which SetCurrentLogLevel updates only after persisting under
  /// Osprey.ElveTecLogLevel, so a failed write leaves the running level unchanged.
  /// </summary>
  public LogLevelEnum GetCurrentLogLevel()
  {
    return OspreyLoggerBase.MinDBSeverityLevel;
  }

  public void SetCurrentLogLevel(LogLevelEnum level)
  {
    OspreyConfigDal.SetEnvironmentValue("Osprey.ElveTecLogLevel", level);
    OspreyLoggerBase.MinDBSeverityLevel = level;
  }

  #endregion

  #region LogEntry

  [Import(typeof (LogEntryService))]
  public LogEntryService LogEntryService { get; set; }

  /// <summary>
  /// Paging is delegated: first and skip pass through with the UTC period, and GetCountLogEntries
  /// gives the total for the same period.
  /// </summary>
  public List<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc,
    DateTime periodEndUtc)
  {
    return LogEntryService.GetLogEntries(first, skip, periodStartUtc, periodEndUtc);
  }

  public int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc)
  {
    return LogEntryService.GetCountLogEntries(periodStartUtc, periodEndUtc);
  }

  #endregion


  #region MeteringConfig

  [Import(typeof (MeteringConfigService))]
  public MeteringConfigService MeteringConfigService { get; set; }

  /// <summary>
  /// Metering configuration lookups are delegated to MeteringConfigService by the id they are
  /// given.
  /// </summary>
  public MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId)
  {
    return MeteringConfigService.GetMeteringConfigForMeterPoint(meterPointId);
  }

  public List<MeteringConfigExt> GetAllMeteringConfigsForMeterPoint(int meterPointId)
  {
    return MeteringConfigService.GetAllMeteringConfigsForMeterPoint(meterPointId);
  }

  public bool MeterIdExists(int meterPointId)
  {
    return MeteringConfigService.MeterIdExists(meterPointId);
  }

  public bool MeterConfigExists(int meterId)
  {
    return MeteringConfigService.MeterConfigExists(meterId);
  }

  public MeteringConfigExt GetMeteringConfig(int meteringConfigId)
  {
    return MeteringConfigService.GetMeteringConfig(meteringConfigId);
  }

  #endregion (MeteringConfig)


  /// <summary>
  /// Also delegated to MeteringConfigService even though it sits outside that region, as are the
  /// space reclaimer and template methods that follow.
  /// </summary>
  public int GetMeterId(int meterPointId)
  {
    return MeteringConfigService.GetMeterId(meterPointId);
  }

  /// <summary>
  /// These space reclaimer settings go through MeteringConfigService, while
  /// SetMiscellaneousSettings sends its copy straight to the instrument.
  /// </summary>
  public void SetSpaceReclaimerSettings(int meterId,
    SpaceReclaimerSettings spaceReclaimerSettings)
  {
    MeteringConfigService.SetSpaceReclaimerSettings(meterId, spaceReclaimerSettings);
  }

  public SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId)
  {
    return MeteringConfigService.GetSpaceReclaimerSettings(meterId);
  }

  public List<CurrentSensorType> ListCurrentSensorTypes()
  {
    return MeteringConfigService.ListCurrentSensorTypes();
  }

  public List<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds)
  {
    return MeteringConfigService.ListMeteringConfigForIds(meteringConfigIds);
  }

  public void InsertMeteringTemplate(MeteringConfigExt meteringConfig,
    List<MeterMonitor> meterMonitors, MeteringTemplates meteringTemplate)
  {
    MeteringConfigService.InsertMeteringTemplate(meteringConfig, meterMonitors,
      meteringTemplate);
  }

  public void InsertMeteringTemplateForVecto(VectoConfiguration config,
    MeteringTemplates meteringTemplate)
  {
    MeteringConfigService.InsertMeteringTemplateForVecto(config, meteringTemplate);
  }

  public void SaveConfigTemplateToInstruments(List<int> meterIds, string templateName,
    MeteringTemplateTypeEnum templateType)
  {
    MeteringConfigService.SaveConfigTemplateToInstruments(meterIds, templateName,
      templateType);
  }

  public GraphNode GetTrendFilterGraph()
  {
    return MeteringConfigService.GetTrendFilterGraph();
  }


  #region MeteringTemplates

  [Import(typeof (MeteringTemplateService))]
  public MeteringTemplateService MeteringTemplateService { get; set; }

  /// <summary>
  /// Metering template storage, renaming, deletion and file export or import are handled by
  /// MeteringTemplateService.
  /// </summary>
  public void SaveToTemplate(MeteringTemplates meteringTemplate)
  {
    MeteringTemplateService.SaveToTemplate(meteringTemplate);
  }

  public List<MeteringTemplates> GetAllMeteringTemplates()
  {
    return MeteringTemplateService.GetAllMeteringTemplates();
  }

  public void UpdateTemplateName(MeteringTemplates meteringTemplate)
  {
    MeteringTemplateService.UpdateTemplateName(meteringTemplate);
  }

  public void DeleteMeteringTemplate(int configId)
  {
    MeteringTemplateService.DeleteMeteringTemplate(configId);
  }

  public void ExportMeteringTemplate(string templateName, string filename,
    MeteringTemplateTypeEnum meteringTemplateType)
  {
    MeteringTemplateService.ExportMeteringTemplate(templateName, filename,
      meteringTemplateType);
  }

  public string ImportMeteringTemplate(string filename, string newTemplateName)
  {
    return MeteringTemplateService.ImportMeteringTemplate(filename, newTemplateName);
  }

  #endregion

  #region MeterMonitor

  [Import(typeof (MeterMonitorsService))]
  public MeterMonitorsService MeterMonitorsService { get; set; }

  /// <summary>
  /// Meter monitor queries and edits are forwarded unchanged to MeterMonitorsService.
  /// </summary>
  public List<MeterMonitor> GetMeterMonitors(int meteringConfigId)
  {
    return MeterMonitorsService.GetMeterMonitors(meteringConfigId);
  }

  public Dictionary<string, List<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId)
  {
    return MeterMonitorsService.GetMeterGroupsForMeterPoint(meteringConfigId);
  }

  public MeterMonitor GetSelectedMeterMonitor(int meterMonitorId)
  {
    return MeterMonitorsService.GetSelectedMeterMonitor(meterMonitorId);
  }

  public bool CheckMeterMonitorExists(MeterMonitor meterMonitor)
  {
    return MeterMonitorsService.CheckMeterMonitorExists(meterMonitor);
  }

  public int InsertMeterMonitor(MeterMonitor meterMonitor)
  {
    return MeterMonitorsService.InsertMeterMonitor(meterMonitor);
  }

  public void DeleteMeterMonitor(int meterMonitorId)
  {
    MeterMonitorsService.DeleteMeterMonitor(meterMonitorId);
  }

  public void DeleteAllMeterMonitors(int meteringConfigId)
  {
    MeterMonitorsService.DeleteAllMeterMonitors(meteringConfigId);
  }

  public void UpdateMeterMonitors(MeterMonitor meterMonitor)
  {
    MeterMonitorsService.UpdateMeterMonitors(meterMonitor);
  }

  public List<MeterMonitor> ListMeterMonitors(IList<int> ids)
  {
    return MeterMonitorsService.ListMeterMonitors(ids);
  }

  public List<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo)
  {
    return MeterMonitorsService.GetMonitorActivePeriods(meterPointId, dateFrom, dateTo);
  }

  #endregion

  /// <summary>
  /// Meter point operations below forward to MeterPointService; MGateway and MeterPointsDal are
  /// imported here, and MeterPointsDal is used by the transducer methods further down.
  /// </summary>
  [Import(typeof (MeterPointService))]
  public MeterPointService MeterPointService { get; set; }

  /// <summary>
  /// RequiredCreationPolicy NonShared asks MEF for an instance of its own, separate from the
  /// Gateway import and from any shared instance.
  /// </summary>
  [Import(typeof (OspreyServerGateway), RequiredCreationPolicy = CreationPolicy.NonShared)]
  public OspreyServerGateway MGateway { get; set; }

  /// <summary>
  /// Required Shared, so this data-access object is the single instance MEF shares across
  /// importers.
  /// </summary>
  [Import(typeof (IMeterPointsDal), RequiredCreationPolicy = CreationPolicy.Shared)]
  public IMeterPointsDal MeterPointsDal { get; set; }

  public List<MeterPoint> GetMeterPoints()
  {
    return MeterPointService.GetMeterPoints();
  }

  public List<MeterPointTopology> GetMeterPointTopologies()
  {
    return MeterPointService.GetMeterPointTopologies();
  }

  /// <summary>
  /// Instrument time reads and writes take the whole Meter record and leave its handling to
  /// MeterPointService.
  /// </summary>
  public TimeSpan GetLegacyInstrumentTimeLag(Meter meter)
  {
    return MeterPointService.GetLegacyInstrumentTimeLag(meter);
  }

  public void SetInstrumentTime(Meter meter, bool overrideValidTime)
  {
    MeterPointService.SetInstrumentTime(meter, overrideValidTime);
  }

  public DateRange GetDataDateRange(DataSource source, int meterPointId)
  {
    return MeterPointService.GetDataDateRange(source, meterPointId);
  }

  public List<DataSegment> ListSegments(DataSource source, int meterPointId)
  {
    return MeterPointService.ListSegments(source, meterPointId);
  }

  public void MergeMeterPointData(int meterPointId1, int meterPointId2)
  {
    MeterPointService.MergeMeterPointData(meterPointId1, meterPointId2);
  }

  public List<MeterPoint> GetMeterMeterPoints(int meterId)
  {
    return MeterPointService.GetMeterMeterPoints(meterId);
  }

  #region VectoConfig

  public VectoConfiguration GetVectoGraphConfiguration(int meterPointId)
  {
    return MeterPointService.GetVectoGraphConfiguration(meterPointId);
  }
  public VectoConfiguration GetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId)
  {
    return MeterPointService.GetVectoGraphConfigurationFromMeteringConfigId(meteringConfigId);
  }

  public void UpdateVectoGraphConfiguration(Meter meter, VectoConfiguration config)
  {
    MeterPointService.UpdateVectoGraphConfiguration(meter, config);
  }

  #endregion


  #region Data Export From & Import to Local Instrument DB

  /// <summary>
  /// File exports to text or XML, PQDIF, COMTRADE and the DbTransfer format all run in
  /// MeterPointService; clientId is forwarded with each request.
  /// </summary>
  public void ExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml,
    bool includeContDiagnostics, string clientId)
  {
    MeterPointService.ExportMeterPointDataToTxt(filename, meterPointId, isXml,
      includeContDiagnostics, clientId);
  }

  public void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc,
    bool isXml, bool includeContDiagnostics, string clientId)
  {
    MeterPointService.ExportMeterPointDataByRangeToTxt(filename, meterPointID,
      periodStartUtc, periodEndUtc, isXml, includeContDiagnostics, clientId);
  }

  public List<int> GetOnlineMeterPointIds()
  {
    return MeterPointService.GetOnlineMeterPointIds();
  }

  public void ExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId)
  {
    MeterPointService.ExportMeterPointDataToPQDif(filename, meterPointId, clientId);
  }

  public void ExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, 
    string clientId)
  {
    MeterPointService.ExportMeterPointDataByRangeToPQDif(filename, meterPointID,
      periodStartUtc, periodEndUtc, clientId);
  }

  public void ExportMeterPointDataToComtrade(string filename, int meterPointId,
    string clientId)
  {
    MeterPointService.ExportMeterPointDataToComtrade(filename, meterPointId, clientId);
  }

  public void ExportMeterPointDataByRangeToComtrade(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, 
    string clientId)
  {
    MeterPointService.ExportMeterPointDataByRangeToComtrade(filename, meterPointID,
      periodStartUtc, periodEndUtc, clientId);
  }

  /// <summary>
  /// For every DbTransfer export and import, useNrbf defaults to true and useJalteNiaFormat to
  /// false, the same defaults ImportFromDBLink uses.
  /// </summary>
  public void ExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
  {
    MeterPointService.ExportAllDataToDbTransfer(filename, clientId, exportMeterKeys, useNrbf, useJalteNiaFormat);
  }

  public void ExportMeterPointDataToDbTransfer(string filename, int meterPointID, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
  {
    MeterPointService.ExportMeterPointDataToDbTransfer(filename, meterPointID, clientId, exportMeterKeys, useNrbf, useJalteNiaFormat);
  }

  public void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointID,
    DateTime periodStartUtc, DateTime periodEndUtc, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
  {
    MeterPointService.ExportMeterPointRangeDataToDbTransfer(filename, meterPointID,
      periodStartUtc, periodEndUtc, clientId, exportMeterKeys, useNrbf, useJalteNiaFormat);
  }

  public void ImportMeterPointDataFromDbTransfer(string filename, string clientId, bool useNrbf = true, bool useJalteNiaFormat = false)
  {
    MeterPointService.ImportMeterPointDataFromDbTransfer(filename, clientId, useNrbf, useJalteNiaFormat);
  }

  #endregion

  /// <summary>
  /// Discovery and connection control are delegated; serverType selects the gateway kind for
  /// Connect and SendAvailability.
  /// </summary>
  public void DiscoverMeters(ServerGatewayTypes serverType)
  {
    MeterPointService.DiscoverMeters(serverType);
  }

  /// <summary>
  /// Called internally by the authentication methods and RestartInstrument as well as by remote
  /// callers.
  /// </summary>
  public void Disconnect(Meter meter)
  {
    MeterPointService.Disconnect(meter);
  }

  public void Connect(Meter meter, ServerGatewayTypes serverType)
  {
    MeterPointService.Connect(meter, serverType);
  }

  public void ConnectAll(bool autoOnly)
  {
    MeterPointService.ConnectAll(autoOnly);
  }

  public void SendAvailability(string iPAddress, bool disconnectExisting,
    ServerGatewayTypes serverType, int port)
  {
    MeterPointService.SendAvailability(iPAddress, disconnectExisting, serverType, port);
  }

  /// <summary>
  /// Meter point creation, attach, detach and lookups are delegated with their arguments unchanged.
  /// </summary>
  public int CreateMeterPoint(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig,
    int meterIndex)
  {
    return MeterPointService.CreateMeterPoint(meter, meterPoint, meteringConfig,
      meterIndex);
  }

  public void AttachMeterPoint(string meterPointName, string instrumentSerialNumber,
    int meterIndex)
  {
    MeterPointService.AttachMeterPoint(meterPointName, instrumentSerialNumber,
      meterIndex);
  }

  public void DetachMeterPoint(string meterPointName, int serviceProviderId)
  {
    MeterPointService.DetachMeterPoint(meterPointName, serviceProviderId);
  }

  public bool MeterPointWithNameExists(string name, int serviceProviderId)
  {
    return MeterPointService.MeterPointWithNameExists(name, serviceProviderId);
  }

  public MeterPoint GetMeterPoint(int meterPointId)
  {
    return MeterPointService.GetMeterPoint(meterPointId);
  }

  public MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId)
  {
    return MeterPointService.GetConnectedMeterPoint(meterPointName, serviceProviderId);
  }

  public BlockInfo ReadCurrentBlock(int meterPointId)
  {
    return MeterPointService.ReadCurrentBlock(meterPointId);
  }

  public void UpdateMeterPointConfig(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig,
    MeterMonitor[] meterMonitors)
  {
    MeterPointService.UpdateMeterPointConfig(meter, meterPoint, meteringConfig,
      meterMonitors);
  }

  public void UpdateMeterPointMeterId(string mpName, int? Id)
  {
    MeterPointService.UpdateMeterPointMeterId(mpName, Id);
  }

  public DiskInfo GetDiskInfo(int meterId)
  {
    return MeterPointService.GetDiskInfo(meterId);
  }

  public void UpdateHarmonicMasks(int meterPointId, long harmonicMask,
    long interHarmonicMask)
  {
    MeterPointService.UpdateHarmonicMasks(meterPointId, harmonicMask,
      interHarmonicMask);
  }

  /// <summary>
  /// The delete variants are delegated unchanged; their scope is decided inside MeterPointService.
  /// </summary>
  public void DeleteEverythingForSingleMeterPoint(DataSource source, int meterPointId)
  {
    MeterPointService.DeleteEverythingForSingleMeterPoint(source, meterPointId);
  }

  public void DeleteDataForAllMeterPoints(int meterId)
  {
    MeterPointService.DeleteDataForAllMeterPoints(meterId);
  }

  public void DeleteDataForSingleMeterPoint(DataSource source, int meterPointId)
  {
    MeterPointService.DeleteDataForSingleMeterPoint(source, meterPointId);
  }

  public void DeleteDataForAllMeterPointsForDateRange(DateTime periodStart, DateTime periodEnd)
  {
    MeterPointService.DeleteDataForAllMeterPointsForDateRange(periodStart, periodEnd);
  }

  public void DeleteEverythingForAllMeterPointsOnInstrument(int meterId)
  {
    MeterPointService.DeleteEverythingForAllMeterPointsOnInstrument(meterId);
  }

  public void DeleteDataForSingleMeterPointForDateRange(DataSource source, int meterPointId,
    DateTime periodStart, DateTime periodEnd)
  {
    MeterPointService.DeleteDataForSingleMeterPointForDateRange(source, meterPointId,
      periodStart, periodEnd);
  }

  public int GetMeterPointIndex(Meter meter, MeterPoint meterPoint)
  {
    return MeterPointService.GetMeterPointIndex(meter, meterPoint);
  }

  /// <summary>
  /// serviceClientId is forwarded with the timer configuration for the named meter point on the
  /// meter.
  /// </summary>
  public void WriteTimerConfig(string serviceClientId, int meterId, string meterPointName,
    TimerConfig timerConfig)
  {
    MeterPointService.WriteTimerConfig(serviceClientId, meterId, meterPointName,
      timerConfig);
  }

  public void RenameMeterpoint(Meter meter, string meterpointNameOld, string meterpointNameNew)
  {
    MeterPointService.RenameMeterpoint(meter, meterpointNameOld, meterpointNameNew);
  }

  public void MergeMeterPoints(Meter meter, string meterpointNameKeep, string meterpointNameMerge)
  {
    MeterPointService.MergeMeterPoints(meter, meterpointNameKeep, meterpointNameMerge);
  }

  public void DeleteDataForSelectedMeterPoints(int meterId, List<string> meterPointNames)
  {
    MeterPointService.DeleteDataForSelectedMeterPoints(meterId, meterPointNames);
  }

  public void DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId)
  {
    MeterPointService.DeleteSelectedEvent(meterpointId, eventStartTime, monitorId);
  }

  public void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled)
  {
    MeterPointService.UpdateMeterPointElvolioExportEnabled(meterPointId, enabled);
  }

  public void ElvolioExportNew(MeterPoint meterPoint, string clientId)
  {
    MeterPointService.ElvolioExportNew(meterPoint, clientId);
  }

  public void ElvolioExportRange(MeterPoint meterPoint, DateTime timestampFrom, DateTime timestampTo, string clientId)
  {
    MeterPointService.ElvolioExportRange(meterPoint, timestampFrom, timestampTo, clientId);
  }

  public List<HarmonicLinearization> GetTransducerTypes()
  {
    return MeterPointService.GetTransducerTypes();
  }

  public List<MeterPoint> GetInvalidAttachedMeterPoints()
  {
    return MeterPointService.GetInvalidAttachedMeterPoints();
  }

  /// <summary>
  /// Anything beyond the first 1000 events, in the order MeterPointEventService returns them, is
  /// dropped without notice to the caller.
  /// </summary>
  public List<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc,
    bool searchFromLastEvent)
  {
    return MeterPointEventService.ListEvents(standard, meterPointId, periodStartUtc, 
      periodEndUtc, searchFromLastEvent).Take(1000).ToList();
  }

  /// <summary>
  /// Spark-line images, classification standards, sixth-cycle data and waveforms come straight from
  /// MeterPointEventService.
  /// </summary>
  public byte[] CreateSixthCycleSparkLine(ClassificationStandardType classificationStandardType, ClassifiedEvent cevent,
    SixthCycleSparkLineCategory category)
  {
    return MeterPointEventService.CreateSixthCycleSparkLine(classificationStandardType, cevent, category);
  }

  public List<ClassificationStandard> ListClassificationStandards()
  {
    return MeterPointEventService.ListClassificationStandards();
  }

  public List<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
  {
    return MeterPointEventService.ListSixthCycleData(meterPointId, periodStartUtc, periodEndUtc);
  }

  public List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
  {
    return MeterPointEventService.ListWaveforms(meterPointId, periodStartUtc, periodEndUtc);
  }

  [Import] public MeterPointEventService MeterPointEventService { get; set; }


  #region MeterPointTrendsData

  [Import(typeof (MeterPointTrendsService))]
  public MeterPointTrendsService MeterPointTrendsService { get; set; }

  /// <summary>
  /// paramNames is a params array, so callers may list parameter names inline; they pass through
  /// unchanged.
  /// </summary>
  public List<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc,
    params string[] paramNames)
  {
    return MeterPointTrendsService.ListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames);
  }

  public List<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo)
  {
    return MeterPointTrendsService.GetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo);
  }

  #endregion

  #region Meters

  /// <summary>
  /// Meter access splits between this data-access layer, which holds stored meter records and keys,
  /// and two non-shared gateways: Gateway for instruments reached through OspreyMeterClient and
  /// LegacyGateway for legacy instruments.
  /// </summary>
  [Import(typeof (IMetersDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
  public IMetersDal MetersDal { get; set; }

  [Import(typeof (OspreyServerGateway), RequiredCreationPolicy = CreationPolicy.NonShared)]
  public OspreyServerGateway Gateway { get; set; }

  [Import(typeof (OspreyLightLegacyServerGateway), RequiredCreationPolicy = CreationPolicy.NonShared)]
  public OspreyLightLegacyServerGateway LegacyGateway { get; set; }

  [Import(typeof (IBlobDecoderDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
  public IBlobDecoderDal BlobDecoderDal { get; set; }

  public List<Meter> GetMeters()
  {
    return MetersDal.GetMeters();
  }

  public Meter GetMeterPointMeter(int meterPointId)
  {
    return MetersDal.GetMeterPointMeter(meterPointId);
  }

  public Meter GetMeter(int meterId)
  {
    return MetersDal.GetMeter(meterId);
  }

  /// <summary>
  /// Picks the gateway by IsLegacyInstrument and asks it for the meter's data client, ignoring what
  /// comes back: returning normally means online, and any exception, including one from a null
  /// meter, means false.
  /// </summary>
  public bool CheckOnlineStatus(Meter meter)
  {
    try
    {
      if (meter.IsLegacyInstrument)
      {
        LegacyGateway.GetMeterDataClientByMeterId(meter.Id);
      }
      else
      {
        Gateway.GetMeterDataClientByMeterId(meter.Id);
      }

      return true;
    }
    catch
    {
      return false;
    }
  }

  /// <summary>
  /// Lists online instruments from both gateways. Current clients report their first meter config
  /// as side A and, when a second entry exists and is not null, side B; legacy clients report the
  /// first name in their meter point as side A and never a side B. Clients whose MeterConfigs is
  /// null are left out on both sides, and Union removes entries that InstrumentInfo's equality
  /// treats as duplicates.
  /// </summary>
  public List<InstrumentInfo> GetOnlineMeterClients()
  {
    return Gateway.GetOnlineMeterClients<OspreyMeterClient>(MeterClientTypesEnum.ModbusClients)
      .Where(client => client.MeterConfigs is not null)
      .Select(client => new InstrumentInfo
      {
        InstrumentId = client.Id,
        MeterPointOnMeterA = client.MeterConfigs[0] is not null
          ? client.MeterConfigs[0].MeterPointName
          : null,
        MeterPointOnMeterB = client.MeterConfigs.Length > 1 &&
                             client.MeterConfigs[1] is not null
          ? client.MeterConfigs[1].MeterPointName
          : null,
        IPAddress = client.IPAddress
      })
      .Union(
        LegacyGateway.GetOnlineMeterClients<IOspreyLightLegacyMeterClient>()
          .Where(client => client.MeterConfigs is not null)
          .Select(client => new InstrumentInfo
          {
            InstrumentId = client.Id,
            MeterPointOnMeterA = client.MeterPoint.MeterPointName[0],
            MeterPointOnMeterB = null,
            IPAddress = client.IPAddress
          }))
      .ToList();
  }

  /// <summary>
  /// Returns the id of the online Modbus client whose stored serial equals serial, or 0 when none
  /// matches. The loop does not stop at a match, so with two clients sharing a serial the last one
  /// enumerated wins. Comparison is ordinal and case-sensitive.
  /// </summary>
  public int GetOnlineMeterClientId(string serial)
  {
    var clients = Gateway.GetOnlineMeterClients(MeterClientTypesEnum.ModbusClients);
    var clientId = 0;
    foreach (var meterClient in clients)
    {
      if (meterClient.DBSerialNumber == serial)
      {
        clientId = meterClient.Id;
      }
    }

    return clientId;
  }

  /// <summary>
  /// One entry per online Modbus client in the gateway's order, repeated or null serials included.
  /// </summary>
  public List<string> GetAllOnlineMeterClientSerialNumbers()
  {
    var clients = Gateway.GetOnlineMeterClients(MeterClientTypesEnum.ModbusClients);
    var clientList = new List<string>();
    foreach (var meterClient in clients)
    {
      clientList.Add(meterClient.DBSerialNumber);
    }

    return clientList;
  }

  public Dictionary<string, string> MapMeterSideToMeterPoint(int meterId)
  {
    return Gateway.MapMeterSideToMeterPoint(meterId);
  }

  /// <summary>
  /// Schedules a full download. Legacy meters go to LegacyGateway with only the client id and meter
  /// client, so dataDownload is not passed on for them. For other meters the client's in-memory
  /// high-water marks are first overwritten with those stored on the meter record, then the task is
  /// scheduled with no meter point or period limits.
  /// </summary>
  public void DownloadMeterData(string serviceClientId, int meterId,
    DataDownloadSettings dataDownload)
  {
    var meter = MetersDal.GetMeter(meterId);

    if (meter.IsLegacyInstrument)
    {
      var meterClient = LegacyGateway.GetMeterDataClientByMeterId(meterId);
      LegacyGateway.ScheduleDownloadTask(serviceClientId, meterClient);
    }
    else
    {
      var meterClient = Gateway.GetMeterDataClientByMeterId(meterId);
      meterClient.HighWater.Assign(meter.HighwaterMarks);
      Gateway.ScheduleDownloadTask(serviceClientId, meterClient, null, null, null,
        dataDownload,null);
    }
  }

  /// <summary>
  /// Matches the non-legacy path of DownloadMeterData but limited to one meter point and a UTC
  /// period; there is no legacy branch, so every meter id is looked up on Gateway.
  /// </summary>
  public void DownloadSelectiveMeterData(string serviceClientId, int meterId,
    string meterPointName, DateTime periodStartUtc, DateTime periodEndUtc, DataDownloadSettings dataDownload)
  {
    var meter = MetersDal.GetMeter(meterId);
    var meterClient = Gateway.GetMeterDataClientByMeterId(meterId);
    meterClient.HighWater.Assign(meter.HighwaterMarks);
    Gateway.ScheduleDownloadTask(serviceClientId, meterClient, meterPointName,
      periodStartUtc, periodEndUtc, dataDownload,null);
  }

  /// <summary>
  /// A meter for which no data client is returned is skipped silently rather than failing.
  /// </summary>
  public void DownloadMeterTelemetryData(string serviceClientId, int meterId)
  {
    var meterClient = Gateway.GetMeterDataClientByMeterId(meterId);
    if (meterClient is not null)
    {
      Gateway.ScheduleDownloadTelemetryTask(serviceClientId, meterClient);
    }
  }

  /// <summary>
  /// Moves the data high-water marks to a point in time without touching the others. The meter
  /// computes fresh marks for timestampUtc; the configuration, meta-database id, meter point and
  /// segment marks are then copied over from the client's current marks, so only the remaining
  /// marks take the new position. The database is written first and the client updated only after
  /// UpdateDataHighwaterMarks returns, so a failed write leaves the client's marks as they were.
  /// </summary>
  public void SetMeterDataHighwaterMarks(int meterId, DateTime timestampUtc)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true);
    var newHighWater = meterClient.MeterGatewayService.GetHighwaterMarksForDate(timestampUtc);
    var highWater = meterClient.HighWater;
    newHighWater.ConfigurationsHighwater = highWater.ConfigurationsHighwater;
    newHighWater.MetaDatabaseId = highWater.MetaDatabaseId;
    newHighWater.MeterPointsHighwater = highWater.MeterPointsHighwater;
    newHighWater.SegHighwater = highWater.SegHighwater;
    var work = Gateway.NewWorker();
    // The worker is bound to a fresh connection on the gateway's database for this one update; the
    // connection is disposed when the block ends.
    using (var Conn = DbHelper.CreateDbConnection(Gateway.DatabaseName))
    {
      Conn.Open();
      work.Init(Conn);
      work.UpdateDataHighwaterMarks(meterId, newHighWater);
      meterClient.HighWater = newHighWater;
    }
  }

  /// <summary>
  /// Any failure, including a meter that is not connected, yields an empty list instead of an
  /// exception, so callers cannot tell an error from a meter point with no segments.
  /// </summary>
  public List<DataSegment> ListSegmentsForMeter(int meterId,
    string meterPointName)
  {
    try
    {
      var meterClient =
        Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
          true);
      return meterClient.MeterGatewayService.ListSegments(meterPointName).ToList();
    }
    catch
    {
      return new List<DataSegment>();
    }
  }

  public Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId)
  {
    // This code stops unintended additions to different databases
    if (serviceProviderId == 0)
    {
      // The fallback value itself defaults to 0, so 0 still reaches the data-access layer when
      // Osprey.ServiceProviderID is unset.
      serviceProviderId = ConfigDal.GetEnvironmentValue("Osprey.ServiceProviderID", 0);
    }

    return MetersDal.AddMeterFromMeterFile(meterFile, serviceProviderId);
  }

  public string GetMeterSerialFromMeterFile(byte[] meterFile)
  {
    return MetersDal.GetMeterSerialFromMeterFile(meterFile);
  }

  /// <summary>
  /// Chooses the import by what filename names: an existing directory is imported as meter
  /// databases, anything else as a single export file. For directories the meter's stored
  /// high-water marks are read now, before queuing, and handed to ImportMeterDbs with the optional
  /// date bounds. Both kinds run as a gateway thread-pool task whose name carries a new Guid,
  /// making each scheduled name distinct.
  /// </summary>
  public void ImportMeterData(string serviceClientId, Meter meter, string filename,
    DataDownloadSettings downloadSettings, DateTime? fromDate, DateTime? toDate)
  {
    Action<ICancellation, IProgressIndicator> hostTask;
    TaskType taskType;
    if (Directory.Exists(filename))
    {
      var prevHighwater = MetersDal.GetMeter(meter.Id).HighwaterMarks;
      hostTask = (cancellationToken, progressIndicator) =>
      {
        Gateway.ImportMeterDbs(filename, meter, downloadSettings, prevHighwater, fromDate, toDate,
          progressIndicator, cancellationToken);
      };
      taskType = TaskType.ImportingFromMeterDb;
    }
    else
    {
      hostTask = (cancellationToken, progressIndicator) =>
      {
        // The export-file path does not use downloadSettings or the date bounds and passes the
        // cancellation source rather than the token wrapper.
        Gateway.ImportMeterData(filename, meter, progressIndicator,
          cancellationToken.TokenSource);
      };
      taskType = TaskType.ImportingFromMeterExportFile;
    }

    Gateway.ScheduleThreadPoolTask(
      $"Importing data for {meter.SerialNumber} from '{filename}' ({Guid.NewGuid()})",
      serviceClientId, hostTask,
      meter.SerialNumber, taskType, null);
  }

  /// <summary>
  /// Imports only meter point definitions; a path that is not an existing directory does nothing,
  /// and serviceClientId is not used.
  /// </summary>
  public void ImportMeterPoints(string serviceClientId, Meter meter, string directoryName)
  {
    if (Directory.Exists(directoryName))
    {
      Gateway.ImportMeterDbsMeterPoints(directoryName, meter);
    }
  }

  public void UpdateMeter(int id, string transParameter, bool autoConnect)
  {
    MetersDal.UpdateMeter(id, transParameter, autoConnect);
  }

  public Meter GetMeterWithSerialNumber(string serialNumber)
  {
    return MetersDal.GetMeterWithSerialNumber(serialNumber);
  }

  /// <summary>
  /// Most instrument methods below fetch the client with the true flag; only GetFrontendParameters
  /// and GetInstrumentAbilities pass false and then test the result for null.
  /// </summary>
  public void SetHMIEnabled(int meterId, bool enable)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true);
    meterClient.MeterGatewayService.SetHMIEnabled(enable);
  }

  /// <summary>
  /// Side A is detached on every meter and side B only when the serial maps to the one
  /// MeterTypeEnum value tested here. Each failure is logged with the serial and swallowed, so the
  /// method returns normally even if neither side was detached.
  /// </summary>
  public void DetachMeterPoints(int meterId)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true);

    try
    {
      meterClient.MeterGatewayService.DetachMeterPoint(MeterIndex.A);
    }
    catch (Exception e)
    {
      _logger.ErrorException("Unable to detach meterpoint on " + meterClient.SerialNumber, e);
    }

    if (MeterHelper.GetMeterTypeFromSerialNumber(meterClient.SerialNumber) ==
        MeterTypeEnum.SEL734)
    {
      try
      {
        meterClient.MeterGatewayService.DetachMeterPoint(MeterIndex.B);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          "Unable to detach meterpoint on side B for " + meterClient.SerialNumber, e);
      }
    }
  }

  public void EnableSSH(int meterId)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true);
    meterClient.MeterGatewayService.EnableSSH();
  }

  /// <summary>
  /// Sends one UDP datagram instead of a gateway call: the 16-byte MD5 hash of the meter's stored
  /// key goes to the host in TransportParameter on port 27031. Nothing is awaited or acknowledged,
  /// so the log line records only that the datagram was sent.
  /// </summary>
  public void EnableTelnet(int meterId)
  {
    var meter = MetersDal.GetMeter(meterId);
    var udpClient = new UdpClient();
    var key = MetersDal.GetMeterKey(meter.SerialNumber);
    var md5 = MD5.Create();
    var bytes = md5.ComputeHash(key);
    udpClient.Send(bytes, bytes.Length, meter.TransportParameter, 27031);
    _logger.Info("Sent enable telnet request for " + meter.SerialNumber);
  }

  /// <summary>
  /// Expects XML with a Tpv root holding lat, lon, alt and time children. Numbers are parsed with
  /// the current culture's format, and the parsed time keeps its tick count with its kind set to
  /// Utc, so no offset is applied after parsing. A null reply gives null; a missing child element
  /// or unparsable text throws.
  /// </summary>
  public GpsData ReadGpsData(int meterId)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true);
    var gpsInfo = meterClient.MeterGatewayService.GetGpsInfo();
    if (gpsInfo is not null)
    {
      var doc = new XmlDocument();

      doc.LoadXml(gpsInfo);
      var tpvElement = doc["Tpv"];

      return new GpsData
      {
        Latitude = double.Parse(tpvElement["lat"].InnerText),
        Longitude = double.Parse(tpvElement["lon"].InnerText),
        Altitude = double.Parse(tpvElement["alt"].InnerText),
        ReadingTime = new DateTime(DateTime.Parse(tpvElement["time"].InnerText).Ticks,
          DateTimeKind.Utc)
      };
    }

    return null;
  }

  /// <summary>
  /// Maps each meter point name the instrument reports to whether it appears among the client's
  /// non-null meter configs. A name reported twice makes Dictionary.Add throw; that and any gateway
  /// error are logged with the serial and rethrown.
  /// </summary>
  public Dictionary<string, bool> GetConnectedMeterMeterPoints(int meterId)
  {
    var result = new Dictionary<string, bool>();
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      var meterPoints = meterClient.MeterGatewayService.GetMeterPointNames();
      var configuredMeterPoints = meterClient.MeterConfigs.Where(m => m is not null)
        .Select(m => m.MeterPointName).ToArray();
      foreach (var meterPoint in meterPoints)
      {
        result.Add(meterPoint, configuredMeterPoints.Contains(meterPoint));
      }
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to retrieve Meter Points for {meterClient.SerialNumber}", e);
      throw;
    }

    return result;
  }

  /// <summary>
  /// Factory reset or plain reset by flag; failures are logged with the serial and rethrown, the
  /// same shape used by the restart and toggle methods that follow.
  /// </summary>
  public void ResetInstrument(int meterId, bool isFactoryReset)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      if (isFactoryReset)
      {
        meterClient.MeterGatewayService.FactoryResetInstrument();
      }
      else
      {
        meterClient.MeterGatewayService.ResetInstrument();
      }
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to reset instrument for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  public void RestartStorer(int meterId)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.RestartStorer();
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to restart storer for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  public void RestartMeterGateway(int meterId)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.RestartMeterGateway();
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to restart meter gateway for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  /// <summary>
  /// The reboot runs on its own thread, so this method does not wait for it; errors there are
  /// logged as warnings and never reach the caller. After a fixed one-second pause the meter is
  /// disconnected whether or not the reboot call has returned, and only failures in starting the
  /// thread or disconnecting are logged and rethrown.
  /// </summary>
  public void RestartInstrument(Meter meter)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meter.Id, true);
    var service = meterClient.MeterGatewayService;
    try
    {
      new Thread(() =>
      {
        try
        {
          service.RebootDevice();
        }
        catch (Exception e)
        {
          _logger.WarnException("An error occurred while rebooting device", e);
        }
      }).Start();
      Thread.Sleep(1000);

      Disconnect(meter);
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to restart instrument {meterClient.SerialNumber}", e);
      throw;
    }
  }

  /// <summary>
  /// disable passes straight through, so true turns the storer off; SetInstrumentSettings calls
  /// ToggleStorer with the enabled sense instead.
  /// </summary>
  public void ToggleStorer(int meterId, bool disable)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.DisableStorer(disable);
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to {(disable ? "disable" : "enable")} storer for {meterClient.SerialNumber}",
        e);
      throw;
    }
  }

  /// <summary>
  /// The Modbus, DNP3, FTP export and IEC 61850 toggles take an enable flag and share the
  /// log-and-rethrow pattern.
  /// </summary>
  public void ToggleModbus(int meterId, bool enable)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.ToggleModBus(enable);
    }
    catch (Exception e)
    {
      _logger.ErrorException(
        $"Failed to {(enable ? "enable" : "disable")} modbus for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  public void ToggleDNP3(int meterId, bool enable)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.ToggleDnp3(enable);
    }
    catch (Exception e)
    {
      _logger.ErrorException(
        $"Failed to {(enable ? "enable" : "disable")} DNP3 for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  public void ToggleFTPExport(int meterId, bool enable)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.ToggleFtpExport(enable);
    }
    catch (Exception e)
    {
      _logger.ErrorException(
        $"Failed to {(enable ? "enable" : "disable")} FTP export for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  public void ToggleIEC61850(int meterId, bool enable)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    try
    {
      meterClient.MeterGatewayService.ToggleIEC61850(enable);
    }
    catch (Exception e)
    {
      _logger.ErrorException(
        $"Failed to {(enable ? "enable" : "disable")} IEC 61850 for {meterClient.SerialNumber}", e);
      throw;
    }
  }

  /// <summary>
  /// Reads each setting in turn, updating settingName before each read so a failure names the step
  /// that broke. HMI state and the DNP3 serial values have their own inner catches; any other
  /// failure stops the reads, leaves later fields at their defaults, logs the step plus installed
  /// package versions and sets SupportSettings to false instead of throwing.
  /// </summary>
  public InstrumentSettings GetInstrumentSettings(int meterId)
  {
    var settings = new InstrumentSettings();
    settings.SupportSettings = true;
    string settingName = "Storer";

    try
    {
      var meterGateway = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService;
      settings.IsStorerEnabled = meterGateway.GetStorerState();
      settingName = "Modbus";
      settings.IsModbusEnabled = meterGateway.GetModBusState();
      settingName = "DNP3";
      settings.IsDNP3Enabled = meterGateway.GetDnp3State();
      settingName = "DNP3Mode";
      settings.DNP3Mode = meterGateway.GetDnp3Mode();
      try
      {
        // The value is turned into text before bool.Parse, which accepts true or false in any
        // letter case; anything else is logged at debug level and IsHMIEnabled keeps its default.
        settings.IsHMIEnabled =
          bool.Parse(meterGateway.GetEnvironmentVariable("Meter.MongooseHMIEnabled", "false")
            .ToString());
      }
      catch (Exception ex)
      {
        _logger.DebugException("Error getting HMI state", ex);
      }

      try
      {
        settingName = "DNP3SerialBaud";
        settings.DNP3SerialBaud =
          int.Parse(
            meterGateway.GetEnvironmentVariable("Meter.DNP3SerialBaud", "115200")
              .ToString());
        settingName = "DNP3SerialBits";
        settings.DNP3SerialBits =
          int.Parse(
            meterGateway.GetEnvironmentVariable("Meter.DNP3SerialBits", "8").ToString());
        settingName = "DNP3SerialParity";
        settings.DNP3SerialParity =
          meterGateway.GetEnvironmentVariable("Meter.DNP3SerialParity", "None")
            .ToString();
        settingName = "DNP3SerialStopBits";
        // The stop-bit name is parsed into StopBits and stored as its number, so the default One
        // becomes 1, which SetInstrumentSettings casts back.
        settings.DNP3SerialStopBits =
          (int)Enum.Parse(typeof (StopBits),
            meterGateway.GetEnvironmentVariable("Meter.DNP3SerialStopBits", "One")
              .ToString());
      }
      catch (Exception ex)
      {
        // A failure in any of the four serial reads resets all four to 115200, 8, None and 1, even
        // values already read, so stored and default values are never mixed.
        _logger.DebugException("Error getting DNP3 baud rate", ex);
        settings.DNP3SerialBaud = 115200;
        settings.DNP3SerialBits = 8;
        settings.DNP3SerialParity = "None";
        settings.DNP3SerialStopBits = 1;
      }

      settingName = "FTP";
      settings.IsFTPExportEnabled = meterGateway.GetFtpExportState();
      settingName = "IEC 61850";
      settings.IsIEC61850Enabled = meterGateway.GetIEC61850State();
    }
    catch (Exception e)
    {
      var logBuilder = new StringBuilder();
      logBuilder.AppendLine(
        $"Retrieving {settingName} settings for '{Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).DBSerialNumber}' failed.");
      // Package versions only enrich the log entry; an error while reading them is ignored so the
      // original failure is still logged.
      try
      {
        var packages = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).MeterGatewayService
          .GetOpkgPackageVersions();
        foreach (
          var pack in packages) //Log which packages are currently installed for debug purposes.
        {
          if (!string.IsNullOrWhiteSpace(pack))
          {
            // Only two-part lines whose name matches a case below are logged, so storer - 2.1 adds
            // a line while the existing comment's example falls to the default case.
            var parts = pack.Split(new[] { " - " },
              StringSplitOptions.RemoveEmptyEntries); //Eg: network-drivers - 1.40
            if (parts.Length == 2)
            {
              switch (parts[0].ToLower())
              {
                case "jaltenia-product-info":
                case "diagnosticgateway":
                case "iec61850":
                case "metergateway":
                case "meterconfig":
                case "ppctl":
                case "storer":
                case "storer-databases":
                  logBuilder.AppendLine(
                    $"  Installed package found: {parts[0]} - {parts[1]}");
                  break;

                default:
                  // continue applies to the enclosing foreach, moving straight to the next package
                  // line.
                  continue;
              }
            }
          }
        }
      }
      catch
      {
      }

      _logger.ErrorException(logBuilder.ToString(), e);
      settings.SupportSettings = false;
    }

    return settings;
  }

  /// <summary>
  /// Applies only settings whose changed flag is set, in a fixed order, one gateway call each.
  /// There is no rollback: if a call throws, earlier changes stay applied and later ones are not
  /// attempted. Parity is parsed from its name, so None becomes Parity.None, and the stop-bit
  /// number is cast to StopBits, so 1 becomes StopBits.One.
  /// </summary>
  public void SetInstrumentSettings(int meterId, InstrumentSettings settings)
  {
    var meterGateway = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService;
    if (settings.HasStorerChanged)
    {
      meterGateway.ToggleStorer(settings.IsStorerEnabled);
    }

    if (settings.HasModbusChanged)
    {
      meterGateway.ToggleModBus(settings.IsModbusEnabled);
    }

    if (settings.HasDNP3Changed)
    {
      meterGateway.ToggleDnp3(settings.IsDNP3Enabled);
    }

    if (settings.HasDNP3ModeChanged)
    {
      meterGateway.SetDnp3Mode(settings.DNP3Mode);
    }

    if (settings.HasDNP3SerialSettingsChanged)
    {
      meterGateway.SetDnp3Serial(settings.DNP3SerialBaud, settings.DNP3SerialBits,
        (Parity)Enum.Parse(typeof (Parity), settings.DNP3SerialParity),
        (StopBits)settings.DNP3SerialStopBits);
    }

    if (settings.HasFTPExportChanged)
    {
      meterGateway.ToggleFtpExport(settings.IsFTPExportEnabled);
    }

    if (settings.HasIEC61850Changed)
    {
      meterGateway.ToggleIEC61850(settings.IsIEC61850Enabled);
    }

    if (settings.IsHMIEnabledChanged)
    {
      meterGateway.SetHMIEnabled(settings.IsHMIEnabled);
    }
  }

  /// <summary>
  /// Queues a firmware operation as a gateway task and returns once it is queued. The task sets the
  /// package source and password on the secure gateway, starts the update with this host's name, or
  /// localhost if the name cannot be read, then polls status about every 15 seconds until it reads
  /// null or the task is cancelled. Only failures before queuing reach the outer catch; errors
  /// inside the task propagate out of the task delegate.
  /// </summary>
  public void PerformOpkgCommand(string serviceClientId, int meterId, string updateFile,
    string command, string arguments, string packagePassword)
  {
    OspreyMeterClient? meterClient;

    try
    {
      meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
      _logger.Warn(
        $"Performing firmware upgrade from path {updateFile} for {meterClient.SerialNumber}");
      Gateway.ScheduleThreadPoolTask(
        $"Firmware update for {meterClient.SerialNumber} ({Guid.NewGuid()})",
        serviceClientId,
        (cancelationToken, progressUpdate) =>
        {
          meterClient.SecureGatewayService.SetOpkgSource(updateFile, packagePassword);
          var deviceName = "localhost";
          try
          {
            deviceName = Dns.GetHostName();
          }
          catch
          {
          }

          meterClient.MeterGatewayService.PerformOpkgUpdate(deviceName, command,
            arguments);
          try
          {
            var opkgUpgradeStatus = $@"Upgrade initialized to source: {updateFile}";
            progressUpdate.Update(opkgUpgradeStatus);
            // A null status ends polling; otherwise the 15 one-second sleeps each check
            // cancellation, so a cancel is noticed within about a second, and each new status goes
            // to the progress indicator.
            while (opkgUpgradeStatus is not null && !cancelationToken.IsCancellationRequested)
            {
              for (var i = 0;
                   i < 15 && !cancelationToken.IsCancellationRequested;
                   i++)
              {
                Thread.Sleep(1000);
              }

              if (!cancelationToken.IsCancellationRequested)
              {
                // A missing gateway service after the wait counts as a disconnect and ends the
                // task with an exception.
                if (meterClient.MeterGatewayService is null)
                {
                  throw new Exception("Meter disconnected");
                }

                opkgUpgradeStatus = meterClient.MeterGatewayService.GetOpkgUpdateStatus();
                progressUpdate.Update(opkgUpgradeStatus);
              }
            }
          }
          finally
          {
            // Runs after success, cancellation or failure, so a still-reachable instrument is
            // always told to stop the update.
            if (meterClient.MeterGatewayService is not null)
            {
              meterClient.MeterGatewayService.StopOpkgUpdate();
            }
          }
        },
        meterClient.DBSerialNumber, TaskType.FirmwareUpdate,null);
    }
    catch (Exception e)
    {
      _logger.ErrorException($"Failed to restart meter gateway for Meter Id {meterId}", e);
      throw;
    }
  }

  /// <summary>
  /// Gets the required upgrade packages for the given firmware file path.
  /// </summary>
  /// <returns>A list of entries holding the package name and version</returns>
  public List<OpkgPackageVersionInfo> GetFirmwareFilePackages(string firmwareFilePath, string packagePassword)
  {
    // The archive is opened as a password-protected zip; only the first entry whose file name is
    // upgrade.upd, in any folder, is read, and the method returns from inside the loop. An archive
    // with no such entry falls through to the Illegal file format exception.
    using (var fileStream = new FileStream(firmwareFilePath, FileMode.Open))
    using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(fileStream))
    {
      zip.Password = packagePassword;
      foreach (ZipEntry entry in zip)
      {
        if (Path.GetFileName(entry.Name) == "upgrade.upd")
        {
          var stream = zip.GetInputStream(entry);
          var buffer = new byte[4096];
          var ms = new MemoryStream();
          StreamUtils.Copy(stream, ms, buffer);
          // The index is decoded as ASCII XML and rejected as corrupt unless the root is
          // OpkgPackages, every descendant is an OpkgPackage, OpkgArguments or CustomCommand
          // element, there is at most one OpkgArguments, and every OpkgPackage has Name and
          // Version attributes.
          var xml = Encoding.ASCII.GetString(ms.ToArray());
          var doc = XDocument.Parse(xml);
          if (doc.Root.Name != "OpkgPackages")
          {
            throw new Exception("Index file corrupt");
          }
          if (!doc.Root.Descendants().All(d =>
                d.Name == "OpkgPackage" || d.Name == "OpkgArguments" ||
                d.Name == "CustomCommand"))
          {
            throw new Exception("Index file corrupt");
          }

          if (doc.Root.Descendants().Count(d => d.Name == "OpkgArguments") > 1)
          {
            throw new Exception("Index file corrupt");
          }

          if (!doc.Root.Descendants("OpkgPackage").All(d => d.Attribute("Name") != null))
          {
            throw new Exception("Index file corrupt");
          }

          if (!doc.Root.Descendants("OpkgPackage")
                .All(d => d.Attribute("Version") != null))
          {
            throw new Exception("Index file corrupt");
          }

          string arguments = null;
          var args = doc.Root.Descendants("OpkgArguments").FirstOrDefault();
          if (args is not null)
          {
            arguments = args.Value;
          }

          // One entry per OpkgPackage, each carrying the shared argument text and the first
          // CustomCommand value, or null when absent; a root holding just two OpkgPackage elements
          // yields two entries with null arguments and null command.
          return doc.Descendants("OpkgPackage")
            .Select(p => new OpkgPackageVersionInfo
              {
                Name = p.Attribute("Name").Value, Version = p.Attribute("Version").Value,OpkgArguments = arguments,
                CustomCommand = (doc.Descendants("CustomCommand"))
                  .FirstOrDefault()?.Value
              })
            .ToList();
        }
      }
    }

    throw new Exception("Illegal file format");
  }

  /// <summary>
  /// Gets the version information of installed opkg packages
  /// </summary>
  /// <returns>A list of Name/Version entries</returns>
  public List<OpkgPackageVersionInfo> GetOpkgPackageVersions(int meterId)
  {
    // Parses the instrument's name - version lines; blank lines and lines that do not split into
    // exactly two parts are dropped, so storer - 2.3 gives Name storer and Version 2.3, while a -
    // b - c splits into three parts and is skipped.
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    var result = meterClient.MeterGatewayService.GetOpkgPackageVersions();
    var list = new List<OpkgPackageVersionInfo>(result.Length);
    foreach (var entry in result)
    {
      if (!string.IsNullOrWhiteSpace(entry))
      {
        var parts = entry.Split(new[] { " - " },
          StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 2)
        {
          list.Add(new OpkgPackageVersionInfo { Name = parts[0], Version = parts[1] });
        }
      }
    }

    return list;
  }

  public void DeleteOpkgPackageCache(int meterId)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);

    meterClient.MeterGatewayService.DeleteOpkgPackageCache();
  }

  public NetworkInfo GetNetworkInfo(int meterId)
  {
    return Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetNetworkInfo();
  }

  public void SetNetworkInfo(int meterId, NetworkInfo networkInfo)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.SetNetworkInfo(networkInfo);
  }

  /// <summary>
  /// Combines the locally stored space reclaimer settings with values read from the instrument,
  /// looking the client up again for each read. Only the log level read is optional: if it throws,
  /// LogLevel keeps its default and the rest is still returned.
  /// </summary>
  public MiscellaneousSettings GetMiscellaneousSettings(int meterId)
  {
    MiscellaneousSettings miscSettings = new MiscellaneousSettings();
    miscSettings.SpaceReclaimerSettings = GetSpaceReclaimerSettings(meterId);
    miscSettings.TimeSource = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetTimeSource();
    miscSettings.NetworkTimeCustomServer = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetCustomNtpServerSettings();
    miscSettings.ModbusPassword = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetModbusPassword();
    try
    {
      miscSettings.LogLevel = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetMinDbLogLevel();
    }
    catch { }
    return miscSettings;
  }

  /// <summary>
  /// Writes only groups whose changed flag is set, in a fixed order with a fresh client lookup each
  /// time; a failing write stops the remaining ones and leaves earlier writes in place. Space
  /// reclaimer values go to the instrument here, not through MeteringConfigService.
  /// </summary>
  public void SetMiscellaneousSettings(int meterId, MiscellaneousSettings miscSettings)
  {
    if (miscSettings.HasSpaceReclaimerSettingsChanged)
    {
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService.SetSpaceReclaimerSettings(
          miscSettings.SpaceReclaimerSettings.MaxUsagePercentage,
          miscSettings.SpaceReclaimerSettings.MinFreeMegaBytes,
          miscSettings.SpaceReclaimerSettings.CheckPeriodSeconds,
          miscSettings.SpaceReclaimerSettings.DeleteCurrentMeterpointsOnly);
    }

    if (miscSettings.HasTimeSourceChanged)
    {
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService.SetTimeSource(miscSettings.TimeSource);
    }

    if (miscSettings.HasNetworkTimeCustomServerChanged)
    {
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService.SetCustomNtpServerSettings(miscSettings.NetworkTimeCustomServer);
    }

    if (miscSettings.HasModbusPasswordChanged)
    {
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService.SetModbusPassword(miscSettings.ModbusPassword);
    }

    if (miscSettings.LogLevelChanged)
    {
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
        .MeterGatewayService.SetMinDbLogLevel(miscSettings.LogLevel);
    }
  }

  /// <summary>
  /// Registration, status, network and environment calls go straight to the instrument gateway
  /// service with no logging, so exceptions reach the caller as thrown.
  /// </summary>
  public RegistrationStatus GetRegistrationStatus(int meterId)
  {
    return Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetRegistrationStatus();
  }

  public void SetRegistrationSettings(int meterId, RegistrationSettings registrationSettings)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.SetRegistrationSettings(registrationSettings);
  }

  public InstrumentStatusInfo GetInstrumentStatus(int meterId)
  {
    return Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true)
      .MeterGatewayService.GetInstrumentStatus();
  }

  /// <summary>
  /// Tolerates absence: the client is fetched with false, a missing client or gateway service
  /// returns null, and any error from the call also returns null. GetInstrumentAbilities follows
  /// the same pattern.
  /// </summary>
  public FrontendParameters GetFrontendParameters(int meterId)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        false);
    if (meterClient?.MeterGatewayService is null)
    {
      return null;
    }

    try
    {
      return meterClient.MeterGatewayService.GetFrontendParameters();
    }
    catch
    {
    }

    return null;
  }

  public InstrumentAbilities GetInstrumentAbilities(int meterId)
  {
    var meterClient =
      Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        false);
    if (meterClient?.MeterGatewayService is null)
    {
      return null;
    }

    try
    {
      return meterClient.MeterGatewayService.GetInstrumentAbilities();
    }
    catch
    {
    }

    return null;
  }

  /// <summary>
  /// Passes null as the default and converts the returned object to text, so an absent value comes
  /// back as null.
  /// </summary>
  public string GetInstrumentEnvironmentVariable(int meterId, string name)
  {
    var value = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true)
      .MeterGatewayService.GetEnvironmentVariable(name, null);
    return value?.ToString();
  }

  public void SetInstrumentEnvironmentVariable(int meterId, string name,
    string value)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true)
      .MeterGatewayService.SetEnvironmentVariable(name, value);
  }

  /// <summary>
  /// Applies the same user to each meter in turn; a failure on one meter is logged and the loop
  /// moves on, so the caller is not told which meters failed. Only the password's strength class is
  /// logged, as a warning, never the password itself.
  /// </summary>
  public void SetUserAuthentication(int[] meterIds, string username,
    string password, AuthorisationLevels authorisationLevel)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.SetUserAuthentication(username, password,
          authorisationLevel);
        //Password logging
        var result = SecurityHelper.GetPasswordStrength(password);
        if (result != SecurityHelper.PasswordStrength.Strong)
        {
          _logger.Warn("Created or updated user '{0}' on {1} with password strength: {2}",
            username, meterClient.SerialNumber, result.ToString().ToLower());
        }
        else
        {
          _logger.Warn("Created or updated user '{0}' on {1} with strong password",
            username, meterClient.SerialNumber);
        }
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set User Authentication for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  /// <summary>
  /// The standalone password, SNMP, RADIUS, inactivity, authentication-model and user-deletion
  /// batch methods share this loop: each meter is tried separately and failures are logged, not
  /// thrown.
  /// </summary>
  public void SetStandalonePassword(int[] meterIds, string password)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.RegisterForStandalone(password);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set Standalone Password for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  public void SetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        // IPAddress.Parse runs inside the loop, so a malformed address fails and is logged once
        // per meter instead of ending the call.
        meterClient.MeterGatewayService.SetSNMPServer(IPAddress.Parse(ipAddress), port,
          enable);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set SNMP Server for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  public void SetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.SetRadiusServer(radiusServer, radiusPassword);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set Radius Server for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  public void SetInactivityPeriod(int[] meterIds, uint periodSeconds)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.SetInactivityPeriod(periodSeconds);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set Inactivity Period for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  public void SetInstrumentAuthenticationModel(int[] meterIds, bool enable)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.SetInstrumentAuthenticationModel(enable);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to set Instrument Authentication Model for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  /// <summary>
  /// Modem and Wi-Fi changes go to a single instrument; exceptions reach the caller unlogged.
  /// </summary>
  public void EnableModem(int meterId, string apn, string watchdogIp)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.EnableModem(apn,watchdogIp);
  }

  public void DisableModem(int meterId)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.DisableModem();
  }

  public void EnableWifiAccessPoint(int meterId, string ssid, string passphrase, bool? defaultRoute = null)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.EnableWifiAccessPoint(ssid,passphrase,defaultRoute);
  }

  public void EnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, bool? defaultRoute = null)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.EnableWifiInfrastructure(ssid,passphrase,watchdogAddress,defaultRoute);
  }

  public void DisableWifi(int meterId)
  {
    Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.DisableWifi();
  }

  /// <summary>
  /// Reads Meter.WifiEnabled with a default of false; bool.Parse accepts only true or false in any
  /// letter case and throws on other text.
  /// </summary>
  public bool IsWifiEnabled(int meterId)
  {
    var enabled = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
        true).MeterGatewayService.GetEnvironmentVariable("Meter.WifiEnabled", "false")
      .ToString();
    return bool.Parse(enabled);
  }

  public List<string> GetInstrumentUsers(int meterId)
  {
    return Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
      true).MeterGatewayService.GetInstrumentUsers();
  }

  public void DeleteInstrumentUsers(int[] meterIds, string[] usernames)
  {
    foreach (int meterId in meterIds)
    {
      try
      {
        var meterClient =
          Gateway.GetMeterDataClient<OspreyMeterClient>(meterId,
            true);
        meterClient.MeterGatewayService.DeleteInstrumentUsers(usernames);
      }
      catch (Exception e)
      {
        _logger.ErrorException(
          $"Failed to delete Instrument Users for instrument with serial {Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true).SerialNumber}",
          e);
      }
    }
  }

  /// <summary>
  /// Connects through the static OspreyServerGateway.Connect with the meter's stored address, the
  /// Modbus client type and true as the third argument; a meter with no stored address throws
  /// MeterAddressNotSet.
  /// </summary>
  public void ConnectWithDefaultFleetPassword(int meterId)
  {
    var meter = MetersDal.GetMeter(meterId);
    if (meter.TransportParameter is not null)
    {
      OspreyServerGateway.Connect(meter.TransportParameter, ServerGatewayTypes.ModbusClients, true);
    }
    else
    {
      throw OspreyExceptionManager.CreateException(ElveTecExceptions.MeterAddressNotSet,
        "Meter address not set for {0}",
        new object[1] { meter.SerialNumber });
    }
  }

  /// <summary>
  /// Converts a class-assignment CSV for the instrument. Only lines with exactly four non-empty
  /// comma-separated fields whose first, second and fourth are integers are used; the third field
  /// is ignored and other lines are skipped silently. Each class becomes one bit, so 30,1,x,2
  /// becomes 30,1,4. A class of 4 or more throws before anything is uploaded; with no usable line
  /// nothing is uploaded and that is logged.
  /// </summary>
  public void UploadNewDNPClassList(int meterId, string filename)
  {
    var meterClient = Gateway.GetMeterDataClient<OspreyMeterClient>(meterId, true);
    var lines = File.ReadAllLines(filename);
    var builder = new StringBuilder();
    foreach (var line in lines)
    {
      var validParams = line.Split(new[] { ',' },
        StringSplitOptions.RemoveEmptyEntries);
      if ((validParams.Length == 4) && int.TryParse(validParams[0], out var objectId) &&
          int.TryParse(validParams[1], out var variation) &&
          int.TryParse(validParams[3], out var classId))
      {
        if (classId < 4)
        {
          builder.AppendFormat("{0},{1},{2}\n", objectId, variation, 1 << classId);
        }
        else
        {
          throw new Exception($"Illegal values in line: {line}");
        }
      }
    }

    var classList = builder.ToString();
    if (builder.Length > 0)
    {
      meterClient.MeterGatewayService.UploadNewDnp3ClassAssignment(classList);
      _logger.Info("Uploaded new DNP3 class assignment to {0}",
        meterClient.SerialNumber);
    }
    else
    {
      _logger.Info("New DNP3 class assignments not uploaded to {0}",
        meterClient.SerialNumber);
    }
  }

  /// <summary>
  /// Queues the deletion unless an active DeletingOspreyData task for the same serial already
  /// exists, in which case only a warning is logged. The task has no service client id and hands
  /// its cancellation and progress to MetersDal.DeleteMeter.
  /// </summary>
  public void DeleteMeter(int meterId)
  {
    var meter = MetersDal.GetMeter(meterId);
    var task =
      Gateway.ActiveTaskQueue.Where(t =>
        t.TaskType == TaskType.DeletingOspreyData && t.MeterSerialNumber == meter.SerialNumber).SingleOrDefault();
    if (task is null)
    {
      Gateway.ScheduleThreadPoolTask(
        $"Delete Meter {meter.SerialNumber} ({Guid.NewGuid()})",
        null, (cancelToken, progress) => { MetersDal.DeleteMeter(meterId, cancelToken, progress); },
        meter.SerialNumber, TaskType.DeletingOspreyData, null);
    }
    else
    {
      _logger.Warn(
        "Did not schedule task to delete {0} since a task to perform this action is already scheduled",
        meter.SerialNumber);
    }
  }

  /// <summary>
  /// Only the Log and Telemetry values are handled; any other value skips the switch and only
  /// writes the closing log line. The generic client lookup is cast to OspreyMeterClient, so any
  /// other client type throws InvalidCastException.
  /// </summary>
  public void DeleteMeterDb(int meterId, MeterDatabases db)
  {
    var meterClient =
      (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
    switch (db)
    {
      case MeterDatabases.Log:
        _logger.Info("Deleting all logs on {0}", meterClient.SerialNumber);
        meterClient.MeterGatewayService.DeleteAllLogs();
        break;

      case MeterDatabases.Telemetry:
        _logger.Info("Deleting all telemetry on {0}", meterClient.SerialNumber);
        meterClient.MeterGatewayService.DeleteAllTelemetry();
        break;
    }

    _logger.Info("Deleting data scheduled on {0}", meterClient.SerialNumber);
  }

  /// <summary>
  /// The same four-type check gates billing calibration, decoder reload and transducer merging: the
  /// four MeterTypeEnum values listed are accepted and every other type throws before the
  /// instrument is contacted.
  /// </summary>
  public void SetBillingCalibrationMode(int meterId)
  {
    var meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
    if ((meterClient.Type != MeterTypeEnum.Nansen) &&
        (meterClient.Type != MeterTypeEnum.Access9460) &&
        (meterClient.Type != MeterTypeEnum.PowerQ134) &&
        (meterClient.Type != MeterTypeEnum.VectoMeter))
    {
      throw new Exception("Not supported on this meter type!");
    }
    else
    {
      meterClient.MeterGatewayService.SetBillingCalibrationMode();
    }
  }

  public void ReloadBlobDecoders(int meterId)
  {
    var meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
    if ((meterClient.Type != MeterTypeEnum.Nansen) &&
        (meterClient.Type != MeterTypeEnum.Access9460) &&
        (meterClient.Type != MeterTypeEnum.PowerQ134) &&
        (meterClient.Type != MeterTypeEnum.VectoMeter))
    {
      throw new Exception("Not supported on this meter type!");
    }
    else
    {
      Guid current = meterClient.MeterGatewayService.GetCurrentDecoderSetKey();
      // The D format inside the doubled braces yields the hyphenated GUID wrapped in literal
      // braces, the only key handed to CheckDecoderSets.
      meterClient.CheckDecoderSets(BlobDecoderDal, [$"{{{current:D}}}"], true);
    }
  }

  public void MergeTransducers(int meterId)
  {
    // Local transducer types are read before the type check, then merged as a whole list on the
    // instrument.
    var transducerTypes = MeterPointsDal.GetTransducerTypes();
    var meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
    if ((meterClient.Type != MeterTypeEnum.Nansen) &&
        (meterClient.Type != MeterTypeEnum.Access9460) &&
        (meterClient.Type != MeterTypeEnum.PowerQ134) &&
        (meterClient.Type != MeterTypeEnum.VectoMeter))
    {
      throw new Exception("Not supported on this meter type!");
    }
    else
    {
      meterClient.MeterGatewayService.MergeTransducerTypes(transducerTypes);
    }
  }

  /// <summary>
  /// Stores the transducer in the local database first, so it is kept even if the optional
  /// instrument push then fails the type check. With a meter id, the full local list, now including
  /// this transducer, is merged on that instrument.
  /// </summary>
  public void AddOrUpdateTransducer(string singleTransducerJson, int? meterId)
  {
    HarmonicLinearization transducer =
      JsonConvert.DeserializeObject<HarmonicLinearization>(singleTransducerJson);
    MeterPointsDal.AddOrUpdateTransducerType(transducer);
    if (meterId is not null)
    {
      var meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId.Value);
      if ((meterClient.Type != MeterTypeEnum.Nansen) &&
          (meterClient.Type != MeterTypeEnum.Access9460) &&
          (meterClient.Type != MeterTypeEnum.PowerQ134) &&
          (meterClient.Type != MeterTypeEnum.VectoMeter))
      {
        throw new Exception("Not supported on this meter type!");
      }

      var transducerTypes = MeterPointsDal.GetTransducerTypes();
      meterClient.MeterGatewayService.MergeTransducerTypes(transducerTypes);
    }
  }

  /// <summary>
  /// Merges a JSON list of transducers into the local database only; no instrument is contacted.
  /// </summary>
  public void LoadTransducers(string transducersJson)
  {
    List<HarmonicLinearization> transducers =
      JsonConvert.DeserializeObject<List<HarmonicLinearization>>(transducersJson);
    MeterPointsDal.MergeTransducerTypes(transducers);
  }

  /// <summary>
  /// Queues a sweep unless an active DeletingOspreyData task tagged DeleteUnusedMeters exists. The
  /// task skips any id that is currently an online Modbus client, deletes the rest one at a time
  /// with per-meter errors logged, and checks cancellation after each meter. The normal end and a
  /// cancellation both send ConnectedMetersChanged and MetersChanged; a null id list returns early
  /// without them.
  /// </summary>
  public void DeleteUnusedMeters()
  {
    var task = Gateway.ActiveTaskQueue
      .Where(t => t.TaskType == TaskType.DeletingOspreyData && t.TaskTag == "DeleteUnusedMeters")
      .SingleOrDefault();
    if (task is null)
    {
      Gateway.ScheduleThreadPoolTask(
        $"Delete Unused Meters ({Guid.NewGuid()})",
        null, (cancelToken, progress) =>
        {
          var ids = MetersDal.FindUnusedMeterIds(cancelToken, progress);
          if (ids is null)
          {
            return;
          }

          foreach (var meterId in ids)
          {
            try
            {
              // The online check is repeated for every meter, so a meter that connects while the
              // sweep runs is left in place.
              if (Gateway.GetOnlineMeterClients(MeterClientTypesEnum.ModbusClients)
                    .SingleOrDefault(x => x.Id == meterId) is null)
              {
                var meter = MetersDal.GetMeter(meterId);
                progress.Update($"Deleting {meter.SerialNumber}");
                MetersDal.DeleteMeter(meterId, cancelToken, progress);
                _logger.Info(
                  "Deleted all configuration and related meter points for {0}",
                  meter.SerialNumber);
              }
            }
            catch (Exception e)
            {
              _logger.ErrorException($"An error occurred while deleting meter ID {meterId}", e);
            }

            if (cancelToken.IsCancellationRequested)
            {
              Gateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged,
                null);
              Gateway.NotifyServiceClientStatusChanged(
                ServerGatewayEvent.MetersChanged, null);
              return;
            }
          }

          Gateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged,
            null);
          Gateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MetersChanged,
            null);
        },
        null, TaskType.DeletingOspreyData, "DeleteUnusedMeters");
    }
    else
    {
      _logger.Warn("Did not schedule task since a task to perform this action is already scheduled");
    }
  }

  #endregion

  #region MonitorDefinition

  [Import(typeof (MonitorsService))]
  public MonitorsService MonitorsService { get; set; }

  public List<MonitorDefinition> ListMonitors()
  {
    return MonitorsService.ListMonitors();
  }

  public List<MonitorParameterType> ListMonitorParameterTypes()
  {
    return MonitorsService.ListMonitorParameterTypes();
  }

  public List<MonitorDefinition> GetMonitors(int meteringConfigId)
  {
    return MonitorsService.GetMonitors(meteringConfigId);
  }

  public List<MonitorGroup> GetMonitorGroups()
  {
    return MonitorsService.GetMonitorGroups();
  }

  public List<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId)
  {
    return MonitorsService.GetMeterMonitorGroups(meteringConfigId);
  }

  public List<MonitorDefinition> GetMonitorsByGroup(int groupId)
  {
    return MonitorsService.GetMonitorsByGroup(groupId);
  }

  #endregion

  #region Database

  [Import(typeof (IOspreyConfigDal))]
  public IOspreyConfigDal ConfigDal { get; set; }

  /// <summary>
  /// DB-link imports run through Gateway with the same format defaults as the DbTransfer methods.
  /// </summary>
  public void ImportFromDBLink(string hostAddress, bool useNrbf = true, bool useJalteNiaFormat = false)
  {
    Gateway.ImportFromDBLink(hostAddress, useNrbf, useJalteNiaFormat);
  }

  #endregion

  #region Report

  [Import(typeof (ReportService))]
  public ReportService ReportService { get; set; }

  public ReportResult RunReport(ReportCriteria reportCriteria)
  {
    return ReportService.RunReport(reportCriteria);
  }

  public List<ReportType> GetReportTypes()
  {
    return ReportService.GetReportTypes();
  }

  public List<TaskInfo> ListTasks()
  {
    return Gateway.ListTasks();
  }

  /// <summary>
  /// Returns whether a task with the id was found; true means cancellation was requested, not that
  /// the task has stopped.
  /// </summary>
  public bool CancelTask(string id)
  {
    var task = Gateway.FindTask(id);
    task?.Cancel();
    return task != null;
  }

  /// <summary>
  /// Set from within the assembly rather than by MEF; AddServiceClient subscribes to RemoteSession,
  /// and Subscribe and Unsubscribe pass ClientService to the gateway, so both must be set before
  /// those calls.
  /// </summary>
  public OspreyRemoteSession RemoteSession { get; internal set; }
  public IOspreyClientCallback ClientService { get; internal set; }

  #endregion

  /// <summary>
  /// Graph data comes from MeterPointTrendsService; GetGraphDataBytes takes the same arguments and
  /// returns bytes instead.
  /// </summary>
  public GraphData GetGraphData(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber)
  {
    return MeterPointTrendsService.GetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber);
  }

  public byte[] GetGraphDataBytes(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber)
  {
    return MeterPointTrendsService.GetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber);
  }

  /// <summary>
  /// Range descriptions and the latest available graph date are forwarded to the same trends
  /// service.
  /// </summary>
  public List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime, DateTime endTime, string tableName, int period)
  {
    return MeterPointTrendsService.GetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period);
  }

  public DateTime? GetMaxAvailableGraphDate(string[] tables, int id)
  {
    return MeterPointTrendsService.GetMaxAvailableGraphDate(tables, id);
  }
}
