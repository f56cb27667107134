/*
 * Names one trend template by id; the id and name raise change notifications while IsNotifying is
 * true.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TrendTemplates : DataContractBase
    {
        private int _templateId;
        private string _templateName;

        [DataMember]
        public int TemplateId
        {
            get { return _templateId; }
            set
            {
                if (_templateId != value)
                {
                    _templateId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TemplateId);
                }
            }
        }

        [DataMember]
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                // String != compares contents, so an equal string from another instance counts as
                // no change, unlike the reference checks in TrendParameters.
                if (_templateName != value)
                {
                    _templateName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TemplateName);
                }
            }
        }
    }
}
