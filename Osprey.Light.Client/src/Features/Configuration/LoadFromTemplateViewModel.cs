/*
 * Shows a dialog that loads metering templates from the web service and lets the user pick one of
 * the current template type. On activation it starts a busy watch and runs GetAllMeteringTemplates
 * asynchronously. The callback keeps only templates whose TemplateType matches
 * MeteringTemplateType and then ends the busy watch. The caller should set MeteringTemplateType
 * before activation, and read IsSuccess and SelectedTemplate after the dialog closes.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Osprey.Light.Client.Features.Configuration
{
	/// <summary>
	/// MEF creates a new instance for each import, so every dialog starts with an empty selection
	/// and IsSuccess false.
	/// </summary>
	[Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class LoadFromTemplateViewModel : NotifyDataErrorInfoModel
    {
		public LoadFromTemplateViewModel()
		{
			this.DisplayName = ApplicationStrings.ConfigSelectFromTemplate_Title;
		}

		[Import]
		public IBusyWatcher BusyWatcher { get; set; }

		private BindableCollection<MeteringTemplates> _templates;
		public BindableCollection<MeteringTemplates> Templates
		{
			get { return this._templates; }
			set
			{
				this._templates= value;
				this.NotifyOfPropertyChange(() => this.Templates);
			}
		}

		private MeteringTemplates _selectedTemplate;
        public MeteringTemplates SelectedTemplate
        {
            get { return this._selectedTemplate; }
            set
            {
                this._selectedTemplate = value;
                this.NotifyOfPropertyChange(() => this.SelectedTemplate);
                // Caliburn uses CanLoad as the guard for the Load action, so it is re-raised here
                // to enable or disable that action.
                this.NotifyOfPropertyChange(() => this.CanLoad);
            }
        }

		public bool CanLoad
		{
			get { return this.SelectedTemplate != null; }
		}


		private string _busyMessage;
		public string BusyMessage
		{
			get { return _busyMessage; }
			set { _busyMessage = value; this.NotifyOfPropertyChange(() => this.BusyMessage); }
		}

		public MeteringTemplateTypeEnum MeteringTemplateType { get; set; }

		public bool IsSuccess { get; set; }

		public void Load()
		{
			// Set before TryClose so the caller can tell a confirmed selection from a cancel.
			this.IsSuccess = true;
			this.TryClose();
		}

		public void Cancel()
		{
			this.TryClose();
		}

		protected override void OnActivate()
		{
			base.OnActivate();

            this.BusyMessage = ApplicationStrings.LoadFromTemplate_Busy_Message;
            // The watch times out after 20000 ms if the callback never calls RemoveWatch.
            this.BusyWatcher.AddWatch(reset: false, timeoutMs: 20000);

            WebServiceResult<List<MeteringTemplates>> results = new WebServiceResult<List<MeteringTemplates>>(s => s.GetAllMeteringTemplates(), e =>
            {
                bool success = ErrorHelper.EnsureExecuteOK(e);
                if (success)
                {
                    // If ErrorHelper.EnsureExecuteOK reports a failure, Templates keeps its
                    // earlier value, which is null on first activation.
                    this.Templates = new BindableCollection<MeteringTemplates>(e.Result.Where(rec => rec.TemplateType == this.MeteringTemplateType));
                }
                // Runs whether or not the call succeeded, so the busy indicator is always cleared
                // once the callback runs.
                this.BusyWatcher.RemoveWatch();
            });
            results.BeginExecute();

		}
	}
}
