using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.DataTables;

/// <summary>
/// Column-oriented billing (energy) readings: index i across all arrays is row i.
/// </summary>
[Serializable]
[DataContract]
public class BillingMeterTable
{
    [DataMember]
    public int[] BillingID;
    [DataMember]
    public int[] MeterPointID;
    [DataMember]
    public DateTime[] Timestamp;
    [DataMember]
    public long[] SampleCount;
    [DataMember]
    public double[] VAhDouble;
    [DataMember]
    public double[] WhDouble;
    [DataMember]
    public double[] VARhDouble;
    /// <summary>The single-precision energies of meter databases older than the double columns (null when the doubles are sent).</summary>
    [DataMember]
    public float[] VAh;
    [DataMember]
    public float[] Wh;

    [Obsolete("Do not use - public only for serialization")]
    public BillingMeterTable()
    {
    }

    public BillingMeterTable(int numRows)
    {
        BillingID = new int[numRows];
        MeterPointID = new int[numRows];
        Timestamp = new DateTime[numRows];
        SampleCount = new long[numRows];
        VAhDouble = new double[numRows];
        WhDouble = new double[numRows];
        VARhDouble = new double[numRows];
    }

    /// <summary>
    /// Returns a table holding only the first numRows rows (this table itself when it already has that many).
    /// </summary>
    public BillingMeterTable TrimToRows(int numRows)
    {
        if (numRows == BillingID.Length)
        {
            return this;
        }

        var trimmed = new BillingMeterTable(numRows);
        Array.Copy(BillingID, trimmed.BillingID, numRows);
        Array.Copy(MeterPointID, trimmed.MeterPointID, numRows);
        Array.Copy(Timestamp, trimmed.Timestamp, numRows);
        Array.Copy(SampleCount, trimmed.SampleCount, numRows);
        Array.Copy(VAhDouble, trimmed.VAhDouble, numRows);
        Array.Copy(WhDouble, trimmed.WhDouble, numRows);
        Array.Copy(VARhDouble, trimmed.VARhDouble, numRows);
        return trimmed;
    }
}
