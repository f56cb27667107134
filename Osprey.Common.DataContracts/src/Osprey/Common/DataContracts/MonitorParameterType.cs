using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Datacontract to update list of types of monitors possible to select by the event monitors in combobox
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorParameterType
	{
		/// <summary>
		/// One selectable parameter type for the event monitor combobox.
		/// </summary>
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Unit { get; set; }
		[DataMember]
		public string SI { get; set; }
		[DataMember]
		public string Symbol { get; set; }		
	}
}
