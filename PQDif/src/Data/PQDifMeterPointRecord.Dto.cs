/*
 * Holds the data gathered for one meter point: its name, nominal voltage and frequency, wiring
 * topology, instrument details, events and trend series. The constructor sets the defaults and
 * creates every collection and trend, so callers can add data straight away. Trends come in two
 * forms: fixed 3-second and 10-minute series, and further series kept by interval.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Osprey.Common.DataContracts;

namespace PQDif.Data
{
  public class PQDifMeterPointRecord
  {
    public string MeterPointName { get; set; }
    public decimal VoltageLevel { get; set; }
    public decimal Frequency { get; set; }

    public MeterPointTopologyEnum Topology { get; set; }


    public string InstrumentManufacturer { get; set; }
    public string InstrumentType { get; set; }
    public string InstrumentSerialNumber { get; set; }

    public bool CurrentEnabled { get; set; }

    /// <summary>
    /// Null stands for an unset rating, which matches the CurrentEnabled default of false.
    /// </summary>
    public decimal? RatedCurrent { get; set; }

    public DateTime EffectiveFrom { get; set; }

    public List<PQDifEventRecord> Events { get; set; }

    /// <summary>
    /// Keys are interval lengths, so each interval holds at most one trend; starts empty.
    /// </summary>
    public Dictionary<TimeSpan, PQDifTrend> VarTrends { get; set; }
    public Dictionary<TimeSpan, PQDifTrendHarms> VarTrendsHarms { get; set; }

    public PQDifTrend ThreeSecTrend { get; set; }

    public PQDifTrendHarms ThreeSecTrendHarms { get; set; }

    public PQDifTrend TenMinTrend { get; set; }

    public PQDifTrendHarms TenMinTrendHarms { get; set; }

    public double CycleMaxSamplePeriod { get; set; }

    /// <summary>
    /// Setters can later replace any collection, including with null.
    /// </summary>
    public PQDifMeterPointRecord()
    {
      MeterPointName = null;
      VoltageLevel = 0;
      Frequency = 50;

      Topology = MeterPointTopologyEnum.DeltaDelta;


      InstrumentManufacturer = null;
      InstrumentType = null;
      InstrumentSerialNumber = null;

      CurrentEnabled = false;

      RatedCurrent = null;

      Events = new List<PQDifEventRecord>();

      VarTrends = new Dictionary<TimeSpan, PQDifTrend>();
      VarTrendsHarms = new Dictionary<TimeSpan, PQDifTrendHarms>();

      ThreeSecTrend = new PQDifTrend(TimeSpan.FromSeconds(3));

      ThreeSecTrendHarms = new PQDifTrendHarms(TimeSpan.FromSeconds(3));

      TenMinTrend = new PQDifTrend(TimeSpan.FromMinutes(10));

      TenMinTrendHarms = new PQDifTrendHarms(TimeSpan.FromMinutes(10));

      CycleMaxSamplePeriod = 0.100;
    }
  }
}
