/*
 * Data contract for the culture id and password settings, built on DataContractBase. Each property
 * keeps a private backing field, and its setter returns early on an equal value; otherwise it
 * stores the value and calls NotifyOfPropertyChange with a lambda naming the property. Listeners
 * therefore hear only real changes.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class OspreyConfig : DataContractBase
	{
		[DataMember]
		public int CultureId
		{
			get { return _cultureId; }
			set
			{
				if (_cultureId == value)
					return;
				_cultureId = value;
				// Unlike the MonitorDefinition setters, which check IsNotifying first, these
				// setters notify on every change.
				NotifyOfPropertyChange(() => CultureId);
			}
		}
		private int _cultureId;

		[DataMember]
		public string FleetPassword
		{
			get { return _fleetPassword; }
			set
			{
				// For strings, == compares by value, so assigning an equal but distinct string
				// instance raises no notification.
				if (_fleetPassword == value)
					return;
				_fleetPassword = value;
				NotifyOfPropertyChange(() => FleetPassword);
			}
		}
		private string _fleetPassword;

		/// <summary>
		/// Encrypted fleet password
		/// </summary>
		[DataMember]
		public string EncryptedFleetPassword
		{
			get { return _encryptedFleetPassword; }
			set
			{
				if (_encryptedFleetPassword == value)
					return;
				_encryptedFleetPassword = value;
				NotifyOfPropertyChange(() => EncryptedFleetPassword);
			}
		}
		private string _encryptedFleetPassword;

		/// <summary>
		/// Encrypted write password
		/// </summary>
		[DataMember]
		public string EncryptedWritePassword
		{
			get { return _encryptedWritePassword; }
			set
			{
				if (_encryptedWritePassword == value)
					return;
				_encryptedWritePassword = value;
				NotifyOfPropertyChange(() => EncryptedWritePassword);
			}
		}
		private string _encryptedWritePassword;

		/// <summary>
		/// Gets or Sets a flag, that says if the user has read/write or read only security.
		/// </summary>
		[DataMember]
		public bool UseWritePassword
		{
			get { return _useWritePassword; }
			set
			{
				if (_useWritePassword == value)
					return;
				// Flipping this flag notifies listeners the same way as the password properties
				// do, so views bound to it refresh.
				_useWritePassword = value;
				NotifyOfPropertyChange(() => UseWritePassword);
			}
		}
		private bool _useWritePassword;
	}
}
