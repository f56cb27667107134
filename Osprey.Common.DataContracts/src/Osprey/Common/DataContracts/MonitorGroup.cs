using Osprey.Common.DataContracts.Framework;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Has no DataContract attribute, unlike the sibling contracts.
	/// </summary>
	public class MonitorGroup : DataContractBase
	{
		/// <summary>
		/// Database id.
		/// </summary>
		[DataMember]
		public int MonitorGroupId
		{
			get { return _monitorGroupId; }
			set
			{
				if (_monitorGroupId == value)
					return;
				_monitorGroupId = value;
				if (IsNotifying)
					NotifyOfPropertyChange(() => MonitorGroupId);
			}
		}
		private int _monitorGroupId;

		/// <summary>
		/// Descriptive name for the MonitorGroup.
		/// </summary>
		[DataMember]
		public string MonitorGroupName
		{
			get { return _monitorGroupName; }
			set
			{
				if (_monitorGroupName == value)
					return;
				_monitorGroupName = value;
				if (IsNotifying)
					NotifyOfPropertyChange(() => MonitorGroupName);
			}
		}
		private string _monitorGroupName;	

		/// <summary>
		/// This property returns the type of this MonitorGroup. This property uses the MonitorGroupId of this instance, 
		/// and if No MonitorGroup has been loaded, no MonitorGroup types will be returned.
		/// </summary>
		public MonitorGroupType Type
		{
			// The group id doubles as the group type, so id 3 maps to MonitorGroupType value 3.
			// Ids with no enum member come back as undeclared values.
			get { return (MonitorGroupType)_monitorGroupId; }
		}		
	}
}
