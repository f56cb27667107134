/*
 * Reports the state of one task: its id, description, status, progress text, meter serial number,
 * tag and task type, all set through one positional constructor.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public class TaskInfo
    {
        /// <summary>
        /// The serialnumber parameter fills MeterSerialNumber. DataContractSerializer does not run
        /// constructors when deserializing, so received instances get their values only from the
        /// data members.
        /// </summary>
        public TaskInfo(string id, string description, TaskStatus status, string progress, string serialnumber, string tasktag, TaskType taskType)
        {
            Id = id;
            Description = description;
            Status = status;
            Progress = progress;
            MeterSerialNumber = serialnumber;
            TaskTag = tasktag;
            TaskType = taskType;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TaskStatus Status { get; set; }

        [DataMember]
        public string Progress { get; set; }

        [DataMember]
        public string MeterSerialNumber { get; set; }

        [DataMember]
        public string TaskTag { get; set; }

        [DataMember]
        public TaskType TaskType { get; set; }
    }
}
