/*
 * Holds the application's current culture and keeps the calling thread's culture, UI culture and
 * the XAML language in step with it. Bindings are told about each change through property-change
 * notifications. Setting Culture is the only way in: it sets both thread cultures, derives
 * Language from the culture name, and then notifies. The constructor seeds the value from the
 * current thread's culture.
 */
using System.Globalization;
using System.Windows.Markup;
using System.Threading;
using Caliburn.Micro;
using System.Linq.Expressions;

namespace Osprey.Light.Client.Framework
{
    /// <summary>
    /// Full Localization Manager. Provides a common frame for language and culture changes to the GUI.
    /// </summary>
    public sealed class Localizer : PropertyChangedBase
    {
        private XmlLanguage language;
        private CultureInfo culture;

        public XmlLanguage Language
        {
            get
            {
                return language;
            }
            // Private so that Language only changes as a consequence of setting Culture.
            private set
            {
                language = value;
                NotifyOfPropertyChange(() => Language);
            }
        }

        public CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set
            {
                // CultureInfo has no == overload, so this is a reference test; assigning the same
                // instance again does nothing.
                if (culture != value)
                {
                    culture = value;

                    // change the default specific Culture
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = value;
                    // The XAML language is built from the culture name, for example "de-DE" gives
                    // the XmlLanguage for "de-DE"; only the current thread's cultures were changed
                    // above.
                    Language = XmlLanguage.GetLanguage(value.Name);
                    NotifyOfPropertyChange(() => Culture);
                }
            }
        }

        /// <summary>
        /// Intialize <see cref="Localizer"/>.
        /// </summary>
        public Localizer()
        {
            // The field is still null here, so the setter always runs in full and fires both
            // notifications.
            Culture = Thread.CurrentThread.CurrentCulture;
        }
    }
}
