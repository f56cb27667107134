namespace Osprey.Light.Client.Assets.Resources {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The "fr" strings read the application's string resources in the "fr" culture.
    /// </summary>
    public partial class ApplicationStrings_fr {

        private static readonly CultureInfo resourceCulture = new CultureInfo("fr");

        internal ApplicationStrings_fr() {
        }

        public static ResourceManager ResourceManager {
            get {
                return ApplicationStrings.ResourceManager;
            }
        }
    }
}
