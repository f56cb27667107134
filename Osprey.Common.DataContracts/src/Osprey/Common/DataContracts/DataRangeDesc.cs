/*
 * Holds a start and end UTC timestamp pair as DataMember properties backed by private fields; each
 * setter writes its field only when the new value differs from the stored one.
 */
#nullable disable
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

public class DataRangeDesc
{
    private System.DateTime EndDateUtcField;

    private System.DateTime StartDateUtcField;

    [DataMember]
    public System.DateTime EndDateUtc
    {
        get
        {
            return EndDateUtcField;
        }
        set
        {
            if (EndDateUtcField != value)
            {
                EndDateUtcField = value;
            }
        }
    }

    [DataMember]
    public System.DateTime StartDateUtc
    {
        get
        {
            return StartDateUtcField;
        }
        set
        {
            if (StartDateUtcField != value)
            {
                StartDateUtcField = value;
            }
        }
    }
}
