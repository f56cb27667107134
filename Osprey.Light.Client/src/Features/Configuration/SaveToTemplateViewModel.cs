/*
 * View model for a dialog that edits a template's name and description and hands them back through
 * MeteringTemplate. Save sets IsSuccess and closes, while Cancel only closes, so the caller reads
 * IsSuccess to tell them apart. Because the export is non-shared, each import gets a fresh
 * instance.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework.Validation.Attributes;

namespace Osprey.Light.Client.Features.Configuration
{
    [Export(typeof(SaveToTemplateViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SaveToTemplateViewModel : NotifyDataErrorInfoModel
    {
        private string _name;
        private string _description;
        /// <summary>
        /// Created lazily on first read unless a template was assigned first.
        /// </summary>
        private MeteringTemplates _meteringTemplate;

        public SaveToTemplateViewModel()
        {
            DisplayName = ApplicationStrings.ConfigSaveTemplate_Title;
        }

        [Required]
        [StringLength(50)]
        [InvalidCharacters]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                ValidateNotifyOfPropertyChange(() => Name);
                // CanSave is derived from IsValid, so it is re-announced after each edit that may
                // change validity.
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        [Required]
        [StringLength(500)]
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                ValidateNotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public MeteringTemplates MeteringTemplate
        {
            get
            {
                if (_meteringTemplate == null)
                {
                    _meteringTemplate = new MeteringTemplates();
                }
                
                // Each read copies the current Name and Description onto the template object.
                _meteringTemplate.TemplateName = Name;
                _meteringTemplate.TemplateDescription = Description;
                return _meteringTemplate;
            }
            set
            {
                // Expects a non-null template; assigning through the properties runs their
                // validation and change notifications.
                _meteringTemplate = value;
                Name = _meteringTemplate.TemplateName;
                Description = _meteringTemplate.TemplateDescription;
            }
        }

        public bool CanSave => IsValid;

        public bool IsSuccess { get; set; }

        public void Save()
        {
            // Set before closing so the result is already visible when the dialog closes.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }
}
