/*
 * Holds one metering template record for data-contract serialization: an ID, the ID of a metering
 * configuration, a name, a description, a type enum and a type name. Each property setter compares
 * the new value with its private backing field. Only when they differ and IsNotifying is true does
 * it raise a property change through DataContractBase.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Only the [DataMember] properties go into the data contract, while the private backing fields
    /// below hold the state.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeteringTemplates : DataContractBase
    {
        /// <summary>
        /// Backing fields start at their defaults: 0 for the two IDs, null for the strings and the
        /// enum value 0 for the type.
        /// </summary>
        private int _templateId;
        private int _meteringConfigId;
        private string _templateName;
        private string _templateDescription;
        private MeteringTemplateTypeEnum _templateType;
        private string _templateTypeName;

        /// <summary>
        /// Display names resolve through resource keys in DataContractStrings. The early comparison
        /// means assigning the same ID again raises no notification.
        /// </summary>
        [Display(Name = "MeteringTemplates_TemplateId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int TemplateID
        {
            get
            {
                return _templateId;
            }
            set
            {
                if (_templateId != value)
                {
                    _templateId = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => TemplateID);
                }
            }
        }
        /// <summary>
        /// Only the ID of a metering configuration is stored; this class holds no reference to the
        /// configuration object itself.
        /// </summary>
        [Display(Name = "MeteringTemplates_ConfigId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MeteringConfigID
        {
            get { return _meteringConfigId; }
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => MeteringConfigID);
                }
            }
        }
        [Display(Name = "MeteringTemplates_TemplateName", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                // String inequality here is ordinal and case-sensitive, so changing "a" to "A"
                // notifies, while assigning null to a name that is already null does not.
                if (_templateName != value)
                {
                    _templateName = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => TemplateName);
                }
            }
        }
        [Display(Name = "MeteringTemplates_TemplateDescription", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateDescription
        {
            get { return _templateDescription; }
            set
            {
                if (_templateDescription != value)
                {
                    _templateDescription = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => TemplateDescription);
                }
            }
        }
        /// <summary>
        /// TemplateType and TemplateTypeName are set separately, and nothing here keeps the name in
        /// step with the enum.
        /// </summary>
        [Display(Name = "MeteringTemplates_TemplateType", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public MeteringTemplateTypeEnum TemplateType
        {
            get { return _templateType; }
            set
            {
                if (_templateType != value)
                {
                    _templateType = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => TemplateType);
                }
            }
        }
        [Display(Name = "MeteringTemplates_TemplateTypeName", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string TemplateTypeName
        {
            get { return _templateTypeName; }
            set
            {
                if (_templateTypeName != value)
                {
                    _templateTypeName = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => TemplateTypeName);
                }
            }
        }
    }
}
