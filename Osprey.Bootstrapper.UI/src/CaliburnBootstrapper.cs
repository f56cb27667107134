/*
 * Sets up Caliburn.Micro for the installer UI. It sends the framework's service lookups to one
 * SimpleContainer and fills that container with the WiX bootstrapper, a window manager, an event
 * aggregator and the wizard view models. On startup it shows the shell as a borderless, fixed-size
 * main window. The bootstrapper field is assigned before Initialize because Initialize runs
 * Configure, which registers that stored instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Caliburn.Micro;
using Osprey.Bootstrapper.UI.Wizard;

namespace Osprey.Bootstrapper.UI
{
    public class CaliburnBootstrapper : BootstrapperBase
    {
        private readonly SimpleContainer _container = new SimpleContainer();
        private readonly WixBootstrapper _wixBootstrapper;

        public CaliburnBootstrapper(WixBootstrapper wixBootstrapper, System.Windows.Application application) : base(true)
        {
            this._wixBootstrapper = wixBootstrapper;
            this.Application = application;

            Initialize();
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            return this._container.GetInstance(serviceType, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return this._container.GetAllInstances(serviceType);
        }

        protected override void BuildUp(object instance)
        {
            this._container.BuildUp(instance);
        }

        protected override void Configure()
        {
            this._container.Instance<WixBootstrapper>(this._wixBootstrapper);
            this._container.Instance<IWindowManager>(new WindowManager());
            this._container.Instance<IEventAggregator>(new EventAggregator());
            // Singleton registration gives each wizard page one instance for the whole run, so
            // values set on a page are kept when the shell returns to it.
            this._container.Singleton<ShellViewModel>();
            this._container.Singleton<LicenseAgreementViewModel>();
            this._container.Singleton<UninstallViewModel>();
            this._container.Singleton<OptionsViewModel>();
            this._container.Singleton<PathViewModel>();
            this._container.Singleton<ProgressViewModel>();
            this._container.Singleton<FinishedViewModel>();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            this.DisplayRootViewFor<ShellViewModel>();
            // These lines assume DisplayRootViewFor has made the shell window the application's
            // MainWindow; they remove its title bar and lock its size.
            Application.MainWindow.WindowStyle = WindowStyle.None;
            Application.MainWindow.ResizeMode = ResizeMode.NoResize;
        }
    }
}
