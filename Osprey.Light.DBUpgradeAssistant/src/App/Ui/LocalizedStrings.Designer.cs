namespace App.Ui {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceManager;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LocalizedStrings() {
        
        }

        public static global::System.Resources.ResourceManager GetResourceManager() {
            if (object.ReferenceEquals(resourceManager, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.Get(1533128441), typeof(LocalizedStrings).Assembly);
                resourceManager = temp;
            }
            return resourceManager;
        }

        public static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        public static void SetCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }

        public static string GetReadyText() {
            return GetResourceManager().GetString(StringTable.Get(1533128434), resourceCulture);
        }

        public static string GetCancelCaption() {
            return GetResourceManager().GetString(StringTable.Get(1533128331), resourceCulture);
        }

        public static string GetCancelMessage() {
            return GetResourceManager().GetString(StringTable.Get(1533128353), resourceCulture);
        }

        public static string GetIdleText() {
            return GetResourceManager().GetString(StringTable.Get(1533128002), resourceCulture);
        }

        public static string ReadyLabel {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533127967), resourceCulture);
            }
        }

        public static string ProgressText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533127995), resourceCulture);
            }
        }

        public static string PendingText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533128144), resourceCulture);
            }
        }
        
        public static string SkippedText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533128172), resourceCulture);
            }
        }
        
        public static string RetryText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533128069), resourceCulture);
            }
        }
        
        public static string CancelText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533128096), resourceCulture);
            }
        }

        public static string GetVerifiedText() {
            return GetResourceManager().GetString(StringTable.Get(1533127800), resourceCulture);
        }

        public static string GetFailureFormat() {
            return GetResourceManager().GetString(StringTable.Get(1533127702), resourceCulture);
        }

        public static string GetUnusedText() {
            return GetResourceManager().GetString(StringTable.Get(1533127731), resourceCulture);
        }
        
        public static string HeaderText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533127880), resourceCulture);
            }
        }
        
        public static string FooterText {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533127906), resourceCulture);
            }
        }

        public static string GetConsoleErrorFormat() {
            return GetResourceManager().GetString(StringTable.Get(1533127810), resourceCulture);
        }
        
        public static string GetFilterPattern() {
            return GetResourceManager().GetString(StringTable.Get(1533127840), resourceCulture);
        }
        
        public static string GetFilterName() {
            return GetResourceManager().GetString(StringTable.Get(1533127542), resourceCulture);
        }
        
        public static string GetAppTitle() {
            return GetResourceManager().GetString(StringTable.Get(1533127429), resourceCulture);
        }
        
        public static string GetErrorCaption() {
            return GetResourceManager().GetString(StringTable.Get(1533127640), resourceCulture);
        }
        
        public static string GetFailedCaption() {
            return GetResourceManager().GetString(StringTable.Get(1533127670), resourceCulture);
        }
        
        public static string GetFailedMessage() {
            return GetResourceManager().GetString(StringTable.Get(1533127555), resourceCulture);
        }

        public static string GetCompleteCaption() {
            return GetResourceManager().GetString(StringTable.Get(1533127247), resourceCulture);
        }

        public static string GetCompleteMessage() {
            return GetResourceManager().GetString(StringTable.Get(1533127199), resourceCulture);
        }
        
        public static string CompleteLabel {
            get {
                return GetResourceManager().GetString(StringTable.Get(1533127214), resourceCulture);
            }
        }

        public static string GetMailBodyFormat() {
            return GetResourceManager().GetString(StringTable.Get(1533127383), resourceCulture);
        }

        public static string GetMailSubjectFormat() {
            return GetResourceManager().GetString(StringTable.Get(1533127421), resourceCulture);
        }
    }
}
