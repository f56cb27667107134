using System.ComponentModel;

namespace Osprey.Common.DataContracts.Interfaces {
	/// <summary>
	/// Describes an object which raises events on property changed and which also responds to requests to regenerate those events.
	/// </summary>
	public interface INotifyPropertyChangedEx : INotifyPropertyChanged {
		/// <summary>
		/// Gets or sets a value indicating whether property change notifications are enabled.
		/// </summary>
		bool IsNotifying { get; set; }

		/// <summary>
		/// Raises a PropertyChanged event (see INotifyPropertyChanged) for the property specified
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		void NotifyOfPropertyChange(string propertyName);

		/// <summary>
		/// 	Raises all property changed notifications that the object can support to force listeners to resync.
		/// </summary>
		void Refresh();
	}
}
