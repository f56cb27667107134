/*
 * Holds one GPS fix, a position and altitude plus its reading time, as a data contract whose four
 * properties all serialize.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Runtime.Serialization;

[Serializable]
[DataContract]
public class GpsData
{
    [DataMember]
    public double Latitude { get; set; }

    [DataMember]
    public double Longitude { get; set; }

    [DataMember]
    public double Altitude { get; set; }

    [DataMember]
    public DateTime ReadingTime { get; set; }
}
