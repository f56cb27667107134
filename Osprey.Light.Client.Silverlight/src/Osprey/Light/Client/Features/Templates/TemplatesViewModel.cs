/*
 * Lists metering templates fetched from a web service and lets the user delete, export, import or
 * assign the selected one to instruments. Selecting a template renames the configuration wrapper
 * and loads the template's settings into the wrapper's matching child view model. The wrapper is
 * looked up through the shell's active workspace in OnViewAttached, and the selection setter
 * depends on it being set by then. Each service call runs through WebServiceResult, and calls that
 * change the list end by reloading it through GetTemplates. Import runs as a coroutine that loops
 * when the server reports a name clash, asking whether to delete the existing template or rename
 * the import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Framework;
using OspreyLightServiceReference = Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Templates
{
    /// <summary>
    /// Shared creation policy gives one instance per container, so the registry subscription in the
    /// constructor is made once for that instance.
    /// </summary>
    [Export("Templates.Selector", typeof(TemplatesViewModel)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TemplatesViewModel : Screen
    {
        private MeteringTemplates _selectedTemplate;
        private BindableCollection<MeteringTemplates> _templates;
        private MeterPointRegistry _meterPointRegistry;

        private SaveFileDialog _saveFileDialog;
        private ShellViewModel _shellVM;
        private ConfigurationWrapperViewModel _configWrapperVM;
        private string _fileName;
        private string _busyMessage;

        #region Imports

        [ImportingConstructor]
        public TemplatesViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry, IOspreyShell shell)
        {
            // OnViewAttached reads ActiveItem from this field, so it relies on the shell being a
            // ShellViewModel.
            _shellVM = shell as ShellViewModel;
            _meterPointRegistry = meterPointRegistry;
            // Lets CanSaveToInstrument be re-evaluated when the registry changes, for example when
            // meters go online or offline.
            _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
            DisplayName = Client.Assets.Resources.ApplicationStrings.Templates_Header;
        }

        #endregion

        [Import]
        public Client.Framework.IBusyWatcher BusyWatcher { get; set; }
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }
        public BindableCollection<MeteringTemplates> Templates
        {
            get { return _templates; }
            set
            {
                _templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }
        public MeteringTemplates SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                // Reference comparison: assigning the same instance again does nothing and does
                // not refetch the configuration.
                if (_selectedTemplate != value)
                {
                    _selectedTemplate = value;

                    // A null selection leaves the wrapper showing whatever configuration it last
                    // loaded.
                    if (_selectedTemplate != null)
                    {
                        // Uses _configWrapperVM, which is assigned in OnViewAttached.
                        _configWrapperVM.DisplayName = string.Format(Client.Assets.Resources.ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, SelectedTemplate.TemplateName);

                        // Types other than these two only update the display name; no child view
                        // model is activated.
                        switch (SelectedTemplate.TemplateType)
                        {

                            case MeteringTemplateTypeEnum.NextGen:
                                _configWrapperVM.ActivateItem(_configWrapperVM.NextGenVM);
                                _configWrapperVM.NextGenVM.FetchTemplateConfig(SelectedTemplate);
                                break;

                            case MeteringTemplateTypeEnum.VectoGraph:
                                _configWrapperVM.ActivateItem(_configWrapperVM.VectoGraphVM);
                                _configWrapperVM.VectoGraphVM.FetchTemplateConfig(SelectedTemplate);
                                break;
                        }
                    }

                    // These notifications are raised for null too, so the action guards turn off
                    // when the selection is cleared.
                    NotifyOfPropertyChange(() => SelectedTemplate);
                    NotifyOfPropertyChange(() => CanDelete);
                    NotifyOfPropertyChange(() => CanExport);
                    NotifyOfPropertyChange(() => CanImport);
                    NotifyOfPropertyChange(() => CanSaveToInstrument);
                }
            }
        }

        public bool CanDelete { get { return SelectedTemplate != null; } }
        public bool CanExport { get { return SelectedTemplate != null; } }
        public bool CanImport { get { return true; } }
        /// <summary>
        /// Only NextGen templates can be sent, and only while the registry reports at least one
        /// online meter.
        /// </summary>
        public bool CanSaveToInstrument { get { return SelectedTemplate != null && _meterPointRegistry.HasOnlineMeters && SelectedTemplate.TemplateType == MeteringTemplateTypeEnum.NextGen; } }

        public void Delete()
        {
            Telerik.Windows.Controls.RadWindow.Confirm(Client.Assets.Resources.ApplicationStrings.TemplatesConfirmDelete, (sender, args) =>
            {
                // A null DialogResult, as when the window is closed without choosing, is treated
                // as a refusal.
                if (args.DialogResult != null && args.DialogResult.Value)
                {
                    new WebServiceResult<MeteringTemplateServiceClient, System.ComponentModel.AsyncCompletedEventArgs>
                        (
                            s => s.DeleteMeteringTemplateAsync(SelectedTemplate.MeteringConfigID),
                            e =>
                            {
                                ErrorHelper.EnsureExecuteOK(e);
                                // Reloads with no name, so after a delete the first remaining
                                // template becomes selected.
                                GetTemplates();
                            }
                        ).BeginExecute(null);
                }
            });
        }

        public void SaveToInstrument()
        {
            TelerikWindowManager manager = new TelerikWindowManager();
            SaveToInstrumentViewModel viewModel = IoC.Get<SaveToInstrumentViewModel>();
            viewModel.TemplateName = SelectedTemplate.TemplateName;
            manager.ShowDialog(viewModel);
            // The result is handled when the dialog deactivates. The meters sent are the registry
            // points flagged IsSelected at that moment.
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.DialogResult.HasValue && viewModel.DialogResult.Value)
                {
                    var meterIds = _meterPointRegistry.MeterPoints.Where(m => m.IsSelected).Select(m => m.Id).ToList();

                    new WebServiceResult<MeteringTemplateServiceClient, System.ComponentModel.AsyncCompletedEventArgs>
                        (
                            s => s.AssignMeteringTemplateToInstrumentsAsync(SelectedTemplate.TemplateName, meterIds),
                            op =>
                            {
                                if (ErrorHelper.EnsureExecuteOK(op))
                                {
                                    // The success message gets the template name and the number of
                                    // meters the template was assigned to.
                                    TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format(ApplicationStrings.Template_SaveInstrument_Success, SelectedTemplate.TemplateName, meterIds.Count), ApplicationStrings.OkButton);
                                }
                            }
                        ).BeginExecute(null);
                }
            };
        }

        public void Export()
        {
            string suggestedFilename = GetExportFilename();
            _saveFileDialog = new SaveFileDialog
            {
                DefaultFileName = suggestedFilename,
                DefaultExt = ".tmpl",
                Filter = "Template File|*.tmpl|All Files|"
            };
            bool? result = _saveFileDialog.ShowDialog(Application.Current.MainWindow);
            if (result == true)
            {
                // Fallback name if the path cannot be read from the stream.
                _fileName = suggestedFilename;
                // The stream is opened only to read the chosen path and is disposed at once; the
                // service gets that path, not any file content from the client.
                using (FileStream stream = (FileStream)_saveFileDialog.OpenFile())
                {
                    _fileName = stream.Name;
                }
                // Each AddWatch in this class is paired with one RemoveWatch in the matching
                // completion callback, so the busy indicator clears on success and on failure.
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.TemplatesExporting;
                new WebServiceResult<MeteringTemplateServiceClient, System.ComponentModel.AsyncCompletedEventArgs>(
                    s => s.ExportMeteringTemplateAsync(SelectedTemplate.TemplateName, _fileName, SelectedTemplate.TemplateType),
                    op =>
                    {
                        BusyWatcher.RemoveWatch();
                        if (ErrorHelper.EnsureExecuteOK(op))
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Template_ExportSuccess_Title, string.Format(ApplicationStrings.Template_ExportSuccess_Message, SelectedTemplate.TemplateName), ApplicationStrings.OkButton);
                        }
                    }
                ).BeginExecute(null);
            }
        }
        public void Import()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "Exported Template Files (.tmpl)|*.tmpl",
                FilterIndex = 1
            };

            bool? result = dialog.ShowDialog();

            if (result.HasValue && result.Value)
            {
                // As with export, only the full local path is passed to the service.
                string filename = dialog.File.FullName;
                // Run drives the coroutine, waiting for each yielded result before continuing.
                PerformImport(filename).Run();
            }
        }

        /// <summary>
        /// The optional name reselects a template after reloading. With templates [A, B],
        /// GetTemplates("B") selects B; a null name or one not in the list selects A; an empty list
        /// clears the selection.
        /// </summary>
        public void GetTemplates(String templateName = null)
        {
            BusyWatcher.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.TemplatesLoading;
            new WebServiceResult<MeteringTemplateServiceClient, OspreyLightServiceReference.GetAllMeteringTemplatesCompletedEventArgs>(
                s => s.GetAllMeteringTemplatesAsync(),
                e =>
                {
                    BusyWatcher.RemoveWatch();
                    // A failed call or a null result keeps the previous list and selection.
                    if (ErrorHelper.EnsureExecuteOK(e) && e.Result != null)
                    {
                        // The new collection holds new instances, so the selection setter's
                        // reference check sees a change and reloads the configuration even for a
                        // template with the same name.
                        Templates = new BindableCollection<MeteringTemplates>(e.Result);
                        if (Templates.Any())
                        {
                            if (!String.IsNullOrEmpty(templateName) && Templates.Any(t => t.TemplateName == templateName))
                            {
                                SelectedTemplate = Templates.First(t => t.TemplateName == templateName);
                            }
                            else
                            {
                                SelectedTemplate = Templates.First();
                            }
                        }
                        else
                        {
                            SelectedTemplate = null;
                        }
                    }
                }
            ).BeginExecute(null);
        }
        /// <summary>
        /// Loop state: mustRetry stays true until an import succeeds or fails for a reason other
        /// than a name clash; mustPromptForDelete turns on after the first clash so later passes
        /// show the delete confirmation first.
        /// </summary>
        private IEnumerable<IResult> PerformImport(string filename)
        {
            Exception error = null;
            bool mustRetry = true;
            bool mustPromptForDelete = false;
            TemplateConfirmHandler confirm = new TemplateConfirmHandler();
            TemplatePromptHandler prompt = new TemplatePromptHandler();
            while (mustRetry)
            {
                if (mustPromptForDelete)
                {
                    yield return confirm;
                }

                // Checked on every pass, including the first, before the confirmation has ever
                // been shown, so it depends on the handler's initial state.
                if (confirm.MustDelete)
                {
                    // Single throws unless exactly one loaded template has the clashing name.
                    var configId = Templates.Single(t => t.TemplateName == confirm.CurrentTemplateName).MeteringConfigID;
                    yield return new WebServiceResult<MeteringTemplateServiceClient, AsyncCompletedEventArgs>(s => s.DeleteMeteringTemplateAsync(configId), e =>
                    {
                        error = e.Error;
                        if (error != null)
                        {
                            ErrorHelper.EnsureExecuteOK(error);
                        }
                        else
                        {
                            // Clearing the pending name skips the rename prompt, so the import
                            // retries under the name the file already carries.
                            prompt.CurrentTemplateName = null;
                        }
                    });
                }
                else
                {
                    // Clears the clash error from the previous pass; otherwise the check below
                    // would end the coroutine.
                    error = null;
                }

                if (error == null)
                {
                    // The rename prompt appears only while a clash name is pending and was not
                    // cleared by a delete.
                    if (!string.IsNullOrEmpty(prompt.CurrentTemplateName))
                    {
                        yield return prompt;
                    }

                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = ApplicationStrings.TemplatesImporting;
                    // prompt.NewTemplateName is passed on every attempt, including the first,
                    // before the prompt has been shown.
                    yield return new WebServiceResult<MeteringTemplateServiceClient, OspreyLightServiceReference.ImportMeteringTemplateCompletedEventArgs>(s => s.ImportMeteringTemplateAsync(filename, prompt.NewTemplateName), e =>
                    {
                        BusyWatcher.RemoveWatch();
                        error = e.Error;
                        if (error == null)
                        {
                            mustRetry = false;
                            TelerikWindowManager.Alert(ApplicationStrings.Template_ImportPrompt_Header, string.Format(ApplicationStrings.Template_ImportSuccess_Message, e.Result), ApplicationStrings.OkButton);
                        }
                        else
                        {
                            // A clash is recognised by message text, and the existing name is read
                            // from the message.
                            if (error.Message.Contains("template exists"))
                            {
                                // For a message ending "template exists [Alpha]", the start is
                                // just past '[', and the length drops the final ']', giving
                                // "Alpha". The name must be bracketed at the very end of the
                                // message.
                                int startNameIndex = error.Message.IndexOf('[') + 1;
                                int nameLength = error.Message.Length - startNameIndex - 1;
                                string existingName = error.Message.Substring(startNameIndex, nameLength);
                                prompt.CurrentTemplateName = existingName;
                                // Only the first clash sets the confirm handler's name. Later
                                // clashes, for example when the new name also exists, update only
                                // the prompt.
                                if (!mustPromptForDelete)
                                {
                                    confirm.CurrentTemplateName = prompt.CurrentTemplateName;
                                    mustPromptForDelete = true;
                                }
                            }
                            else
                            {
                                // Any other error ends the loop with a failure alert; error stays
                                // non-null, so the list is not reloaded.
                                mustRetry = false;
                                TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Template_ImportFailure_Message, ApplicationStrings.OkButton);
                            }
                        }
                    });
                }
                else
                {
                    // A failed delete ends the coroutine here without reloading the list.
                    yield break;
                }
            }
            //it doesnt matter if this was an import for an existing-name-force or not. in either case the list needs updating.
            if (!mustRetry && error == null)
            {
                // Reached only after a successful import, since any other way out leaves an error
                // set or returns early.
                GetTemplates();
            }
        }

        private string GetExportFilename()
        {
            string name = SelectedTemplate.TemplateName;
            // The template name plus a space and today's date as yyyy-MM-dd, passed through the
            // sanitiser so it can serve as a file name.
            return FilenameHelper.SanitiseFilename(string.Format("{0} {1}", name, DateTime.Now.ToString("yyyy-MM-dd")));
        }

        void _meterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised for any registry property, not just online state, since the guard is cheap to
            // recompute.
            NotifyOfPropertyChange(() => CanSaveToInstrument);
        }

        #region Overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            GetTemplates();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // Requires the shell's active item to be a WorkspaceViewModel whose detail part is the
            // configuration wrapper.
            _configWrapperVM = (_shellVM.ActiveItem as WorkspaceViewModel).DetailViewPart as ConfigurationWrapperViewModel;

            // Tells the shared wrapper it is editing templates rather than meter point
            // configuration.
            _configWrapperVM.IsMeterPointConfig = false;
        }

        #endregion

    }
}
