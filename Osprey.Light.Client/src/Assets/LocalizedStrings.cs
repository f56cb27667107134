using Osprey.Light.Client.Assets.Resources;
using System.ComponentModel;

namespace Osprey.Light.Client.Assets
{
  /// <summary>
  /// Makes the various file-based resources (xml-based) available in the app for binding
  /// </summary>
  public sealed class LocalizedStrings : INotifyPropertyChanged
  {
    /// <summary>
    /// Static: every instance shares one ApplicationStrings, so Initialize or the setter on any
    /// instance replaces it for all.
    /// </summary>
    private static ApplicationStrings applicationStrings;

    public ApplicationStrings ApplicationStrings
    {
      get { return applicationStrings; }
      set { applicationStrings = value; NotifyPropertyChanged("ApplicationStrings"); }
    }

    /// <summary>
    /// Property changed event handler
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    public LocalizedStrings()
    {
      Initialize();
    }

    public void Initialize()
    {
      // Replaces the shared object without raising PropertyChanged; only the setter tells bindings
      // to reread.
      applicationStrings = new ApplicationStrings();
    }

    /// <summary>
    /// Notify any subscribing objects when a property is changed
    /// </summary>
    private void NotifyPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
