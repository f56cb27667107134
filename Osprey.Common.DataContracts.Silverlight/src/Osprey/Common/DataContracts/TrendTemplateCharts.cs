/*
 * Pairs a chart id with the id of the template it belongs to; both ids raise change notifications
 * while IsNotifying is true.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    public class TrendTemplateCharts : DataContractBase
    {
        private int _chartId;
        private int _templateId;

        [DataMember]
        public int ChartId
        {
            get { return _chartId; }
            set
            {
                // Setting an id to its current value is ignored, so no notification fires; a
                // different value is stored before listeners are told.
                if (_chartId != value)
                {
                    _chartId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ChartId);
                }
            }
        }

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
    }
}
