namespace Osprey.Light.Client.Assets.Resources {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The "nl" strings read the application's string resources in the "nl" culture.
    /// </summary>
    public partial class ApplicationStrings_nl {

        private static readonly CultureInfo resourceCulture = new CultureInfo("nl");

        internal ApplicationStrings_nl() {
        }

        public static ResourceManager ResourceManager {
            get {
                return ApplicationStrings.ResourceManager;
            }
        }
    }
}
