/*
 * Log record exchanged as a data contract. LogEventID and DateLoggedLocal are computed from other
 * members and carry no DataMember, so they are rebuilt on each read rather than serialized.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]  
    public class LogEntry
    {
        [DataMember]
        public DateTime DateLoggedUtc
        {
            get; set;
        }

        /// <summary>
        /// Converted using the reading machine's time zone; a value whose Kind is Unspecified is
        /// treated as UTC by ToLocalTime.
        /// </summary>
        public string DateLoggedLocal => this.DateLoggedUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff");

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

        public string LogEventID
        {
            get
            {
                // A null or negative code yields no ID; otherwise namespace 3 and code 12 give
                // "3:12", and a null namespace with code 5 gives ":5".
                if (this.LogCode == null || this.LogCode < 0)
                {
                    return null;
                }

                return $"{this.LogNamespace}:{this.LogCode}";
            }
        }

        [DataMember]
        public int? LogNamespace { get; set; }

        [DataMember]
        public int? LogCode { get; set; }

        [DataMember]
        public string LogTypeName { get; set; }
    }
}
