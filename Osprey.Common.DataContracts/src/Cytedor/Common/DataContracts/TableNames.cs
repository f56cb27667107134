/*
 * Holds one table name as a data contract whose setter raises a change notification through
 * DataContractBase when IsNotifying is on.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [System.Serializable]
    [DataContract]
    public class TableNames : DataContractBase
    {
        private string _name;

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // The comparison is by reference, so a new string with the same text still counts
                // as a change.
                if ((object)_name != (object)value)
                {
                    _name = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Name);
                }
            }
        }
    }
}
