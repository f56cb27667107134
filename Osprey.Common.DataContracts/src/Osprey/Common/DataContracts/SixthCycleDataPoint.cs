/*
 * Holds one timestamped snapshot of measurements, serialized as a data contract, with each
 * measurement a nullable float so a quantity that is not supplied stays null instead of reading as
 * zero. Most quantities come in channels 1 to 4, some groups add a Total, and the alternate RMS
 * groups cover channels 1 to 3 only. The only member computed from another is the local-time view
 * of the timestamp. Totals, percentages and derived values are stored exactly as the producer sets
 * them.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Osprey.Common.DataContracts;

[Serializable]
[DataContract]
public class SixthCycleDataPoint
{
    #region [ Properties ]

    /// <summary>
    /// Stored as given, with no check or conversion of DateTime.Kind, so the UTC name is a rule the
    /// caller must keep. The local view uses ToLocalTime, which returns a Local-kind value
    /// unchanged and treats an Unspecified one as UTC.
    /// </summary>
    [DataMember]
    public DateTime MeasurementTimestampUtc
    {
        get;
        set;
    }

    //This property added for backwards compatibility - no need to serialize, because it can be computed from the timestamp above
    public DateTime MeasurementTimestampLocal => MeasurementTimestampUtc.ToLocalTime();

    /// <summary>
    /// Nullable like every measurement below; a data point with only some quantities filled
    /// serializes the rest as null.
    /// </summary>
    [DataMember]
    public float? Freq
    {
        get;
        set;
    }

    /// <summary>
    /// VRms1 to VRms4 carry one value per channel, with no total member.
    /// </summary>
    [DataMember]
    public float? VRms1
    {
        get;
        set;
    }

    [DataMember]
    public float? VRms2
    {
        get;
        set;
    }

    [DataMember]
    public float? VRms3
    {
        get;
        set;
    }

    [DataMember]
    public float? VRms4
    {
        get;
        set;
    }

    [DataMember]
    public float? VAvg1
    {
        get;
        set;
    }

    [DataMember]
    public float? VAvg2
    {
        get;
        set;
    }

    [DataMember]
    public float? VAvg3
    {
        get;
        set;
    }

    [DataMember]
    public float? VAvg4
    {
        get;
        set;
    }

    /// <summary>
    /// Percentages are stored, not derived from the VRms group here; nothing keeps the two
    /// consistent.
    /// </summary>
    [DataMember]
    public float? VRmsPct1
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsPct2
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsPct3
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsPct4
    {
        get;
        set;
    }

    /// <summary>
    /// The alternate RMS group stops at channel 3, so code that loops over four channels must not
    /// expect a VRmsAlt4.
    /// </summary>
    [DataMember]
    public float? VRmsAlt1
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsAlt2
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsAlt3
    {
        get;
        set;
    }

    /// <summary>
    /// Same three-channel limit as VRmsAlt1 to VRmsAlt3.
    /// </summary>
    [DataMember]
    public float? VRmsAltPct1
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsAltPct2
    {
        get;
        set;
    }

    [DataMember]
    public float? VRmsAltPct3
    {
        get;
        set;
    }

    /// <summary>
    /// Current groups mirror the voltage ones, channels 1 to 4, with no total.
    /// </summary>
    [DataMember]
    public float? IRms1
    {
        get;
        set;
    }

    [DataMember]
    public float? IRms2
    {
        get;
        set;
    }

    [DataMember]
    public float? IRms3
    {
        get;
        set;
    }

    [DataMember]
    public float? IRms4
    {
        get;
        set;
    }

    [DataMember]
    public float? IAvg1
    {
        get;
        set;
    }

    [DataMember]
    public float? IAvg2
    {
        get;
        set;
    }

    [DataMember]
    public float? IAvg3
    {
        get;
        set;
    }

    [DataMember]
    public float? IAvg4
    {
        get;
        set;
    }

    /// <summary>
    /// IRipple1 to IRipple4 follow the same four-channel pattern.
    /// </summary>
    [DataMember]
    public float? IRipple1
    {
        get;
        set;
    }

    [DataMember]
    public float? IRipple2
    {
        get;
        set;
    }

    [DataMember]
    public float? IRipple3
    {
        get;
        set;
    }

    [DataMember]
    public float? IRipple4
    {
        get;
        set;
    }

    /// <summary>
    /// P1 to P4 are followed by PTotal; the class does not sum the channels, so PTotal holds
    /// whatever the producer set, even if it differs from P1+P2+P3+P4.
    /// </summary>
    [DataMember]
    public float? P1
    {
        get;
        set;
    }

    [DataMember]
    public float? P2
    {
        get;
        set;
    }

    [DataMember]
    public float? P3
    {
        get;
        set;
    }

    [DataMember]
    public float? P4
    {
        get;
        set;
    }

    [DataMember]
    public float? PTotal
    {
        get;
        set;
    }

    /// <summary>
    /// Same four-channels-plus-total layout as the P group.
    /// </summary>
    [DataMember]
    public float? Q1
    {
        get;
        set;
    }

    [DataMember]
    public float? Q2
    {
        get;
        set;
    }

    [DataMember]
    public float? Q3
    {
        get;
        set;
    }

    [DataMember]
    public float? Q4
    {
        get;
        set;
    }

    [DataMember]
    public float? QTotal
    {
        get;
        set;
    }

    /// <summary>
    /// Same layout; no relation to the P and Q values is enforced.
    /// </summary>
    [DataMember]
    public float? S1
    {
        get;
        set;
    }

    [DataMember]
    public float? S2
    {
        get;
        set;
    }

    [DataMember]
    public float? S3
    {
        get;
        set;
    }

    [DataMember]
    public float? S4
    {
        get;
        set;
    }

    [DataMember]
    public float? STotal
    {
        get;
        set;
    }

    /// <summary>
    /// Angle group with a total member, set independently like the other totals.
    /// </summary>
    [DataMember]
    public float? PAngle1
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngle2
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngle3
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngle4
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngleTotal
    {
        get;
        set;
    }

    /// <summary>
    /// Factor group with a total; values are stored only, not computed from the angles here.
    /// </summary>
    [DataMember]
    public float? PFactor1
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactor2
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactor3
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactor4
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactorTotal
    {
        get;
        set;
    }

    /// <summary>
    /// Crest values stop at four channels and, unlike the power groups, have no total.
    /// </summary>
    [DataMember]
    public float? Crest1
    {
        get;
        set;
    }

    [DataMember]
    public float? Crest2
    {
        get;
        set;
    }

    [DataMember]
    public float? Crest3
    {
        get;
        set;
    }

    [DataMember]
    public float? Crest4
    {
        get;
        set;
    }

    /// <summary>
    /// Fundamental magnitude and angle come as separate four-channel groups; pairing VFundMag n
    /// with VFundAngle n is left to whoever reads the data.
    /// </summary>
    [DataMember]
    public float? VFundMag1
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundMag2
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundMag3
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundMag4
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundAngle1
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundAngle2
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundAngle3
    {
        get;
        set;
    }

    [DataMember]
    public float? VFundAngle4
    {
        get;
        set;
    }

    /// <summary>
    /// Same magnitude and angle split for current channels 1 to 4.
    /// </summary>
    [DataMember]
    public float? IFundMag1
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundMag2
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundMag3
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundMag4
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundAngle1
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundAngle2
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundAngle3
    {
        get;
        set;
    }

    [DataMember]
    public float? IFundAngle4
    {
        get;
        set;
    }

    /// <summary>
    /// The fundamental power groups repeat the P, Q and S layout: four channels plus a total each.
    /// </summary>
    [DataMember]
    public float? PFund1
    {
        get;
        set;
    }

    [DataMember]
    public float? PFund2
    {
        get;
        set;
    }

    [DataMember]
    public float? PFund3
    {
        get;
        set;
    }

    [DataMember]
    public float? PFund4
    {
        get;
        set;
    }

    [DataMember]
    public float? PFundTotal
    {
        get;
        set;
    }

    [DataMember]
    public float? QFund1
    {
        get;
        set;
    }

    [DataMember]
    public float? QFund2
    {
        get;
        set;
    }

    [DataMember]
    public float? QFund3
    {
        get;
        set;
    }

    [DataMember]
    public float? QFund4
    {
        get;
        set;
    }

    [DataMember]
    public float? QFundTotal
    {
        get;
        set;
    }

    [DataMember]
    public float? SFund1
    {
        get;
        set;
    }

    [DataMember]
    public float? SFund2
    {
        get;
        set;
    }

    [DataMember]
    public float? SFund3
    {
        get;
        set;
    }

    [DataMember]
    public float? SFund4
    {
        get;
        set;
    }

    [DataMember]
    public float? SFundTotal
    {
        get;
        set;
    }

    /// <summary>
    /// Angle group for the fundamental values, again with a total.
    /// </summary>
    [DataMember]
    public float? PAngleFund1
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngleFund2
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngleFund3
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngleFund4
    {
        get;
        set;
    }

    [DataMember]
    public float? PAngleFundTotal
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactorFund1
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactorFund2
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactorFund3
    {
        get;
        set;
    }

    [DataMember]
    public float? PFactorFund4
    {
        get;
        set;
    }

    /// <summary>
    /// A new member needs [DataMember] to be serialized; without an explicit Order,
    /// DataContractSerializer writes members alphabetically, not in this declaration order.
    /// </summary>
    [DataMember]
    public float? PFactorFundTotal
    {
        get;
        set;
    }

    #endregion
}
