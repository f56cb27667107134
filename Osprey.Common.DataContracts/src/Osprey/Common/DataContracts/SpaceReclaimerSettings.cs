/*
 * Settings for reclaiming storage: usage and free-space limits, a check period, deletion scope and
 * memory-full event options, serialized as a data contract and rendered as one text line by
 * ToString.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

[DataContract]
public class SpaceReclaimerSettings
{
    [DataMember]
    public int MaxUsagePercentage
    {
        get;
        set;
    }

    [DataMember]
    public int MinFreeMegaBytes
    {
        get;
        set;
    }

    [DataMember]
    public int CheckPeriodSeconds
    {
        get;
        set;
    }

    [DataMember]
    public bool DeleteCurrentMeterpointsOnly
    {
        get;
        set;
    }

    [DataMember]
    public bool EnableMemFullEvents
    {
        get;
        set;
    }

    [DataMember]
    public int MemEventThreshold
    {
        get;
        set;
    }

    /// <summary>
    /// With every member at its default this returns
    /// MaxUsagePercentage=0;MinFreeMegaBytes=0;CheckPeriodSeconds=0;DeleteCurrentMeterpointsOnly=False;EnableMemFullEvents=False,MemEventThreshold=0.
    /// </summary>
    public override string ToString()
    {
        return $"MaxUsagePercentage={MaxUsagePercentage};MinFreeMegaBytes={MinFreeMegaBytes};CheckPeriodSeconds={CheckPeriodSeconds};DeleteCurrentMeterpointsOnly={DeleteCurrentMeterpointsOnly};EnableMemFullEvents={EnableMemFullEvents},MemEventThreshold={MemEventThreshold}";
    }
}
