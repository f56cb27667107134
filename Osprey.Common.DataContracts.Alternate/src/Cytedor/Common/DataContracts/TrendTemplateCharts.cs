/*
 * Holds one chart id and template id pair as a data contract. Each setter stores a new value only
 * when it differs from the current one, and raises a change notification only if the inherited
 * IsNotifying flag is also on.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Properties;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Class that holds Data for TrendTemplateCharts table
    /// </summary>
    public class TrendTemplateCharts : DataContractBase
    {
        #region Fields and Properties
        private int _chartId;
        [DataMember]
        public int ChartId
        {
            get
            {
                return _chartId;
            }
            set
            {
                // Comparing first means that setting the same id again, such as 5 over 5, leaves
                // the field alone and raises no notification.
                if (_chartId != value)
                {
                    _chartId = value;
                    // The lambda gives the property name, so the notification carries ChartId
                    // without a string literal.
                    if (IsNotifying) NotifyOfPropertyChange(() => ChartId);
                }
            }
        }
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
        #endregion Fields and Properties
    }
}
