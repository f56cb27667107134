// Stand-in for Caliburn.Micro.BootstrapperBase (WPF platform part, not served): wires IoC to the overrides,
// fills AssemblySource, calls Configure, runs OnStartup/OnExit/OnUnhandledException on the application's events
// and shows the root view model.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool _useApplication;
        private bool _isInitialized;

        protected BootstrapperBase(bool useApplication = true)
        {
            _useApplication = useApplication;
        }

        protected Application Application { get; set; }

        public void Initialize()
        {
            if (_isInitialized)
                return;
            _isInitialized = true;
            if (Execute.InDesignMode)
                return;
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
            AssemblySource.Instance.Clear();
            AssemblySource.Instance.AddRange(SelectAssemblies());
            if (_useApplication)
            {
                Application = Application ?? Application.Current;
                PrepareApplication();
            }
            Configure();
        }

        protected virtual void PrepareApplication()
        {
            Application.Startup += OnStartup;
            Application.Exit += OnExit;
            Application.DispatcherUnhandledException += OnUnhandledException;
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            // Unlike Caliburn.Micro, which swaps IWindowManager for WindowManager before creating,
            // this stub hands the requested type straight to Activator, so an interface throws.
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            IoC.Get<IWindowManager>().ShowWindow(IoC.Get<TViewModel>(), null, settings);
        }
    }
}
