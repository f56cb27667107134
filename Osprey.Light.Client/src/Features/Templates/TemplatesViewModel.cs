/*
 * Lets the user browse metering templates from the web service, open one in the configuration
 * editor, and delete, export, import or push it to online instruments. Selecting a template routes
 * it to the matching editor screen inside the configuration wrapper. OnViewAttached takes that
 * wrapper from the shell's active workspace, so the view must be attached before a non-null
 * template is selected. OnActivate reloads the list, and each reload selects a template again.
 * Long service calls raise and clear a shared busy watch with a message. Import runs as a Caliburn
 * coroutine that steps through two dialog handlers and service calls until the import succeeds,
 * fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Interfaces;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Templates
{
    [Export("Templates.Selector", typeof(TemplatesViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TemplatesViewModel : Caliburn.Micro.Screen
    {
        #region Fields

        private MeteringTemplates _selectedTemplate;
        private BindableCollection<MeteringTemplates> _templates;
        private MeterPointRegistry _meterPointRegistry;
        private SaveFileDialog _saveFileDialog;
        private ShellViewModel _shellVM;
        private ConfigurationWrapperViewModel _configWrapperVM;
        private string _fileName;
        private string _busyMessage;

        #endregion Fields

        #region Constructor

        [ImportingConstructor]
        public TemplatesViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry, IOspreyShell shell)
        {
            // The shell is kept as ShellViewModel so that OnViewAttached can reach its ActiveItem.
            _shellVM = shell as ShellViewModel;

            _meterPointRegistry = meterPointRegistry;
            // Any change on the registry re-evaluates CanSaveToInstrument, because that guard
            // depends on HasOnlineMeters.
            _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;

            DisplayName = ApplicationStrings.Templates_Header;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the busy watcher
        /// </summary>
        /// <value>
        /// The busy watcher.
        /// </value>
        [Import]
        public IBusyWatcher BusyWatcher { get; set; }

        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public BindableCollection<MeteringTemplates> Templates
        {
            get
            {
                return _templates;
            }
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
                // Assigning the same template again does nothing, so the editor is not reloaded
                // and no change notices are raised.
                if (_selectedTemplate != value)
                {
                    _selectedTemplate = value;

                    if (_selectedTemplate != null)
                    {
                        // Relies on _configWrapperVM having been set in OnViewAttached, and builds
                        // the editor tab title from the template name.
                        _configWrapperVM.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, SelectedTemplate.TemplateName);

                        // Only the two handled types switch the editor and fetch the template's
                        // configuration; any other type only renames the tab.
                        switch (SelectedTemplate.TemplateType)
                        {
                            case MeteringTemplateTypeEnum.ImpedoDuoVectoII:
                                _configWrapperVM.ActivateItem(_configWrapperVM.NextGenVM);
                                _configWrapperVM.NextGenVM.FetchTemplateConfig(SelectedTemplate);
                                break;

                            case MeteringTemplateTypeEnum.VectoGraph:
                                _configWrapperVM.ActivateItem(_configWrapperVM.VectoGraphVM);
                                _configWrapperVM.VectoGraphVM.FetchTemplateConfig(SelectedTemplate);
                                break;
                        }
                    }

                    // The guards are raised again here because every one of them except CanImport
                    // depends on whether a template is selected.
                    NotifyOfPropertyChange(() => SelectedTemplate);
                    NotifyOfPropertyChange(() => CanDelete);
                    NotifyOfPropertyChange(() => CanExport);
                    NotifyOfPropertyChange(() => CanImport);
                    NotifyOfPropertyChange(() => CanSaveToInstrument);
                }
            }
        }

        public bool CanDelete
        {
            get
            {
                return SelectedTemplate != null;
            }
        }

        public bool CanExport
        {
            get
            {
                return SelectedTemplate != null;
            }
        }

        public bool CanImport
        {
            get
            {
                return true;
            }
        }

        public bool CanSaveToInstrument
        {
            get
            {
                // Pushing to instruments is offered only for ImpedoDuoVectoII templates and only
                // while the registry reports online meters, which matches the type
                // SaveToInstrument sends.
                return SelectedTemplate != null && _meterPointRegistry.HasOnlineMeters && SelectedTemplate.TemplateType == MeteringTemplateTypeEnum.ImpedoDuoVectoII;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void Delete()
        {
            // Deletes the selected template after confirmation, then reloads the list, which
            // selects the first remaining template.
            RadWindow.Confirm(ApplicationStrings.TemplatesConfirmDelete, (sender, args) =>
            {
                // Deletion proceeds only when the dialog result is explicitly true, so a cancelled
                // or closed dialog keeps the template.
                if (args.DialogResult.HasValue && args.DialogResult.Value)
                {
                    new WebServiceResult(s => s.DeleteMeteringTemplate(SelectedTemplate.MeteringConfigID), e =>
                        {
                            ErrorHelper.EnsureExecuteOK(e);
                            // The reload runs whatever EnsureExecuteOK returns, so the list is
                            // refreshed after a failed delete too.
                            GetTemplates();
                        }).BeginExecute();
                }
            });
        }

        public void SaveToInstrument()
        {
            var tmw = new TelerikWindowManager();
            // The dialog view model comes from the container, and its Deactivated event is the
            // only place where the user's choice is read.
            var viewModel = IoC.Get<SaveToInstrumentViewModel>();
            viewModel.TemplateName = SelectedTemplate.TemplateName;

            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    // Only the meters the user ticked in the dialog are sent, and their count
                    // appears in the success alert.
                    var meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();

                    //save
                    new WebServiceResult(s => s.SaveConfigTemplateToInstruments(meterIds, SelectedTemplate.TemplateName, MeteringTemplateTypeEnum.ImpedoDuoVectoII),
                        e =>
                        {
                            if (ErrorHelper.EnsureExecuteOK(e))
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format(ApplicationStrings.Template_SaveInstrument_Success, SelectedTemplate.TemplateName, meterIds.Count),
                                    ApplicationStrings.OkButton);
                            }
                        }).BeginExecute();
                }
            };
            // The handler is attached before ShowDialog, so closing the dialog triggers the save.
            tmw.ShowDialog(viewModel);
        }

        public void Export()
        {
            // GetExportFilename reads SelectedTemplate, so Export relies on CanExport having
            // required a selection.
            var filename = GetExportFilename();

            _saveFileDialog = new SaveFileDialog
            {
                FileName = filename,
                DefaultExt = ".tmpl",
                Filter = "Template File|*.tmpl|All Files|"
            };

            var result = _saveFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                _fileName = filename;

                // The chosen file is opened only to read its full path from the stream's Name. The
                // stream is closed at once, and that path goes to the export call.
                using (var stream = (System.IO.FileStream)_saveFileDialog.OpenFile())
                {
                    _fileName = stream.Name;
                }

                // The busy watch has a 20000 ms timeout and is removed in the callback whatever
                // the outcome.
                BusyWatcher.AddWatch(timeoutMs: 20000);
                BusyMessage = ApplicationStrings.TemplatesExporting;
                new WebServiceResult(a => a.ExportMeteringTemplate(SelectedTemplate.TemplateName, _fileName, SelectedTemplate.TemplateType),
                    e =>
                    {
                        BusyWatcher.RemoveWatch();

                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Template_ExportSuccess_Title, string.Format(ApplicationStrings.Template_ExportSuccess_Message, SelectedTemplate.TemplateName),
                                ApplicationStrings.OkButton);
                        }
                    }).BeginExecute();
            }
        }

        public void Import()
        {
            // Only .tmpl files can be picked, and the chosen path is handed to the PerformImport
            // coroutine.
            var dialog = new OpenFileDialog()
            {
                Filter = "Exported Template Files (.tmpl)|*.tmpl",
                FilterIndex = 1
            };

            var result = dialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                var filename = dialog.FileName;
                PerformImport(filename).Run();
            }
        }

        /// <summary>
        /// Loads every template and replaces the collection. It then selects the template named
        /// templateName if there is one, otherwise the first, or null when the list is empty. For
        /// example, with templates "A" and "B", templateName "B" selects B, while "C" selects A.
        /// </summary>
        public void GetTemplates(string templateName = null)
        {
            BusyWatcher.AddWatch(timeoutMs: 20000);
            BusyMessage = ApplicationStrings.TemplatesLoading;
            new WebServiceResult<List<MeteringTemplates>>(a => a.GetAllMeteringTemplates(),
                e =>
                {
                    BusyWatcher.RemoveWatch();

                    // On an error or a null result, the old list and selection stay as they were.
                    if (ErrorHelper.EnsureExecuteOK(e) && e.Result != null)
                    {
                        Templates = new BindableCollection<MeteringTemplates>(e.Result);

                        if (Templates.Any())
                        {
                            if (!string.IsNullOrEmpty(templateName) && Templates.Any(t => t.TemplateName == templateName))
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
                }).BeginExecute();
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Retry loop for import. When the server reports a name clash, the first retry asks
        /// whether to delete the existing template. If the user declines, they are asked for a new
        /// name instead. The loop ends on success, on any other failure, on a failed delete, or
        /// when the rename prompt is cancelled.
        /// </summary>
        private IEnumerable<IResult> PerformImport(string filename)
        {
            // error carries the outcome of the last delete or import callback between yields.
            // mustRetry ends the loop, and mustPromptForDelete turns on the delete question after
            // the first name clash.
            Exception error = null;
            var mustRetry = true;
            var mustPromptForDelete = false;
            // Both handlers live across passes, so their names and the MustDelete choice carry
            // over from one retry to the next.
            var confirm = new TemplateConfirmHandler();
            var prompt = new TemplatePromptHandler();

            while (mustRetry)
            {
                // mustPromptForDelete is never reset, so after the first clash the delete question
                // is asked on every pass, still naming the first clashing template.
                if (mustPromptForDelete)
                {
                    yield return confirm;
                }

                if (confirm.MustDelete)
                {
                    // Single needs exactly one loaded template with that name and throws if there
                    // are none or several.
                    var configId = Templates.Single(t => t.TemplateName == confirm.CurrentTemplateName).MeteringConfigID;
                    yield return new WebServiceResult(s => s.DeleteMeteringTemplate(configId),
                        e =>
                        {
                            error = e.Error;
                            if (error != null)
                            {
                                ErrorHelper.EnsureExecuteOK(error);
                            }
                            else
                            {
                                // Clearing the name skips the rename prompt, so the import is
                                // retried straight away with prompt.NewTemplateName, which is
                                // still null unless a new name was entered on an earlier pass.
                                prompt.CurrentTemplateName = null;
                            }
                        });
                }
                else
                {
                    // This clears the clash error left by the previous import callback; without
                    // it, the check below would end the loop.
                    error = null;
                }

                // A failed delete ends the coroutine without retrying the import.
                if (error != null)
                    yield break;

                // The rename prompt appears only while a clashing name is known, and cancelling it
                // stops the coroutine.
                if (!string.IsNullOrEmpty(prompt.CurrentTemplateName))
                {
                    yield return prompt;
                }

                BusyWatcher.AddWatch(timeoutMs: 20000);
                BusyMessage = ApplicationStrings.TemplatesImporting;
                // The import call uses the rename result, which is null until the user has typed a
                // new name.
                yield return new WebServiceResult<string>(a => a.ImportMeteringTemplate(filename, prompt.NewTemplateName),
                    e =>
                        {
                            BusyWatcher.RemoveWatch();
                            error = e.Error as Exception;

                            if (error == null)
                            {
                                mustRetry = false;
                                TelerikWindowManager.Alert(ApplicationStrings.Template_ImportPrompt_Header, string.Format(ApplicationStrings.Template_ImportSuccess_Message, e.Result),
                                    ApplicationStrings.OkButton);
                            }
                            else if (error.Message.Contains("template exists"))
                            {
                                // The clashing name is read between the first '[' and the
                                // message's last character. For example, "template exists [Abc]"
                                // has length 21 with '[' at 16, which gives start 17, count 3 and
                                // the name "Abc".
                                var start = error.Message.IndexOf('[') + 1;
                                var count = error.Message.Length - start - 1;
                                prompt.CurrentTemplateName = error.Message.Substring(start, count);

                                // Only the first clash turns on the delete question; later clashes
                                // update only the rename prompt's name.
                                if (!mustPromptForDelete)
                                {
                                    confirm.CurrentTemplateName = prompt.CurrentTemplateName;
                                    mustPromptForDelete = true;
                                }
                            }
                            else
                            {
                                mustRetry = false;
                                TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Template_ImportFailure_Message,
                                    ApplicationStrings.OkButton);
                            }
                        });

                // The list is reloaded only after a successful import; other failures end the loop
                // without a refresh.
                if (!mustRetry && error == null)
                {
                    GetTemplates();
                }
            }
        }

        private string GetExportFilename()
        {
            var templateName = SelectedTemplate.TemplateName;

            // A template named "Main" yields "Main", a space and the local date in yyyy-MM-dd
            // form, which then passes through SanitiseFilename.
            return FilenameHelper.SanitiseFilename(string.Format("{0} {1}", templateName, DateTime.Now.ToString("yyyy-MM-dd")));
        }

        #endregion Private Methods

        #region Callbacks

        void _meterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanSaveToInstrument);
        }

        #endregion Callbacks

        #region Overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            // The list is fetched again on every activation, and the reload selects the first
            // template.
            GetTemplates();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // Takes the configuration wrapper from the shell's active workspace, which requires
            // that workspace to be a WorkspaceViewModel whose detail part is a
            // ConfigurationWrapperViewModel.
            _configWrapperVM = (_shellVM.ActiveItem as WorkspaceViewModel).DetailViewPart as ConfigurationWrapperViewModel;
            _configWrapperVM.IsMeterPointConfig = false;
        }

        #endregion Overrides
    }

    // used for PerformImport coroutine
    public class TemplatePromptHandler : IResult
    {
        #region IResult Members

        public event EventHandler<ResultCompletionEventArgs> Completed;
        public string CurrentTemplateName { get; set; }
        public string NewTemplateName { get; set; }

        /// <summary>
        /// Shows a name prompt prefilled with the clashing name plus " - Copy" (for example "Abc -
        /// Copy") and stores the entered text in NewTemplateName for the next import call.
        /// </summary>
        public void Execute(CoroutineExecutionContext context)
        {
            TelerikWindowManager.Prompt(ApplicationStrings.Template_ImportPrompt_Header,
                string.Format(ApplicationStrings.Template_ImportPrompt_Content, CurrentTemplateName),
                string.Format("{0} - Copy", CurrentTemplateName),
                result =>
                {
                    NewTemplateName = result;
                    // A null result means the prompt was cancelled, which ends the import.
                    Completed(this, new ResultCompletionEventArgs { WasCancelled = result == null });
                });
        }

        #endregion IResult Members
    }

    // used for PerformImport coroutine
    public class TemplateConfirmHandler : IResult
    {
        #region IResult Members

        public event EventHandler<ResultCompletionEventArgs> Completed;
        public bool MustDelete { get; set; }
        public string CurrentTemplateName { get; set; }

        /// <summary>
        /// Both answers complete the result without cancelling, so the coroutine always continues,
        /// and MustDelete tells PerformImport which branch to take.
        /// </summary>
        public void Execute(CoroutineExecutionContext context)
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Template_ImportPrompt_Header, string.Format(ApplicationStrings.Template_ImportConfirm_Header, CurrentTemplateName),
                () => { MustDelete = true; Completed(this, new ResultCompletionEventArgs()); },
                () => { MustDelete = false; Completed(this, new ResultCompletionEventArgs()); });
        }

        #endregion IResult Members
    }
}
