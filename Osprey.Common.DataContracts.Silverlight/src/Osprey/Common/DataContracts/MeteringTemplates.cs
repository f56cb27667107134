/*
 * Holds one metering template record (its id, the id of the metering configuration it points to,
 * name, description, type and type name) as a data contract whose properties each raise change
 * notification. Every setter follows the same pattern: it ignores an unchanged value, stores a new
 * one in its backing field, and notifies only while the base class's IsNotifying is true. Display
 * labels come from DataContractStrings resource keys.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class MeteringTemplates : DataContractBase
    {
        /// <summary>
        /// Fields start at their defaults, meaning zero ids, null strings and the enum's zero
        /// value, and the empty constructor leaves them that way.
        /// </summary>
        private int _templateId;
        private int _meteringConfigId;
        private string _templateName;
        private string _templateDescription;
        private MeteringTemplateTypeEnum _templateType;
        /// <summary>
        /// Kept separate from _templateType, and neither setter updates the other.
        /// </summary>
        private string _templateTypeName;

        public MeteringTemplates()
        {
        }

        [Display(Name = "MeteringTemplates_TemplateId" 
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int TemplateID
        {
            get { return _templateId; }
            set
            {
                if (_templateId != value)
                {
                    _templateId = value;
                    // With notification suspended the new value is still stored, so a listener
                    // that resumes later sees it without having been told of the change.
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TemplateID);
                    }
                }
            }
        }

        /// <summary>
        /// The display key here is MeteringTemplates_ConfigId, not the property name; each
        /// property's label resolves through DataContractStrings.
        /// </summary>
        [Display(Name = "MeteringTemplates_ConfigId" 
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MeteringConfigID
        {
            get { return _meteringConfigId; }
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeteringConfigID);
                    }
                }
            }
        }

        [Display(Name = "MeteringTemplates_TemplateName" 
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                // String != compares text, so assigning an equal but distinct string instance
                // raises no notification.
                if (_templateName != value)
                {
                    _templateName = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TemplateName);
                    }
                }
            }
        }

        [Display(Name = "MeteringTemplates_TemplateDescription" 
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateDescription
        {
            get { return _templateDescription; }
            set
            {
                if (_templateDescription != value)
                {
                    _templateDescription = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TemplateDescription);
                    }
                }
            }
        }

        [Display(Name="MeteringTemplates_TemplateType"
            ,ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public MeteringTemplateTypeEnum TemplateType
        {
            get { return _templateType; }
            set
            {
                // Comparison is on the enum's underlying value; a change here notifies for
                // TemplateType only, never for TemplateTypeName.
                if (_templateType != value)
                {
                    _templateType = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TemplateType);
                    }
                }
            }
        }

        [Display(Name = "MeteringTemplates_TemplateTypeName" 
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateTypeName
        {
            get { return _templateTypeName; }
            set
            {
                if (_templateTypeName != value)
                {
                    _templateTypeName = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TemplateTypeName);
                    }
                }
            }
        }
    }
}
