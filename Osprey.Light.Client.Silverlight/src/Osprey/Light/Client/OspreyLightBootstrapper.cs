/*
 * Caliburn.Micro bootstrapper that builds a MEF container from the selected assemblies and uses it
 * as the framework's service locator, with IOspreyShell as the root view model. When the app runs
 * out of browser, startup changes the thread culture, maximizes and titles the main window, and
 * intercepts its closing so the shell can veto it. Unhandled exceptions are shown in an error
 * dialog instead of ending the app. On exit the client service is resolved through the container
 * and unregistered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Common.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Osprey.Light.Client
{
	public class OspreyLightBootstrapper : Bootstrapper<IOspreyShell>
	{
		private CompositionContainer _container;
		/// <summary>
		/// Set only after the shell agrees to close, so the second Closing event raised by
		/// _mainWindow.Close() is let through instead of being cancelled again.
		/// </summary>
		private bool _actuallyClosing;
		private Window _mainWindow;

		protected override void OnStartup(object sender, StartupEventArgs e)
		{
			base.OnStartup(sender, e);
			if (Application.IsRunningOutOfBrowser)
			{
				// A new CultureInfo is built from the current name so its formats can be edited,
				// and the number format is cloned before its separator changes; afterwards 1.5
				// formats with a dot in any locale.
				var ci = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
				ci.NumberFormat = (System.Globalization.NumberFormatInfo)ci.NumberFormat.Clone();
				ci.NumberFormat.NumberDecimalSeparator = ".";
				ci.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
				Thread.CurrentThread.CurrentCulture = ci;

				_mainWindow = Application.MainWindow;
				_mainWindow.Closing += MainWindowClosing;
				Application.Current.MainWindow.WindowState = WindowState.Maximized;
				Application.Current.MainWindow.Title = $"{ApplicationStrings.ApplicationName} {GetAppVersion()}";
				Application.Current.Resources.Add("DateTimeFormatString", "yyyy-MM-dd HH:mm:ss");
				Application.Current.Resources.Add("DateTimePreciseFormatString", "yyyy-MM-dd HH:mm:ss.ffffff");
			}
		}

		private string GetAppVersion()
		{
			var fvers = (System.Reflection.AssemblyFileVersionAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).Single();
			var fv = fvers.Version;
			var fvs = fv.Split(new char[] { '.' });
			
			return $"{fvs[0]}.{fvs[1]}.{fvs[2]} Build {fvs[3]}";


		}

		protected override void Configure()
		{
			// Catalogs every assembly in AssemblySource, which Caliburn.Micro fills from
			// SelectAssemblies, and registers the container as the global composition host.
			_container = CompositionHost.Initialize(new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x))));

			var batch = new CompositionBatch();

			batch.AddExportedValue<IWindowManager>(new WindowManager());
			batch.AddExportedValue<IEventAggregator>(new EventAggregator());
			// The factory defers the lookup, so each call resolves IMessageBox from the container
			// at that moment rather than at configuration time.
			batch.AddExportedValue<Func<IMessageBox>>(() => _container.GetExportedValue<IMessageBox>());
			batch.AddExportedValue("ValidationStrings", new ResourceManager("ValidationStrings", Assembly.GetExecutingAssembly()));
			// The container exports itself so parts can import it directly.
			batch.AddExportedValue(_container);

			_container.Compose(batch);

		}

		protected override object GetInstance(Type serviceType, string key)
		{
			// A non-empty key is used as the contract name, otherwise the type's contract name;
			// OnExit relies on this by passing the full type name of OspreyClientService as the
			// key.
			string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
			var instance = _container.GetExportedValues<object>(contract).FirstOrDefault();
			if (instance == null)
				throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
			return instance;
		}

		protected override void OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
		{
			
			// Marking the exception handled keeps the app running; any failure while showing the
			// dialog is swallowed so the handler cannot raise another exception.
			e.Handled = true;
			try
			{
				ErrorHelper.ShowErrorDialog(e.ExceptionObject);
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
			return new[]
			{
				 Application.Current.GetType().Assembly,
				 typeof(Osprey.Common.Converters.EnumValueConverter).Assembly,
				 typeof(Osprey.Common.DataContracts.Framework.ByAttributeValidator).Assembly,
				 typeof(PropertyChangedBase).Assembly,
			};
		}

		protected override void OnExit(object sender, EventArgs e)
		{
			var svc = (OspreyClientService)GetInstance(null, typeof(OspreyClientService).FullName);
			svc.Unregister();
			base.OnExit(sender, e);
		}

		protected override void PrepareApplication()
		{
			base.PrepareApplication();
		}

		private void MainWindowClosing(object sender, ClosingEventArgs e)
		{
			if (_actuallyClosing)
				return;
			// Cancels this close first because CanClose may answer later through its callback; the
			// window is closed again only when the shell answers true.
			e.Cancel = true;
			Execute.OnUIThread(() =>
			{
				// The shell must implement IGuardClose, or this cast throws.
				var guard = (IGuardClose)IoC.Get<IOspreyShell>(null);
				guard.CanClose(result =>
				{
					if (result)
					{
						_actuallyClosing = true;
						_mainWindow.Close();
					}
				});
			});
		}
	}
}
