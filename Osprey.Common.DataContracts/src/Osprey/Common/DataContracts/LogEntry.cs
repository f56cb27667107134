/*
 * Log record exchanged as a data contract. Its two computed strings are not data members, so they
 * are rebuilt from the stored fields on every read.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
  [Serializable]
  [DataContract]
  public class LogEntry
  {
    [DataMember]
    public DateTime DateLoggedUtc { get; set; }
    public string DateLoggedLocal
    {
      // Converts to the local time zone of the machine reading it. ToLocalTime treats a DateTime
      // of unspecified kind as UTC.
      get { return DateLoggedUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff"); }
    }
    [DataMember]
    public string LogLevel { get; set; }
    [DataMember]
    public string Logger { get; set; }
    [DataMember]
    public string LogMessage { get; set; }
    [DataMember]
    public string ExceptionMsg { get; set; }
    [DataMember]
    public string StackTrace { get; set; }
    [DataMember]
    public string ThreadName { get; set; }
    [DataMember]
    public string MachineName { get; set; }
    [DataMember]
    public string Username { get; set; }
    [DataMember]
    public string OspreyUser { get; set; }
    [DataMember]
    public int? LogLevelId { get; set; }
    [DataMember]
    public int? LogTypeId { get; set; }
    /// <summary>
    /// Null when the code is missing or negative. Otherwise it joins namespace and code with a
    /// colon: 3 and 17 give 3:17, and a null namespace gives :17.
    /// </summary>
    public string LogEventID => (LogCode == null || LogCode < 0) ? 
      null : $"{LogNamespace}:{LogCode}";
    
    #region  User Log properties
    [DataMember]
    public int? LogNamespace { get; set; }
    [DataMember]
    public int? LogCode { get; set; }
    [DataMember]
    public string LogTypeName { get; set; }
    #endregion

  }
}
