namespace Osprey.Light.Client.Assets
{
    using System.ComponentModel;
    using Assets.Resources;
    using Strings;

    /// <summary>
    /// Provides access to string resources. Add the following code to any page to
    /// use the resource in your XAML.
    ///    Text="{Binding [ApplicationStrings].AppTitle, Source={StaticResource LocalizedStrings}}"
    /// </summary>
    public sealed class LocalizedStrings : INotifyPropertyChanged
    {
        #region Nonpublic Members

        /// <summary>
        /// Static, so all instances share these fields; each new instance replaces
        /// applicationStrings through Initialize.
        /// </summary>
        private static ApplicationStrings applicationStrings;
        private static DataContractStrings dataContractStrings;
        private static ValidationStrings validationStrings;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedStrings"/> class.
        /// This provides a singleton-like instance that is accessible as a property on this class.
        /// </summary>
        public LocalizedStrings()
        {
            Initialize();
        }

        #endregion Nonpublic Members

        #region Public Members

        /// <summary>
        /// Gets the ApplicationStrings instances as set upon initialization.
        /// </summary>
        public ApplicationStrings ApplicationStrings
        {
            get
            {
                return applicationStrings;
            }

            set
            {
                // The field is static, so this changes what every instance returns, but only this
                // instance raises PropertyChanged.
                applicationStrings = value;
                NotifyPropertyChanged("ApplicationStrings");
            }
        }

        /// <summary>
        /// Initializes this class.
        /// </summary>
        public void Initialize()
        {
            // Assigns the field directly, so no change notification is raised.
            applicationStrings = new ApplicationStrings();
        }

        /// <summary>
        /// Notifies change in static data.
        /// Call this function if underlying string data is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies PropertyChanged, used when a <see cref="PropertyChangedEventHandler"/> is present.
        /// </summary>
        /// <param name="propertyName">Name of the property to notify.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Public Members
    }
}
