/*
 * Describes one log record for data contract serialization. Two read-only helpers, which are not
 * data members, are computed from the stored fields on each read.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Markup;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class LogEntry
	{
		[DataMember]
		public DateTime DateLoggedUtc { get; set; }

        /// <summary>
        /// Recomputed on every read by converting DateLoggedUtc to the running machine's local time
        /// zone and formatting it year-month-day with millisecond precision. It is not serialized,
        /// so each side computes it for its own zone.
        /// </summary>
        public string DateLoggedLocal
        {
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
        /// Null when LogCode is missing or negative. Otherwise it joins namespace and code with a
        /// colon: LogNamespace 3 and LogCode 17 give "3:17", and a null LogNamespace gives ":17"
        /// because String.Format renders null as empty.
        /// </summary>
        public string LogEventID
        {
            get
            {
                if (!LogCode.HasValue || LogCode.Value < 0)
                    return (null);

                return String.Format("{0}:{1}", LogNamespace, LogCode);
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
