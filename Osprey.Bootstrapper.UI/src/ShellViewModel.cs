/*
 * Drives a WiX Burn bootstrapper's setup wizard. It lists six Caliburn.Micro pages, subscribes to
 * the engine's events and moves between pages as detection, planning and applying report back.
 * OnViewReady starts Detect, and the detected state of the main package then picks the license,
 * uninstall or finished page. Install or Uninstall calls Plan, PlanComplete calls Apply and shows
 * progress, and ApplyComplete shows the finished page or closes setup. Fields shared between
 * handlers carry state across these phases: _alreadyInstalled is set while related bundles are
 * detected and read once the package state is known, and _autoClose is set then and read after
 * Apply.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Osprey.Bootstrapper.UI.Enums;
using Osprey.Bootstrapper.UI.Wizard;
using Osprey.Common.Control;

namespace Osprey.Bootstrapper.UI
{
    /// <summary>
    /// Conductor with one active item: ActivateItem switches the visible wizard page and
    /// deactivates the previous one. Handlers and button actions share the fields below, so the
    /// page shown at any moment depends on the order in which engine events arrive.
    /// </summary>
    public class ShellViewModel : Conductor<Screen>.Collection.OneActive
    {
      

        // ViewModels for use inside the setup UI wizard
        private readonly LicenseAgreementViewModel _licenseAgreementVM = IoC.Get<LicenseAgreementViewModel>();
        /// <summary>
        /// Each page is resolved once when the shell is built and reused for the whole run. Values
        /// a user enters, such as the install path and the service option, are therefore still
        /// there when LaunchService and LaunchUI read them.
        /// </summary>
        private readonly OptionsViewModel _optionsVM = IoC.Get<OptionsViewModel>();
        private readonly PathViewModel _pathVM = IoC.Get<PathViewModel>();
        private readonly ProgressViewModel _progressVM = IoC.Get<ProgressViewModel>();
        private readonly FinishedViewModel _finishedVM = IoC.Get<FinishedViewModel>();
        private readonly UninstallViewModel _uninstallVM = IoC.Get<UninstallViewModel>();

        /// <summary>
        /// Starts true, so the Install button depends only on the wizard step until AllowInstall is
        /// set to false.
        /// </summary>
        private bool _allowInstall = true;
        private bool _canUninstall;
        private bool _canOptions;
        private bool _canInstall;
        private bool _canBack;
        private bool _canNext;
        private bool _canFinish;
        private bool _canLaunch = false;
        /// <summary>
        /// Set only when an obsolete main package is removed without the user choosing it.
        /// ApplyComplete then closes setup instead of showing the finished page.
        /// </summary>
        private bool _autoClose;
        private BitmapImage _uacIcon;
        /// <summary>
        /// Set when a related bundle reports a downgrade operation. DetectPackageComplete reads it
        /// to tell a newer installed version apart from an older one to remove, so related-bundle
        /// events must arrive before the main package's detection completes.
        /// </summary>
        private bool _alreadyInstalled;

        /// <summary>
        /// Engine wrapper passed to the constructor. Every handler, button action and Log call
        /// dereferences it without a check.
        /// </summary>
        public WixBootstrapper WixBootstrapper { get; set; }

        public bool AllowInstall
        {
            get { return _allowInstall; }
            set
            {
                _allowInstall = value;
                NotifyOfPropertyChange(() => AllowInstall);
                // CanInstall's getter also reads _allowInstall, so a change here must also notify
                // CanInstall. Without that, a bound Install button would keep its old enabled
                // state.
                NotifyOfPropertyChange(() => CanInstall);
            }
        }

        /// <summary>
        /// Caliburn.Micro treats a property named Can plus an action name as that action's guard,
        /// so this and the other Can properties enable or disable the matching button and method.
        /// </summary>
        public bool CanOptions
        {
            get { return _canOptions; }
            set
            {
                _canOptions = value;
                NotifyOfPropertyChange(() => CanOptions);
            }
        }

        public bool CanInstall
        {
            // Both flags must be true. For example, when the wizard step enables install
            // (_canInstall true) but AllowInstall is false, the button stays disabled.
            get { return _canInstall && _allowInstall; }
            set
            {
                _canInstall = value;
                NotifyOfPropertyChange(()=>CanInstall);
            }
        }

        public bool CanBack
        {
            get { return _canBack; }
            set
            {
                _canBack = value;
                NotifyOfPropertyChange(()=>CanBack);
            }
        }

        public bool CanNext
        {
            get { return _canNext; }
            set
            {
                _canNext = value;
                NotifyOfPropertyChange(()=>CanNext);
            }
        }

        public bool CanFinish
        {
            get { return _canFinish; }
            set
            {
                _canFinish = value;
                NotifyOfPropertyChange(()=>CanFinish);
            }
        }

        public bool CanLaunch
        {
            get { return _canLaunch; }
            set
            {
                _canLaunch = value;
                NotifyOfPropertyChange(()=>CanLaunch);
            }
        }

        public bool CanUninstall
        {
            get { return _canUninstall; }
            set
            {
                _canUninstall = value;
                NotifyOfPropertyChange(()=>CanUninstall);
            }
        }

        /// <summary>
        /// True only when the system has UAC and the current user is not an administrator.
        /// OnViewReady reads it once to decide whether to load the shield image, and it raises no
        /// change notice.
        /// </summary>
        public bool ShieldDisplayRequired
        {
            get
            {
                return WixBootstrapper.OperatingSystemSupportsUAC
                       &&
                       !WixBootstrapper.UserIsRunningAsAdmin;
            }
        }

        /// <summary>
        /// Shield image for the view. It stays null unless OnViewReady loads it.
        /// </summary>
        public BitmapImage UACIcon
        {
            get { return _uacIcon; }
            set
            {
                _uacIcon = value;
                NotifyOfPropertyChange(() => UACIcon);
            }
        }

        /// <summary>
        /// Wires the shell to the engine before any engine work starts. Detect is not called until
        /// OnViewReady, so every handler below is subscribed before the first detection event can
        /// fire.
        /// </summary>
        public ShellViewModel(WixBootstrapper wixBootstrapper)
        {
            WixBootstrapper = wixBootstrapper;
            DisplayName = WixBootstrapper.InstallerName;

            // The order here only sets the conductor's collection order. Navigation goes through
            // explicit ActivateItem calls, not through item position.
            Items.Add(_licenseAgreementVM);
            Items.Add(_uninstallVM);
            Items.Add(_optionsVM);
            Items.Add(_pathVM);
            Items.Add(_progressVM);
            Items.Add(_finishedVM);

            // Most of these handlers only log. The ones that steer the wizard are
            // DetectRelatedBundle, DetectPackageComplete, DetectComplete, PlanComplete,
            // ExecuteProgress, ExecutePackageComplete, Error and ApplyComplete.
            WixBootstrapper.ApplyBegin += WixBootstrapper_ApplyBegin;
            WixBootstrapper.ApplyComplete += WixBootstrapper_ApplyComplete;
            WixBootstrapper.DetectBegin += WixBootstrapper_DetectBegin;
            WixBootstrapper.DetectCompatiblePackage += WixBootstrapper_DetectCompatiblePackage;
            WixBootstrapper.DetectComplete += WixBootstrapper_DetectComplete;
            WixBootstrapper.DetectForwardCompatibleBundle += WixBootstrapper_DetectForwardCompatibleBundle;
            WixBootstrapper.DetectMsiFeature += WixBootstrapper_DetectMsiFeature;
            WixBootstrapper.DetectPackageBegin += WixBootstrapper_DetectPackageBegin;
            WixBootstrapper.DetectPackageComplete += WixBootstrapper_DetectPackageComplete;
            WixBootstrapper.DetectPriorBundle += WixBootstrapper_DetectPriorBundle;
            WixBootstrapper.DetectRelatedBundle += WixBootstrapper_DetectRelatedBundle;
            WixBootstrapper.DetectRelatedMsiPackage += WixBootstrapper_DetectRelatedMsiPackage;
            WixBootstrapper.DetectTargetMsiPackage += WixBootstrapper_DetectTargetMsiPackage;
            WixBootstrapper.DetectUpdate += WixBootstrapper_DetectUpdate;
            WixBootstrapper.DetectUpdateBegin += WixBootstrapper_DetectUpdateBegin;
            WixBootstrapper.DetectUpdateComplete += WixBootstrapper_DetectUpdateComplete;
            WixBootstrapper.PlanComplete += WixBootstrapper_PlanComplete;
            WixBootstrapper.Error += WixBootstrapper_Error;
            WixBootstrapper.Elevate += WixBootstrapper_Elevate;
            WixBootstrapper.Progress += WixBootstrapper_Progress;
            WixBootstrapper.ExecuteBegin += WixBootstrapper_ExecuteBegin;
            WixBootstrapper.ExecuteProgress += WixBootstrapper_ExecuteProgress;
            WixBootstrapper.ExecuteComplete += WixBootstrapper_ExecuteComplete;
            WixBootstrapper.ExecuteFilesInUse += WixBootstrapper_ExecuteFilesInUse;
            WixBootstrapper.ExecuteMsiMessage += WixBootstrapper_ExecuteMsiMessage;
            WixBootstrapper.ExecutePackageBegin += WixBootstrapper_ExecutePackageBegin;
            WixBootstrapper.ExecutePackageComplete += WixBootstrapper_ExecutePackageComplete;
            WixBootstrapper.RestartRequired += WixBootstrapper_RestartRequired;
            WixBootstrapper.SystemShutdown += WixBootstrapper_SystemShutdown;
            WixBootstrapper.Shutdown += WixBootstrapper_Shutdown;
        }

        /// <summary>
        /// Like the other logging handlers, this writes a verbose line made of the bracketed event
        /// name followed by pipe-separated name = value pairs taken from the event arguments.
        /// </summary>
        void WixBootstrapper_Shutdown(object sender, ShutdownEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[Shutdown] Result = {0}", 
                    e.Result));
        }

        void WixBootstrapper_SystemShutdown(object sender, SystemShutdownEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[SystemShutdown] " + "Reasons = {0}" + "|" + "Result = {1}", 
                    e.Reasons, 
                    e.Result));
        }

        void WixBootstrapper_RestartRequired(object sender, RestartRequiredEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[RestartRequired] Restart = {0}", 
                    e.Restart));
        }

        void WixBootstrapper_DetectPackageBegin(object sender, DetectPackageBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectPackageBegin] " + "PackageId = {0}" + "|" + "Result = {1}", 
                    e.PackageId, 
                    e.Result));
        }

        void WixBootstrapper_DetectCompatiblePackage(object sender, DetectCompatiblePackageEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectCompatiblePackage] " + "CompatiblePackageId = {0}" + "|" + "PackageId = {1}" + "|" +
                    "Result = {2}", 
                    e.CompatiblePackageId, 
                    e.PackageId, 
                    e.Result));
        }

        void WixBootstrapper_DetectForwardCompatibleBundle(object sender, DetectForwardCompatibleBundleEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectForwardCompatibleBundle] " + "BundleId = {0}" + "|" + "BundleTag = {1}" + "|" +
                    "PerMachine = {2}" + "|" + "RelationType = {3}" + "|" + "Result = {4}" + "|" + "Version = {5}",
                    e.BundleId,
                    e.BundleTag,
                    e.PerMachine,
                    e.RelationType,
                    e.Result,
                    e.Version));
        }

        void WixBootstrapper_DetectUpdateComplete(object sender, DetectUpdateCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectUpdateComplete] " + "Status = {0}" + "|" + "UpdateLocation = {1}", 
                    e.Status, 
                    e.UpdateLocation));
        }

        void WixBootstrapper_DetectUpdateBegin(object sender, DetectUpdateBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectUpdateBegin] " + "Result = {0}" + "|" + "UpdateLocation = {1}", 
                    e.Result, 
                    e.UpdateLocation));
        }

        void WixBootstrapper_DetectUpdate(object sender, DetectUpdateEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectUpdate] " + "Content = {0}" + "|" + "ContentType = {1}" + "|" + "Result = {2}" + "|" +
                    "Size = {3}" + "|" + "Summary = {4}" + "|" + "Title = {5}" + "|" + "UpdateLocation = {6}" + "|" +
                    "Version = {7}", 
                    e.Content, 
                    e.ContentType, 
                    e.Result, 
                    e.Size, 
                    e.Summary, 
                    e.Title, 
                    e.UpdateLocation, 
                    e.Version));
        }

        void WixBootstrapper_DetectTargetMsiPackage(object sender, DetectTargetMsiPackageEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectTargetMsiPackage] " + "PackageId = {0}" + "|" + "ProductCode = {1}" + "|" + "Result = {2}"
                    + "|" + "State = {3}", 
                    e.PackageId, 
                    e.ProductCode, 
                    e.Result, 
                    e.State));
        }

        void WixBootstrapper_DetectPriorBundle(object sender, DetectPriorBundleEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectPriorBundle] " + "BundleId = {0}" + "|" + "Result = {1}", 
                    e.BundleId, 
                    e.Result));
        }

        void WixBootstrapper_ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ApplyBegin] Result = {0}", 
                    e.Result));
        }

        void WixBootstrapper_ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecutePackageComplete] " + "PackageId = {0}" + "|" + "Restart = {1}" + "|" + "Result = {2}" + "|"
                    + "Status = {3}", 
                    e.PackageId, 
                    e.Restart, 
                    e.Result, 
                    e.Status));

            // Any non-zero package status counts as failure. Only the two Firebird packages get
            // their own message; other failures keep whatever FinishText already holds, for
            // example a message written by the Error handler.
            if (e.Status != 0)
            {
                if(e.PackageId == Constants.FirebirdPackageId_x64 || e.PackageId == Constants.FirebirdPackageId_x86)
                    _finishedVM.FinishText = "Installation failed, unable to install Firebird dependency.";

                // Cancel is handed back to the engine so it stops instead of going on to the
                // remaining packages after a failed one.
                e.Result = Result.Cancel;
            }
        }

        void WixBootstrapper_ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecutePackageBegin] " + "PackageId = {0}" + "|" + "Result = {1}" + "|" + "ShouldExecute = {2}", 
                    e.PackageId, 
                    e.Result, 
                    e.ShouldExecute));
        }

        void WixBootstrapper_ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecuteMsiMessage] " + "Data = {0}" + "|" + "DisplayParameters = {1}" + "|" + "Message = {2}" + "|" +
                    "MessageType = {3}" + "|" + "PackageId = {4}" + "|" + "Result = {5}", 
                    e.Data, 
                    e.DisplayParameters, 
                    e.Message, 
                    e.MessageType, 
                    e.PackageId, 
                    e.Result));
        }

        void WixBootstrapper_ExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecuteFilesInUse] " + "Files = {0}" + "|" + "PackageId = {1}" + "|" + "Result = {2}", 
                    e.Files, 
                    e.PackageId, 
                    e.Result));
        }

        void WixBootstrapper_ExecuteComplete(object sender, ExecuteCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecuteComplete] " + "Status = {0}", 
                    e.Status));
        }

        void WixBootstrapper_ExecuteBegin(object sender, ExecuteBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecuteBegin] " + "PackageCount = {0}" + "|" + "Result = {1}", 
                    e.PackageCount, 
                    e.Result));
        }

        void WixBootstrapper_ExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ExecuteProgress] " + "OverallPercentage = {0}" + "|" + "PackageId = {1}" + "|" +
                    "ProgressPercentage = {2}" + "|" + "Result = {3}", 
                    e.OverallPercentage, 
                    e.PackageId, 
                    e.ProgressPercentage, 
                    e.Result));

            // Shows the package being executed by its display name. The bar follows the overall
            // percentage, not the per-package one, so it runs once from 0 to 100 across all
            // packages.
            _progressVM.ProgressText = GetPackageName(e.PackageId);
            _progressVM.ProgressPercentage = e.OverallPercentage;
        }

        void WixBootstrapper_Elevate(object sender, ElevateEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[Elevate] Result = {0}", 
                    e.Result));
        }

        void WixBootstrapper_Error(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[Error] " + "ErrorCode = {0}" + "|" + "ErrorMessage = {1}" + "|" + "ErrorType = {2}" + "|" +
                    "PackageId = {3}" + "|" + "Result = {4}", 
                    e.ErrorCode, 
                    e.ErrorMessage, 
                    e.ErrorType, 
                    e.PackageId, 
                    e.Result));

            // The engine's error message becomes the finished page text, and the stored final
            // state is marked as failed.
            _finishedVM.FinishText = e.ErrorMessage;
            WixBootstrapper.FinalState = ActionResult.Failure;
        }

        void WixBootstrapper_DetectBegin(object sender, DetectBeginEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectBegin] " + "Installed = {0}" + "|" + "PackageCount = {1}" + "|" + "Result = {2}", 
                    e.Installed, 
                    e.PackageCount, 
                    e.Result));
        }

        void WixBootstrapper_Progress(object sender, ProgressEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[Progress] " + "OverallPercentage = {0}" + "|" + "ProgressPercentage = {1}" + "|" + "Result = {2}", 
                    e.OverallPercentage, 
                    e.ProgressPercentage, 
                    e.Result));
        }

        void WixBootstrapper_DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectComplete] " + "Status = {0}", 
                    e.Status));

            // When setup starts again after a reboot, the command line already holds the action,
            // so it is planned at once without showing any wizard page. DetectPackageComplete
            // skips its page choice in the same case.
            if (WixBootstrapper.Command.Resume == ResumeType.Reboot)
            {
                WixBootstrapper.LaunchAction = WixBootstrapper.Command.Action;
                WixBootstrapper.Engine.Plan(WixBootstrapper.Command.Action);
            }
        }

        void WixBootstrapper_DetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectMsiFeature] " + "FeatureId = {0}" + "|" + "PackageId = {1}" + "|" + "Result = {2}" + "|" +
                    "State = {3}", 
                    e.FeatureId, 
                    e.PackageId, 
                    e.Result, 
                    e.State));
        }

        void WixBootstrapper_DetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectRelatedMsiPackage] " + "Version = {0}" + "|" + "PackageId = {1}" + "|" + "PerMachine = {2}"
                    + "|" + "Version = {3}" + "|" + "ProductCode = {4}" + "|" + "Result = {5}", 
                    e.Operation, 
                    e.PackageId, 
                    e.PerMachine, 
                    e.Version, 
                    e.ProductCode, 
                    e.Result));
        }

        void WixBootstrapper_DetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[DetectRelatedBundle] " + "Version = {0}" + "|" + "ProductCode = {1}" + "|" + "Operation = {2}", 
                    e.Version, 
                    e.ProductCode, 
                    e.Operation));

            // A downgrade operation means the bundle found is newer than this one. The flag
            // changes how an obsolete main package is handled later.
            if(e.Operation == RelatedOperation.Downgrade)
               _alreadyInstalled = true;
        }

        void WixBootstrapper_ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose, 
                string.Format(
                    "[ApplyComplete] " + "Status = {0}" + "|" + "Result = {1}" + "|" + "Restart = {2}" + "|" +
                    "WixBootstrapper.LaunchAction = {3}",
                    e.Status,
                    e.Result,
                    e.Restart,
                    WixBootstrapper.LaunchAction));

            // A non-zero status is treated as failure. The generic text overwrites any earlier
            // message, such as the one the Error handler wrote.
            if (e.Status != 0)
            {
                _finishedVM.FinishText = "An unexpected error occurred during the installation.";

                //Apply result: Forces the bundle to rollback and stop
                e.Result = Result.Cancel;
            }

            #region Restart Handling

            // When the engine reports a restart, the user is asked first. Yes asks the engine to
            // restart, records success and shuts the UI down. No leaves the result unchanged and
            // falls through to the normal ending.
            if (e.Restart != ApplyRestart.None)
            {
                if (DisplayRestartConfirmation())
                {
                    e.Result = Result.Restart;
                    Finish(ActionResult.Success);
                }
            }

            #endregion Restart Handling

            // Install, uninstall and an unset action end on the finished page. They close directly
            // with success instead when _autoClose was set by an automatic removal of an obsolete
            // package. Other actions leave the UI as it is.
            switch (WixBootstrapper.LaunchAction)
            {
                case LaunchAction.Unknown:
                case LaunchAction.Uninstall:
                case LaunchAction.Install:
                    if (!_autoClose)
                        ActivateItem(_finishedVM);
                    else
                        Finish(ActionResult.Success); break;
                case LaunchAction.Help:
                case LaunchAction.Layout:
                case LaunchAction.Cache:
                case LaunchAction.Modify:
                case LaunchAction.Repair:
                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                default:
                    break;
            }
        }

        void WixBootstrapper_PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose,
                string.Format(
                    "[PlanComplete] " + "Status = {0}",
                    e.Status));

            // A non-negative status is a success HRESULT. A status of 0 goes on to Apply, while a
            // negative value such as -1 stops here with no page change. IntPtr.Zero passes no
            // owner window handle to the engine.
            if (e.Status >= 0)
            {
                WixBootstrapper.Engine.Apply(IntPtr.Zero);
                ActivateItem(_progressVM);
            }           
        }

        void WixBootstrapper_DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            Log(
                LogLevel.Verbose,
                string.Format(
                    "[DetectPackageComplete] " + "PackageId = {0}" + "|" + "State = {1}" + "|" + "Status = {2}",
                    e.PackageId,
                    e.State,
                    e.Status));

            //Update UI based on detection results
            if (e.PackageId == Constants.ElveTecInstallationPackage && WixBootstrapper.Command.Resume != ResumeType.Reboot)
            {
                // Only the main ElveTec package chooses the first page, and only on a normal
                // start. Absent shows the license page and Present shows the uninstall page.
                // Obsolete either stops with a newer-version message when a downgrade bundle was
                // seen, or removes the older package automatically. Other states choose no page.
                switch (e.State)
                {
                    case PackageState.Unknown:

                        break;

                    case PackageState.Obsolete:
                        if (_alreadyInstalled)
                        {
                            // NotExecuted records that setup did nothing, unlike the failure state
                            // the Error handler sets.
                            WixBootstrapper.FinalState = ActionResult.NotExecuted;
                            _finishedVM.FinishText = "This setup cannot continue. A newer version is already installed.";
                            ActivateItem(_finishedVM);
                        }
                        else
                        {
                            // Must be set before Uninstall runs so that ApplyComplete closes setup
                            // instead of showing the finished page.
                            _autoClose = true;
                            Uninstall();
                        }
                        break;

                    case PackageState.Absent:
                        ActivateItem(_licenseAgreementVM);
                        break;

                    case PackageState.Cached:

                        break;

                    case PackageState.Present:

                        ActivateItem(_uninstallVM);
                        break;

                    case PackageState.Superseded:

                        break;
                }
            }
        }


        #region Button Actions

        /// <summary>
        /// Starts an install. The planning result arrives in PlanComplete, which goes on to Apply
        /// and the progress page.
        /// </summary>
        public void Install()
        {
            WixBootstrapper.LaunchAction = LaunchAction.Install;
            WixBootstrapper.Engine.Plan(WixBootstrapper.LaunchAction);
        }

        public void Options()
        {
            ActivateItem(_optionsVM);
        }

        /// <summary>
        /// Options is the only page with a forward step, so on any other page Next does nothing.
        /// </summary>
        public void Next()
        {
            if (ActiveItem is OptionsViewModel)
                ActivateItem(_pathVM);
        }

        /// <summary>
        /// Steps back one page along License, Options and Path. On other pages nothing happens.
        /// </summary>
        public void Back()
        {
            if (ActiveItem is OptionsViewModel)
                ActivateItem(_licenseAgreementVM);
            else if (ActiveItem is PathViewModel)
                ActivateItem(_optionsVM);
        }

        /// <summary>
        /// Enabled only on the install-finished page. It starts the service host when needed, then
        /// the UI, and ends setup with success even if launching fails, since launch failures are
        /// only logged.
        /// </summary>
        public void Launch()
        {
            LaunchService();
            LaunchUI();

            Finish(ActionResult.Success);
        }

        /// <summary>
        /// Shows the progress page at once, then does the slow work on a separate thread. The plan
        /// it starts finishes in PlanComplete, which runs Apply just as for an install.
        /// </summary>
        public void Uninstall()
        {
            WixBootstrapper.LaunchAction = LaunchAction.Uninstall;

            ActivateItem(_progressVM);
            _progressVM.ProgressText = "Osprey Applications";

            // Closing the UI may be a lengthy operation and doing so on the UI thread will result in the UI becoming unresponsive and potentially prune to deadlocks.
            new Thread(() =>
            {
                // Any exception, whether from ending a process or from starting the plan, is
                // logged and ends the thread. If that happens before Plan is called, the progress
                // page stays shown with no plan started.
                try
                {
                    // Close the UI
                    var processes = 
                        from p in Process.GetProcessesByName("sllauncher")
                        where p.MainWindowTitle.Contains("ElveTec")
                        select p;

                    if (processes != null)
                    {
                        // Only sllauncher processes whose main window title contains ElveTec are
                        // ended. The query is evaluated here, when the loop enumerates it.
                        foreach (var process in processes)
                        {
                            Log(LogLevel.Standard, string.Format("Killing \"sllauncher.exe\" instance with PID = {0}", process.Id));
                            process.Kill();
                        }
                    }

                    WixBootstrapper.Engine.Plan(WixBootstrapper.LaunchAction);
                }
                catch (Exception ex)
                {
                    Log(LogLevel.Error, ex.ToString());
                }

            }).Start();
        }

        /// <summary>
        /// Shutting down the bootstrapper dispatcher ends the UI. FinalState keeps whatever was set
        /// earlier, so callers that need to record a result use the private overload.
        /// </summary>
        public void Finish()
        {
            WixBootstrapper.BootstrapperDispatcher.InvokeShutdown();
        }

        public void Exit()
        {
            // No is the default button, so pressing Enter keeps setup running.
            var result = MessageBox.Show(
                        Application.Current.MainWindow,
                        "Are you sure you want to exit?",
                        WixBootstrapper.InstallerName,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No);

            if (result == MessageBoxResult.Yes)
            {
                // UserExit is recorded before shutdown so the stored final state shows that the
                // user left.
                WixBootstrapper.FinalState = ActionResult.UserExit;
                WixBootstrapper.BootstrapperDispatcher.InvokeShutdown();
            }
        }

        #endregion Button Actions


        #region Public Methods

        /// <summary>
        /// Every log line from this class goes through the engine, so messages end up in the
        /// engine's log.
        /// </summary>
        public void Log(LogLevel logLevel, string message)
        {
            WixBootstrapper.Engine.Log(logLevel, message);
        }

        /// <summary>
        /// Every flag is cleared first, then only the buttons for the given page are enabled, so no
        /// button from a previous page stays active. Each assignment raises its own change notice.
        /// For example, Options enables Next, Back and Install, Path enables only Back and Install,
        /// and Progress enables nothing.
        /// </summary>
        public void SetWizardStep(WizardStep wizardStep)
        {
            Log(LogLevel.Standard, "Activating Wizard Step = " + wizardStep.ToString());

            CanOptions = false;
            CanInstall = false;
            CanBack = false;
            CanNext = false;
            CanFinish = false;
            CanLaunch = false;
            CanUninstall = false;

            switch (wizardStep)
            {
                case WizardStep.LicenseAgreement:

                    CanOptions = true;
                    CanInstall = true;
                    break;

                case WizardStep.Options:

                    CanNext = true;
                    CanBack = true;
                    CanInstall = true;

                    break;

                case WizardStep.Path:

                    CanBack = true;
                    CanInstall = true;

                    break;

                case WizardStep.Progress:

                    break;

                case WizardStep.Uninstall:

                    CanUninstall = true;

                    break;

                case WizardStep.InstallFinished:

                    CanLaunch = true;
                    CanFinish = true;

                    break;

                case WizardStep.UninstallFinished:
                case WizardStep.ErrorFinished:

                    CanFinish = true;

                    break;

                default:
                    break;
            }
        }

        #endregion Public Methods


        #region Private Methods

        /// <summary>
        /// Records the final state before shutdown so the state is already set when the UI ends.
        /// </summary>
        private void Finish(ActionResult result)
        {
            WixBootstrapper.FinalState = result;
            Finish();
        }

        private void LaunchService()
        {
            // The console host is started here only when the service option is off.
            if (!_optionsVM.InstallAsService)
            {
                // Paths are built by joining the chosen install folder with a bin subfolder, for
                // example C:\Apps\Osprey becomes C:\Apps\Osprey\bin\ElveTec.exe.
                var servicePath = _pathVM.InstallPath + @"\bin\Osprey.Light.Services.Host.Console.exe";
                OspreyApplications.StartServerGateway(servicePath);
            }
        }

        private void LaunchUI()
        {
            // Uses the same install-folder-plus-bin layout as the service host path.
            var elveTec = _pathVM.InstallPath + @"\bin\ElveTec.exe";

            // A missing file is logged with its full path rather than raised, so Launch still
            // finishes setup.
            if (File.Exists(elveTec))
            {
                Log(LogLevel.Standard, "Launching [" + elveTec + "]");

                try
                {
                    // UseShellExecute must be true for the runas verb to take effect; that verb
                    // asks Windows to start the program elevated. Declining the prompt raises a
                    // Win32Exception, which is caught below.
                    Process.Start(new ProcessStartInfo(elveTec)
                    {
                        Verb = "runas",
                        UseShellExecute = true
                    });
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    Log(LogLevel.Error, "Unable to launch ElveTec UI:");
                    Log(LogLevel.Error, ex.ToString());
                }
            }
            else
            {
                Log(LogLevel.Error, "Unable to launch ElveTec UI:");
                Log(LogLevel.Error, "elveTec path = " + elveTec);
            }
        }

        /// <summary>
        /// Maps engine package ids to readable progress text. Both Firebird ids give the same label
        /// with the installer bitness, and any unknown id is shown as it is.
        /// </summary>
        private string GetPackageName(string packageId)
        {
            switch (packageId)
            {
                case Constants.FirebirdPackageId_x86:
                case Constants.FirebirdPackageId_x64:
                    return "Firebird (" + Constants.InstallerBitness + ")";
                case Constants.ElveTecInstallationPackage:
                    return "ElveTec (" + Constants.InstallerBitness + ")";
                default:
                    return packageId;
            }
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF image by saving it as PNG into memory and decoding it.
        /// Position is reset to 0 so decoding reads from the start. OnLoad makes WPF read the whole
        /// stream during EndInit, which lets the stream be disposed when the using block ends.
        /// </summary>
        private BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png); memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }

        private bool DisplayRestartConfirmation()
        {
            var result = MessageBox.Show(
                            "Your system has to be restarted in order complete this installation. Restart now?",
                            WixBootstrapper.InstallerName + " " + WixBootstrapper.InstallerVersion,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);

            // Yes gives true and No gives false.
            return result == MessageBoxResult.Yes ? true : false;
        }

        #endregion Private Methods


        /// <summary>
        /// Runs once the view exists, so pages activated by detection events have a window to
        /// appear in. Detect is started first. Loading the shield icon comes afterwards and is
        /// optional, and any failure there is only logged.
        /// </summary>
        protected override void OnViewReady(object view)
        {
            WixBootstrapper.Engine.Log(LogLevel.Standard, "Started ElveTec Bootstrapper UI.");
            WixBootstrapper.Engine.Detect();

            if (ShieldDisplayRequired)
            {
                try
                {
                    // SystemIcons.Shield is the standard UAC shield, converted here so WPF can
                    // bind to it.
                    UACIcon = ToBitmapImage(SystemIcons.Shield.ToBitmap());
                }
                catch (Exception ex)
                {
                    Log(LogLevel.Error, "Unable to set UAC icon:");
                    Log(LogLevel.Error, ex.ToString());
                }
            }
        }
    }
}
