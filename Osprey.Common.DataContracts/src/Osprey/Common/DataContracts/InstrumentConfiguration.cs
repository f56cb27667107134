/*
 * Serializable data contract pairing a meter id, a meter point id and an insert time with a
 * configuration string and its key. Each value sits in a private backing field behind a plain
 * get/set property.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{

	[Serializable]
	[DataContract]
	public class InstrumentConfiguration : DataContractBase
	{
		private int meterId;
		private string _instrumentConfigKey;
		private int _meterPointId;
		private DateTime _insertTime;
		/// <summary>
		/// The configuration is kept as an opaque string; nothing here parses or validates it.
		/// </summary>
		private string _configuration;

		[DataMember]
		public int MeterId
		{
			get
			{
				return this.meterId;
			}
			set
			{
				this.meterId = value;
			}
		}

		[DataMember]
		public string InstrumentConfigKey
		{
			get { return _instrumentConfigKey; }
			set { _instrumentConfigKey = value; }
		}

		[DataMember]
		public int MeterPointID
		{
			get { return _meterPointId; }
			set { _meterPointId = value; }
		}

		[DataMember]
		public DateTime InsertTime
		{
			get { return _insertTime; }
			set { _insertTime = value; }
		}

		[DataMember]
		public string Configuration
		{
			get { return _configuration; }
			set { _configuration = value; }
		}

	}
}
