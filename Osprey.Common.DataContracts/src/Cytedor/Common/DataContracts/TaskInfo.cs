/*
 * Carries a task's id, description, status, progress text, meter serial number, tag and type as
 * data members; all are set in one constructor and stay writable afterwards.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class TaskInfo
	{
		/// <summary>
		/// The serialnumber argument fills MeterSerialNumber.
		/// </summary>
		public TaskInfo(string id, string description, TaskStatus status, string progress,string serialnumber, string tasktag, TaskType taskType)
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
