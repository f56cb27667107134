/*
 * Holds a trend template's id and name as a data contract. Both setters skip unchanged values.
 * They raise a property change notification only while the inherited IsNotifying flag is set, so
 * turning that flag off lets values be loaded quietly.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Properties;
using Osprey.Light.Strings;
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Class that holds Data for TrendTemplates table
    /// </summary>
    [Serializable]
    [DataContract]
    public class TrendTemplates : DataContractBase
    {
        #region Fields and Properties
        private int _templateId;

        [DataMember]
        public int TemplateId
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
                    if (IsNotifying) NotifyOfPropertyChange(() => TemplateId);
                }
            }
        }
        private string _templateName;

        [DataMember]
        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                // String inequality in C# compares characters, not references, so a new string
                // with the same text raises nothing. Null versus an empty string still counts as a
                // change.
                if (_templateName != value)
                {
                    _templateName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TemplateName);
                }
            }
        }
        #endregion Fields and Properties
    }
}
