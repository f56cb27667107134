/*
 * A dialog that lists metering templates of one type and records whether the user confirmed a
 * choice. Activation starts an asynchronous fetch of all templates under a busy watch. The
 * callback keeps only the templates whose TemplateType equals MeteringTemplateType, so that
 * property must be set before the dialog is activated. After the dialog closes, the caller reads
 * SelectedTemplate and IsSuccess.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Assets.Resources;
using System.Linq;

namespace Osprey.Light.Client.Features.Configuration
{
    [Export(typeof(LoadFromTemplateViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LoadFromTemplateViewModel : NotifyDataErrorInfoModel
    {
        private BindableCollection<MeteringTemplates> _templates;
        private MeteringTemplates _selectedTemplate;
        private string _busyMessage;

        public LoadFromTemplateViewModel()
        {
            DisplayName = ApplicationStrings.ConfigSelectFromTemplate_Title;
        }

        [Import]
        public IBusyWatcher BusyWatcher { get; set; }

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
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                NotifyOfPropertyChange(() => SelectedTemplate);
                // CanLoad is derived from SelectedTemplate, so it is raised again here to enable
                // or disable the Load action.
                NotifyOfPropertyChange(() => CanLoad);
            }
        }

        public bool CanLoad
        {
            get { return SelectedTemplate != null; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(()=>BusyMessage);
            }
        }

        public MeteringTemplateTypeEnum MeteringTemplateType { get; set; }

        #region Properties

        public bool IsSuccess { get; set; }

        #endregion

        public void Load()
        {
            // IsSuccess is set before closing so the caller sees true; Cancel closes without
            // touching it, so it keeps whatever value it had, false by default.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            BusyMessage = ApplicationStrings.LoadFromTemplate_Busy_Message;
            BusyWatcher.AddWatch(false, 20000);

            // BeginExecute is called with a null context, so the result runs directly rather than
            // as a step of a coroutine.
            new WebServiceResult<MeteringTemplateServiceClient, GetAllMeteringTemplatesCompletedEventArgs>(
                                      s => s.GetAllMeteringTemplatesAsync(),
                                      OnTemplatesLoaded)
                                      .BeginExecute(null);
        }

        private void OnTemplatesLoaded(GetAllMeteringTemplatesCompletedEventArgs e)
        {
            // If the call fails, Templates keeps its previous value, which is null on the first
            // load; the busy watch is removed in either case.
            if (ErrorHelper.EnsureExecuteOK(e))
                Templates = new BindableCollection<MeteringTemplates>(e.Result.Where(rec => rec.TemplateType == MeteringTemplateType));
            BusyWatcher.RemoveWatch();
        }
    }
}
