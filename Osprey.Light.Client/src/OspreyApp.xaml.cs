/*
 * Starts the WPF client: the Application subclass loads its XAML, and the bootstrapper wires
 * Caliburn.Micro to a MEF CompositionContainer. The bootstrapper's constructor starts logging and
 * calls Initialize. Caliburn then takes the assemblies from SelectAssemblies, calls Configure to
 * build the container, and calls OnStartup to fix culture formats, apply a configured UI language
 * and show the IOspreyShell root view. GetInstance, GetAllInstances and BuildUp all resolve from
 * that container, so they depend on Configure having run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Micro = Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using System.Globalization;
using Osprey.Light.Client.Interfaces;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Services;
using Osprey.Common;
using System.Linq.Expressions;
using Log = Osprey.Common.Log;

namespace Osprey.Light.Client
{
    public partial class OspreyApp : Application
    {
        public OspreyApp()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Customize the caliburn micro bootstrapper to call into MEF to manage
    /// our object dependencies. http://www.dotnetcurry.com/ShowArticle.aspx?ID=879
    /// </summary>
    public class OspreyLightBootstrapper : Micro.BootstrapperBase
    {
        private System.Windows.Window _mainWindow;
        private CompositionContainer _container;

        /// <summary>
        /// Passing true makes the Caliburn base attach to the running Application's startup, exit
        /// and unhandled-exception events. The log factory and logger are set up before Initialize
        /// runs the Caliburn setup.
        /// </summary>
        public OspreyLightBootstrapper()
            : base(true)
        {
            OspreyLogManager.SetLogFactory(new LogFactory());
            Log.Silverlight.Logger.StartLogger();

            Initialize();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            base.OnStartup(sender, e);
            //Culture settings are to be used as in the server
            var cultureInfo = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
            // The decimal separator is forced to "." and the short date pattern to year-month-day,
            // so 1234.5 formats as "1234.5" even under cultures that use a comma.
            cultureInfo.NumberFormat = (NumberFormatInfo)cultureInfo.NumberFormat.Clone();
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            cultureInfo.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            //try to read preconfigured language
            try
            {
                // The config is a flat JSON object of string pairs, and its "lang" entry must
                // match a culture name such as "fr-FR" exactly. A missing file or key, an unknown
                // name, or any read or parse error leaves the UI culture unchanged, because the
                // empty catch absorbs the error.
                if (System.IO.File.Exists(Osprey.Common.DataContracts.Constants.LocalClientConfigPath))
                {
                    string lang;
                    var clientConfig = JsonConvert.DeserializeObject<Dictionary<string, string>>(System.IO.File.ReadAllText(Osprey.Common.DataContracts.Constants.LocalClientConfigPath));
                    if (clientConfig.TryGetValue("lang", out lang))
                    {
                        CultureInfo[] allCultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
                        var cult = allCultures.FirstOrDefault(x => x.Name == lang);
                        if (cult != null)
                        {
                            Thread.CurrentThread.CurrentUICulture = cult;
                        }
                    }
                }
            }catch{ }

            //display shell
            Application.Current.Resources.Add("DateTimeFormatString", "yyyy-MM-dd HH:mm:ss");
            // ResourceDictionary.Add throws on a duplicate key, so these entries can be added only
            // once per application.
            Application.Current.Resources.Add("DateTimePreciseFormatString", "yyyy-MM-dd HH:mm:ss.ffffff");

            // Application.MainWindow holds the shell's window only after this call, so the lines
            // below that hook, maximise and title the window must come after it.
            DisplayRootViewFor<IOspreyShell>();
            _mainWindow = Application.MainWindow;
            _mainWindow.Closing += new System.ComponentModel.CancelEventHandler(MainWindowClosing);
            UIThreadMarshal.MainForm = _mainWindow;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            Application.Current.MainWindow.Title = string.Format("{0} {1}", Osprey.Light.Client.Assets.Resources.ApplicationStrings.ApplicationName, GetAppVersion());

        }

        private String GetAppVersion() {
            Assembly assembly = Assembly.GetExecutingAssembly();
            var attribute = ((AssemblyFileVersionAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), true).Single()).Version.Split('.');

            var version = string.Empty;
            version = String.Format("{0}.{1}.{2} Build {3}", attribute[0], attribute[1], attribute[2], attribute[3]);
            return version;
        }

        protected override void Configure()
        {
            // Only assemblies returned by SelectAssemblies are cataloged, so parts in any other
            // assembly are not discovered.
            _container = new CompositionContainer(new AggregateCatalog(Micro.AssemblySource.Instance.Select(x => new AssemblyCatalog(x))));

            var compositionBatch = new CompositionBatch();

            compositionBatch.AddExportedValue<Micro.IWindowManager>(new Micro.WindowManager());
            compositionBatch.AddExportedValue<Micro.IEventAggregator>(new Micro.EventAggregator());
            // Exports a factory rather than an instance, so each call asks the container again and
            // importers don't resolve IMessageBox at composition time.
            compositionBatch.AddExportedValue<Func<IMessageBox>>(() => _container.GetExportedValue<IMessageBox>());
            // Importers must ask for the contract name "ValidationStrings", not for the
            // ResourceManager type.
            compositionBatch.AddExportedValue<System.Resources.ResourceManager>("ValidationStrings", new System.Resources.ResourceManager("ValidationStrings", Assembly.GetExecutingAssembly()));
            compositionBatch.AddExportedValue(_container);

            _container.Compose(compositionBatch);

        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // An explicit key wins over the type's MEF contract name. Only the first export is
            // returned, and an empty result throws an exception that names the contract.
            string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = _container.GetExportedValues<object>(contract);
            var value = exports.FirstOrDefault();
            if (value == null)
            {
                throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
            }
            return value;
        }

        protected override void OnUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the application running. If showing the dialog
            // fails, that second exception is dropped.
            e.Handled = true;
            try
            {
                ErrorHelper.ShowErrorDialog(e.Exception);
            }
            catch (Exception)
            {
            }
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return _container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(object instance)
        {
            _container.SatisfyImportsOnce(instance);
        }

        protected override IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Application.Current.GetType().Assembly, typeof(ByAttributeValidator).Assembly, typeof(Micro.PropertyChangedBase).Assembly }; //add common binaries
        }
        protected override void OnExit(object sender, EventArgs e)
        {
            // The service must be exported under its full type name. It is unregistered while the
            // logger is still running.
            var ospreyService = (OspreyClientService)GetInstance(null, typeof(OspreyClientService).FullName);
            ospreyService.Unregister();
            Log.Silverlight.Logger.StopLogger();
            base.OnExit(sender, e);
        }

        protected override void PrepareApplication()
        {
            base.PrepareApplication();
        }

        private void MainWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
