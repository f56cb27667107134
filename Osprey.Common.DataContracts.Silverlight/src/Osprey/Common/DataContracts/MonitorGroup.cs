/*
 * Names a monitor group and also exposes its numeric id as a MonitorGroupType value; the id and
 * name raise change notifications while IsNotifying is true.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    public class MonitorGroup : DataContractBase
    {
        private int _monitorGroupId;
        private string _monitorGroupName;

        [DataMember]
        public int MonitorGroupId
        {
            get { return _monitorGroupId; }
            set
            {
                if (_monitorGroupId != value)
                {
                    _monitorGroupId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorGroupId);
                }
            }
        }

        [DataMember]
        public string MonitorGroupName
        {
            get { return _monitorGroupName; }
            set
            {
                if (_monitorGroupName != value)
                {
                    _monitorGroupName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorGroupName);
                }
            }
        }

        /// <summary>
        /// Casts the id straight to MonitorGroupType, so an id of 3 yields the enum value 3 whether
        /// or not a member is named for it; it is not a data member, and it raises no notification
        /// of its own when MonitorGroupId changes.
        /// </summary>
        public MonitorGroupType Type
        {
            get { return (MonitorGroupType) _monitorGroupId; }
        }
    }
}
