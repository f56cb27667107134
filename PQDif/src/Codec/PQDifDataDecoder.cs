/*
 * Turns a parsed container into meter point records, one for each data source of the measure type,
 * and fills each with events, waveforms and trends decoded from its observations. Decode sets the
 * fixed attributes of a meter point first, then passes every observation to HandleObservation
 * together with the monitor settings block it belongs to. HandleObservation builds one event and
 * works out its monitor, times, triggers and thresholds, then sends waveform channels to
 * HandleWaveform and value log or phasor channels to HandleTrend. HandleTrend picks a trend by
 * period and writes each series through a setter delegate chosen by GetTrendColumnSetter or
 * GetTrendHarmColumnSetter. The meter point record is shared and changed in place by every
 * observation of its source, so trends, the current flag and the event list build up across calls.
 * FinalizeEvent runs last on each kept event and works out its pre and post windows from the data
 * already stored on it.
 */
using Osprey.Common.DataContracts;

using PQDif.Data;
using PQDif.Logical;
using PQDif.Tag;
using PQDif.Util;

using System;
using System.Collections.Generic;
using System.Linq;

namespace PQDif.Codec
{
  /// <summary>
  /// Turns a parsed container into one meter point record per measuring data source, with its
  /// events, waveforms and trends attached.
  /// </summary>
  public static class PQDifDataDecoder
  {
    /// <summary>
    /// Ten-minute trend timestamps are snapped to this grid, so samples that are a little early or
    /// late share one record.
    /// </summary>
    private static readonly TimeSpan TenMinRoundingInterval = new TimeSpan(0, 10, 0);

    /// <summary>
    /// Returns an empty list when no data source is of the measure type; other data source types
    /// are skipped entirely.
    /// </summary>
    public static List<PQDifMeterPointRecord> Decode(PQDifContainerRecord container)
    {
      // The list grows in the same order as the data sources in the container, so callers can
      // match records to sources by position. When no source matches, the empty list is returned
      // as is.
      List<PQDifMeterPointRecord> result = new List<PQDifMeterPointRecord>();

      // Data sources of every type are visited, but the type test below filters them. A container
      // with several measure sources gives one meter point for each, in container order.
      foreach (PQDifDataSourceRecord dataSourceRecord in container.TagRecDataSource)
      {
        // Only measuring data sources become meter points.
        if (dataSourceRecord.TagDataSourceTypeID.Equals(PQDifTagOptions.AllOptions.TagDataSourceTypeIDOptions.ID_DS_TYPE_MEASURE))
        {
          // Fields that are not assigned below keep whatever the record's own initialisation gives
          // them. The frequency pass further down treats a Frequency of 0 as not yet set.
          PQDifMeterPointRecord meterPoint = new PQDifMeterPointRecord();
          // The data source name is copied as given; nothing here checks it for null or
          // uniqueness, so two sources with one name give two records with that name.
          meterPoint.MeterPointName = dataSourceRecord.TagNameDS;
          // The topology is worked out by a helper from the whole data source record, and
          // GetVoltageLevel on the next line reads it to choose its scaling factor.
          meterPoint.Topology = PQDifUtil.GetTopology(dataSourceRecord);
          // Topology must be set before this call, because the voltage level divides by a factor
          // that depends on it.
          meterPoint.VoltageLevel = GetVoltageLevel(meterPoint, dataSourceRecord.TagOneChannelDefn);
          // The rated current comes from the first nonzero current nominal, or stays null when
          // there is none, so a voltage-only source has no rated current rather than 0.
          meterPoint.RatedCurrent = GetRatedCurrent(meterPoint, dataSourceRecord.TagOneChannelDefn);
          // The vendor and equipment identifiers are copied unchanged into the manufacturer and
          // type fields.
          meterPoint.InstrumentManufacturer = dataSourceRecord.TagVendorID;
          meterPoint.InstrumentType = dataSourceRecord.TagEquipmentID;
          // This effective time is also the fallback that HandleObservation gives events whose
          // monitor settings block is missing.
          meterPoint.EffectiveFrom = dataSourceRecord.TagEffective;
          // The serial number is taken from the model number field of the custom source info, and
          // only when that block is present.
          if (dataSourceRecord.TagCustomSourceInfo != null)
          {
            // When the custom source info block is absent, the serial number keeps its default.
            meterPoint.InstrumentSerialNumber = dataSourceRecord.TagCustomSourceInfo.TagInstrumentModelNumber;
          }

          // The record is added before its observations are handled, and the handlers fill it in
          // place.
          result.Add(meterPoint);

          // The first monitor settings that carry a nominal frequency win; later settings do not
          // override it.
          foreach (PQDifMonitorSettingsObservations monSetObs in dataSourceRecord.MonitorSettingsObservations)
          {
            // The frequency test comes first, so once a block has set a nonzero frequency no later
            // block is examined. A block with null settings is skipped, and the next block can
            // still supply the value.
            if ((meterPoint.Frequency == 0) && (monSetObs.TagRecMonitorSettings != null))
            {
              // A settings block without a nominal frequency leaves Frequency at 0 and lets a
              // later block fill it. If no block carries one, the meter point ends with a
              // frequency of 0.
              if (monSetObs.TagRecMonitorSettings.TagNominalFrequency.HasValue)
              {
                // The nominal is converted to decimal exactly as stored; no rounding or range
                // check is applied, so a nominal of 50 is kept as 50.
                meterPoint.Frequency = ((decimal)monSetObs.TagRecMonitorSettings.TagNominalFrequency.Value);
              }
            }
          }

          // One-based position of the monitor settings block; it is written into the trigger type
          // text of events whose monitor comes from the category.
          int monSetObsCount = 1;

          // The frequency pass above runs over all settings first, so every observation sees the
          // final frequency.
          foreach (PQDifMonitorSettingsObservations monSetObs in dataSourceRecord.MonitorSettingsObservations)
          {
            // Every observation under one settings block gets that same block and count. A block
            // whose settings are null still has its observations handled, and HandleObservation
            // then takes its effective time from the meter point.
            foreach (PQDifObservationRecord observation in monSetObs.TagRecObservation)
            {
              // The meter point is passed by reference, so anything HandleObservation adds to it
              // (events, trends, the current flag) shows at once in the record already placed in
              // the result list.
              HandleObservation(container, meterPoint, monSetObs.TagRecMonitorSettings, monSetObsCount, observation);
            }

            // The count moves on once for each block, after all of that block's observations. For
            // example, observations under the second block all get the trigger type text
            // monSetObsCount=2 when their monitor is not found from the channel identifier.
            monSetObsCount++;
          }
        }
      }

      // Each record in the list has been filled in place by the calls above, so nothing more needs
      // doing here.
      return result;
    }

    /// <summary>
    /// Returns the nominal voltage from the first voltage series that has a nonzero nominal,
    /// rounded to whole volts, or 0 if none has one.
    /// </summary>
    static decimal GetVoltageLevel(PQDifMeterPointRecord meterPoint, List<PQDifChannelDefinitionRecord> channelDefinitions)
    {
      // The channel definitions are scanned in the order they are stored, and the first usable
      // voltage nominal ends the method. Moving channels around in the source can therefore change
      // the voltage level.
      foreach (PQDifChannelDefinitionRecord channelDefinition in channelDefinitions)
      {
        // Current, power and other measured quantities are passed over here, even when their
        // series carry nominals.
        if (channelDefinition.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE)
        {
          // Series within one voltage channel are tried in order, so a later series is read only
          // when the earlier ones have no nominal or a zero nominal.
          foreach (PQDifSeriesDefinitionRecord seriesDefinition in channelDefinition.TagOneSeriesDefn)
          {
            // A series without any nominal is skipped, and the scan goes on to the next series and
            // then the next channel.
            if (seriesDefinition.TagSeriesNominalQuantity != null)
            {
              // A nominal of exactly 0 counts as missing, so the scan continues. That is why the
              // method can return 0 only when nothing usable was found.
              if (seriesDefinition.TagSeriesNominalQuantity != 0)
              {
                // Delta nominals are line-to-line and used as given, while other topologies are
                // divided by 1/sqrt(3), as the encoder writes them. For example, a star nominal of
                // 230 gives about 398.
                double sqrtFactor = (meterPoint.Topology == MeterPointTopologyEnum.Delta || meterPoint.Topology == MeterPointTopologyEnum.DeltaPhaseCurrent) ? 1 : 1 / PQDifMath.Sqrt3;

                // For waveform channels the factor also gets sqrt(2). For example, a delta waveform
                // nominal of 325 gives 325/1.414, about 230.
                if ((channelDefinition.TagQuantityTypeID != null) && (channelDefinition.TagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM)))
                {
                  // The two factors multiply. For example, a star waveform channel gives (1/1.732)
                  // × 1.414, about 0.8165, so a nominal of 325 becomes 325 / 0.8165, about 398.
                  sqrtFactor *= PQDifMath.Sqrt2;
                }

                // Math.Round uses banker's rounding by default, so an exact .5 goes to the even
                // whole number.
                return (decimal)Math.Round((seriesDefinition.TagSeriesNominalQuantity.Value / sqrtFactor));
              }
            }
          }
        }
      }

      // Zero means no usable voltage nominal was found.
      return 0;
    }

    /// <summary>
    /// Returns the first nonzero nominal of any current series, unscaled, or null when there is
    /// none.
    /// </summary>
    static decimal? GetRatedCurrent(PQDifMeterPointRecord meterPoint, List<PQDifChannelDefinitionRecord> channelDefinitions)
    {
      // Channels are visited in stored order, and the first matching series of the first current
      // channel with a usable nominal wins.
      foreach (PQDifChannelDefinitionRecord channelDefinition in channelDefinitions)
      {
        // The series loop runs for every channel and the quantity test sits inside it, so
        // non-current channels are walked through but give nothing.
        foreach (PQDifSeriesDefinitionRecord seriesDefinition in channelDefinition.TagOneSeriesDefn)
        {
          // Only channels measuring current count; power channels are not used here, even though
          // HandleObservation treats them as a sign that current is present.
          if (channelDefinition.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT)
          {
            if (seriesDefinition.TagSeriesNominalQuantity != null)
            {
              // As in GetVoltageLevel, a zero nominal counts as missing, and later series and
              // channels are still tried.
              if (seriesDefinition.TagSeriesNominalQuantity != 0)
              {
                // No topology or waveform scaling is applied, unlike the voltage level, so a
                // nominal of 5 is returned as 5.
                return ((decimal)seriesDefinition.TagSeriesNominalQuantity.Value);
              }
            }
          }
        }
      }

      // Null, rather than 0, means no current nominal, which differs from GetVoltageLevel. Callers
      // must tell a missing rating apart from a rating of zero.
      return null;
    }

    /// <summary>
    /// Builds one event from an observation. The event is kept only if it ends up with data or a
    /// known monitor.
    /// </summary>
    static void HandleObservation(PQDifContainerRecord container, PQDifMeterPointRecord meterPoint, PQDifMonitorSettingsRecord monitorSettings, int monSetObsCount, PQDifObservationRecord observation)
    {
      // Everything not set below keeps the event record's defaults. Later steps depend on these
      // defaults: Monitor starting as unknown and EndTimestamp starting at DateTime.MinValue.
      PQDifEventRecord eventRec = new PQDifEventRecord();
      eventRec.Name = observation.TagObservationName;
      // Category must be assigned before GetMonitorFromCategory is called further down, because
      // that call reads it from the same record.
      eventRec.Category = observation.TagDisturbanceCategoryID;

      // The monitor type comes first from the identifier of the magnitude-duration-time channel,
      // when it parses as a Monitors name.
      PQDifChannelInstanceRecord magDurTimeChannelInstance = observation.TagOneChannelInst.FirstOrDefault(x => (x.TagChannelDefn != null) && (x.TagChannelDefn.TagQuantityTypeID == PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_MAGDURTIME));
      if (magDurTimeChannelInstance != null)
      {
        if (magDurTimeChannelInstance.TagChannelDefn != null)
        {
          // With no identifier, the explicit route is dropped and the fallback chain below decides
          // the monitor.
          if (magDurTimeChannelInstance.TagChannelDefn.TagOtherChannelIdentifier != null)
          {
            Monitors monitorId;

            // TryParse is case-sensitive here, and an identifier that does not match leaves
            // Monitor as unknown.
            if (Enum.TryParse<Monitors>(magDurTimeChannelInstance.TagChannelDefn.TagOtherChannelIdentifier, out monitorId))
            {
              // An identifier that parses to the unknown member leaves the monitor unknown, so the
              // fallback chain still runs for it.
              eventRec.Monitor = monitorId;
            }
          }
        }
      }

      // Fallback chain: category first, then periodic trigger methods, then an external trigger.
      // Each step runs only while the monitor is still unknown.
      if (eventRec.Monitor == Monitors.Unknown)
      {
        // The monitor derived from the category can itself be unknown, which is what the two
        // checks below look for.
        eventRec.Monitor = eventRec.GetMonitorFromCategory();

        // The trigger type records which settings block produced the event, which lets
        // category-derived events be told apart from explicitly identified ones.
        eventRec.TriggerType = "monSetObsCount=" + monSetObsCount.ToString();

        // Both periodic trigger methods lead to the same monitor. Nothing else about the
        // observation is checked.
        if (eventRec.Monitor == Monitors.Unknown)
        {
          if ((observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_PERIODIC) ||
              (observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_PERIODIC_STATS))

          {
            // The event is most likely to be a power quality event, since it samples based on time
            eventRec.Monitor = Monitors.PowerQuality;
          }
        }

        // The monitor is read again here, so a monitor already chosen from the category or a
        // periodic trigger is not replaced by the external-trigger rule.
        if (eventRec.Monitor == Monitors.Unknown)
        {
          // An externally triggered observation is given this monitor only after both earlier
          // steps have failed.
          if (observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_EXTERNAL)
          {
            // External triggers with no other hint are treated as wireless fault events.
            eventRec.Monitor = Monitors.WirelessFault;
          }
        }

      }
      else
      {
        // For explicitly identified monitors the trigger type is the monitor's name.
        eventRec.TriggerType = eventRec.Monitor.ToString();
      }

      // Settings effective time takes priority; without settings the data source's effective time
      // is used.
      if (monitorSettings != null)
      {
        // The settings block's own effective time is used even when it differs from the data
        // source's effective time.
        eventRec.EffectiveFrom = monitorSettings.TagEffective;
      }
      else
      {
        eventRec.EffectiveFrom = meterPoint.EffectiveFrom;
      }

      // The trigger time is preferred over the observation start as the event start.
      if (observation.TagTimeTriggered != null)
      {
        // The trigger time is used when it is present, whether it comes before or after
        // TagTimeStart.
        eventRec.StartTimestamp = observation.TagTimeTriggered.Value;
      }
      else
      {
        // Without a trigger time the observation start is used, so every event gets a start from
        // one of the two sources.
        eventRec.StartTimestamp = observation.TagTimeStart;
      }

      // A characteristic duration gives the end directly. Otherwise the magnitude-duration-time
      // channel is searched for a single duration value.
      if (observation.TagCharactDuration.HasValue)
      {
        // The characteristic duration goes through the same duration helper as trend periods. When
        // it is present, the magnitude-duration-time channel is not consulted at all.
        eventRec.Duration = PQDifMath.GetDuration(observation.TagCharactDuration.Value);
        // The end is taken from start plus duration, so an event with a trigger time is measured
        // from the trigger rather than from the observation start.
        eventRec.EndTimestamp = eventRec.StartTimestamp + eventRec.Duration;
      }
      else
      {
        // The match requires exactly three series, a duration type at index 2 holding one double,
        // so the indexing below stays in range for the duration. The magnitude at index 1 is read
        // without the same checks.
        PQDifChannelInstanceRecord durChannelInstance = observation.TagOneChannelInst.FirstOrDefault(x => (x.TagChannelDefn.TagQuantityTypeID == PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_MAGDURTIME) &&
          (x.TagSeriesInstances.Count == 3) && (x.TagSeriesInstances[2].TagOneSeriesDefn.TagValueTypeID == PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_DURATION) &&
          (x.TagSeriesInstances[2].ResolvedValues.Count == 1) && (x.TagSeriesInstances[2].ResolvedValues[0] is double));

        if (durChannelInstance != null)
        {
          // The cast holds because the predicate has already required the single value to be a
          // boxed double.
          eventRec.Duration = PQDifMath.GetDuration((double)durChannelInstance.TagSeriesInstances[2].ResolvedValues[0]);
          // The end is derived from the same start chosen above, just as in the characteristic
          // duration branch.
          eventRec.EndTimestamp = eventRec.StartTimestamp + eventRec.Duration;

          // "as double?" yields null for any non-double value, which skips the magnitude without
          // throwing.
          double? magnitude = durChannelInstance.TagSeriesInstances[1].ResolvedValues[0] as double?;

          // Magnitude is recorded only on this route; events whose duration comes from the
          // characteristic value get neither bound set.
          if (magnitude.HasValue)
          {
            // The helper may return null, in which case neither bound is set; both comparisons are
            // written explicitly so null matches neither branch.
            if (PQDifUtil.MonitorMagIsLowerLimit(observation.TagDisturbanceCategoryID) == true)
            {
              // A lower-limit category stores the magnitude as the minimum, such as the depth of a
              // dip.
              eventRec.MinMagnitude = magnitude;
            }
            else if (PQDifUtil.MonitorMagIsLowerLimit(observation.TagDisturbanceCategoryID) == false)
            {
              // A category that is not a lower limit stores it as the maximum instead.
              eventRec.MaxMagnitude = magnitude;
            }
          }

        }
      }

      // With no duration found, the event is treated as instantaneous, so the end equals the start
      // and the duration is zero.
      if (eventRec.EndTimestamp == DateTime.MinValue)
      {
        // The duration is reset along with the end, so later pre and post clamping in
        // FinalizeEvent works against zero.
        eventRec.Duration = TimeSpan.FromSeconds(0);
        eventRec.EndTimestamp = eventRec.StartTimestamp;
      }

      // A missing trigger list leaves every channel trigger flag at its default.
      if (observation.TagChannelTrigger != null)
      {
        // Null entries in the trigger list are skipped.
        foreach (PQDifChannelInstanceRecord chanInst in observation.TagChannelTrigger.Where(ci => ci != null))
        {
          // Phases that map to a standard channel index mark that trigger directly.
          int channelIndex = PQDifUtil.GetChannelIndex(chanInst.TagChannelDefn.TagPhaseID);
          // Any non-negative index is used directly, so it has to lie inside the ChannelTriggers
          // array as the event record sizes it.
          if (channelIndex > -1) { 
            // Several instances on the same phase just set the same flag again.
            eventRec.ChannelTriggers[channelIndex] = true;
          } else if (eventRec.Monitor == Monitors.WirelessFault && chanInst.TagChannelDefn.TagPhaseID >= PQDifTagOptions.AllOptions.TagPhaseIDOption.ID_PHASE_GENERAL_1 && chanInst.TagChannelDefn.TagPhaseID <= PQDifTagOptions.AllOptions.TagPhaseIDOption.ID_PHASE_GENERAL_16) {
            // For example, phase 22 gives index 3.
            channelIndex = (int)chanInst.TagChannelDefn.TagPhaseID - 19;
            // The array is replaced rather than resized, so flags set earlier in this loop are
            // lost when it grows.
            if (eventRec.ChannelTriggers.Length <= channelIndex)
              eventRec.ChannelTriggers = new bool[channelIndex + 1];

            // After any growth, the array is long enough for the computed index, so this write
            // stays in range.
            eventRec.ChannelTriggers[channelIndex] = true;
          }
        }
      }

      // Thresholds come only from the settings block passed in for this observation; an
      // observation with no settings keeps the default threshold arrays.
      if (monitorSettings != null)
      {
        // Channel settings are applied in order, so when two settings map to the same phase, the
        // later one overwrites any limit it supplies.
        foreach (PQDifChannelSettingRecord chanSetting in monitorSettings.TagOneChannelSetting)
        {
          // -2 is a sentinel for a missing channel definition and is never a valid index.
          int channelIndex = -2;

          if (chanSetting.TagChannelDefn != null)
          {
            // The phase of the setting's own channel definition decides the slot, in the same way
            // as for trigger and data channels.
            channelIndex = PQDifUtil.GetChannelIndex(chanSetting.TagChannelDefn.TagPhaseID);
          }

          // Only settings on a real phase channel give per-channel thresholds; missing limits
          // leave the existing value in place.
          if (channelIndex > -1)
          {
            if (chanSetting.TagTriggerHigh != null)
            {
              // The limit is copied as given, with no scaling to the voltage level or rated
              // current.
              eventRec.UpperThreshold[channelIndex] = chanSetting.TagTriggerHigh;
            }

            if (chanSetting.TagTriggerLow != null)
            {
              // Upper and lower limits are set on their own, so a setting with only a high limit
              // leaves the lower slot untouched.
              eventRec.LowerThreshold[channelIndex] = chanSetting.TagTriggerLow;
            }
          }
        }
      }

      // Every channel instance is scanned. Current or power channels mark the meter point as
      // having current, even if nothing else in the channel is used.
      foreach (PQDifChannelInstanceRecord channelInstance in observation.TagOneChannelInst)
      {
        // Power channels count as well, so a file with power trends but no current channel still
        // sets this flag.
        if ((channelInstance.TagChannelDefn.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT) || (channelInstance.TagChannelDefn.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_POWER))
        {
          // The flag is only ever set to true, never cleared, so one such channel in any
          // observation marks the whole meter point.
          meterPoint.CurrentEnabled = true;
        }

        // channelIndex is negative for channels that are not per phase, such as totals, sequence
        // components and frequency.
        int channelIndex = PQDifUtil.GetChannelIndex(channelInstance.TagChannelDefn.TagPhaseID);
        // A result of -1 means the instance has no time series, and the test below then skips it.
        int timeSeriesIndex = channelInstance.GetTimeSeriesIndex();

        // Channels without a time series are skipped, because every value is placed by its
        // timestamp.
        if (timeSeriesIndex != -1)
        {
          // The timestamps are kept as boxed objects. The handlers cast each one to DateTime, so a
          // non-DateTime entry throws when it is reached.
          List<object> timestamps = channelInstance.TagSeriesInstances[timeSeriesIndex].ResolvedValues;

          // Waveforms and trends are routed by quantity type; other types are ignored.
          if (channelInstance.TagChannelDefn.TagQuantityTypeID == PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM)
          {
            // Waveform channels add to the event's own waveform collection, not to the meter
            // point.
            HandleWaveform(meterPoint, eventRec, channelInstance, channelIndex, timeSeriesIndex, timestamps);
          }
          else if ((channelInstance.TagChannelDefn.TagQuantityTypeID == PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG) || (channelInstance.TagChannelDefn.TagQuantityTypeID == PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_PHASOR))
          {
            // Value log and phasor channels may write either to the meter point's long-term trends
            // or to this event's cycle and block trends, as HandleTrend decides.
            HandleTrend(container, meterPoint, eventRec, observation, channelInstance, channelIndex, timeSeriesIndex, timestamps);
          }
        }
      }

      // Monitor > 0 relies on unknown being the zero value of the enum.
      if (eventRec.HasData || (eventRec.Monitor > 0))
      {
        // Pre and post times are computed before the event is added, so consumers see the finished
        // values.
        FinalizeEvent(eventRec);
        // Events are appended in observation order, and an event dropped here leaves nothing
        // behind on the meter point except trends and flags already written to it.
        meterPoint.Events.Add(eventRec);
      }
    }

    /// <summary>
    /// Adds one channel's samples to the event waveform keyed by its first timestamp. Voltage and
    /// current channels with the same start share one waveform.
    /// </summary>
    static void HandleWaveform(PQDifMeterPointRecord meterPoint, PQDifEventRecord eventRec, PQDifChannelInstanceRecord channelInstance, int channelIndex, int timeSeriesIndex, List<object> timestamps)
    {
      // Waveforms are stored per phase, so non-phase channels are dropped.
      if (channelIndex < 0)
        return;

      // At least two timestamps are needed to get a sample period.
      if (timestamps.Count < 2)
        return;

      // The first timestamp is the key that joins channels. Voltage and current series starting at
      // exactly the same instant go into one waveform, while a start that differs by one tick
      // makes a separate waveform.
      DateTime recStamp = (DateTime)timestamps[0];

      PQDifWaveform waveformRec = null;
      // TryGetValue reuses an existing waveform, so the second and later channels with this start
      // add their samples to the same object.
      if (!eventRec.Waveforms.TryGetValue(recStamp, out waveformRec))
      {
        waveformRec = new PQDifWaveform();
        waveformRec.StartTimestamp = recStamp;
        // The sample period comes from the first two samples only and is set once, when the
        // waveform is created.
        waveformRec.SamplePeriod = GetSamplePeriod(timestamps[0], timestamps[1]);
        // The waveform is added before the quantity check below, so a channel that is neither
        // voltage nor current can still leave an empty waveform on the event.
        eventRec.Waveforms.Add(recStamp, waveformRec);
      }

      bool isVoltage;

      // The measured quantity of the channel, not the units of each series, decides whether values
      // go to the voltage or the current arrays.
      if (channelInstance.TagChannelDefn.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE)
      {
        isVoltage = true;
      }
      else if (channelInstance.TagChannelDefn.TagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT)
      {
        isVoltage = false;
      }
      else
      {
        // Only voltage and current waveforms are stored; other measured quantities return after
        // the waveform entry has already been created.
        return;
      }

      // Every series except the time series is considered, so a channel with several value series
      // writes each of them into the same per-phase slot.
      for (int seriesInstIndex = 0; seriesInstIndex < channelInstance.TagSeriesInstances.Count; seriesInstIndex++)
      {
        // The time series itself is skipped, because its values are the timestamps already read.
        if (seriesInstIndex != timeSeriesIndex)
        {
          PQDifSeriesInstanceRecord seriesInstance = channelInstance.TagSeriesInstances[seriesInstIndex];

          // Only series in volts or amps carry samples; other series in the channel are skipped.
          if ((seriesInstance.TagOneSeriesDefn.TagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) || (seriesInstance.TagOneSeriesDefn.TagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS))
          {
            // The first series with a nominal sets the waveform nominal; later ones do not
            // override it.
            if (waveformRec.Nominal == null)
            {
              if (seriesInstance.TagOneSeriesDefn.TagSeriesNominalQuantity != null)
              {
                // The nominal is copied without the topology or waveform scaling that
                // GetVoltageLevel applies.
                waveformRec.Nominal = seriesInstance.TagOneSeriesDefn.TagSeriesNominalQuantity;
              }
            }

            // Every timestamp of the channel is written, so the number of sample records grows
            // with the longest channel that shares this start.
            for (int tsIndex = 0; tsIndex < timestamps.Count; tsIndex++)
            {
              // The cast matches the earlier cast of the first timestamp, so both assume boxed
              // DateTime values.
              DateTime timestamp = (DateTime)timestamps[tsIndex];

              PQDifWaveformRecord waveformSubRec = null;

              // Sample records are shared by timestamp, so voltage and current at the same instant
              // fill one record.
              if (!waveformRec.WaveformRecords.TryGetValue(timestamp, out waveformSubRec))
              {
                waveformSubRec = new PQDifWaveformRecord();
                // The record is keyed by the exact timestamp, and a sample from another channel at
                // that instant finds this record rather than making a new one.
                waveformSubRec.Timestamp = timestamp;
                waveformRec.WaveformRecords.Add(timestamp, waveformSubRec);

                // EndTimestamp tracks the latest sample seen across all channels.
                if (waveformRec.EndTimestamp < timestamp)
                {
                  waveformRec.EndTimestamp = timestamp;
                }
              }

              // Values are read at the timestamp index, so each series must be at least as long as
              // the time series.
              double value = Convert.ToDouble(seriesInstance.ResolvedValues[tsIndex]);

              if (isVoltage)
              {
                // Later series or channels of the same phase and quantity overwrite this slot,
                // because the slot is chosen only by phase index.
                waveformSubRec.V_INST[channelIndex] = value;
              }
              else
              {
                // Current samples go into a separate array on the same record, so one timestamp
                // can hold both voltage and current for each phase.
                waveformSubRec.I_INST[channelIndex] = value;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Object overload for the boxed timestamps; both arguments must be DateTime or the cast
    /// throws.
    /// </summary>
    static TimeSpan GetSamplePeriod(object time1, object time2)
    {
      // The boxed timestamps are unboxed here and passed to the DateTime overload, which subtracts
      // them.
      return GetSamplePeriod((DateTime)time1, (DateTime)time2);
    }

    /// <summary>
    /// Places one trend channel into the right trend (event cycle or block trend, meter 3 s, 10 min
    /// or variable period) and writes each series through a column setter.
    /// </summary>
    static void HandleTrend(PQDifContainerRecord container, PQDifMeterPointRecord meterPoint, PQDifEventRecord eventRec, PQDifObservationRecord observation, PQDifChannelInstanceRecord channelInstance, int channelIndex, int timeSeriesIndex, List<object> timestamps)
    {
      // A non-null harmonic number marks the channel as harmonic data, and that alone decides
      // which lookup and which target trend are used below.
      decimal? harmonicNumber = PQDifUtil.GetHarmonicNumber(meterPoint, channelInstance);

      bool isHarmonic = (harmonicNumber.HasValue);

      // No period is known with fewer than two timestamps and no explicit interval, so the channel
      // is skipped.
      double? trendPeriod = GetTrendPeriod(channelInstance, timestamps);

      // Returning here drops the channel entirely, before any trend is selected or created.
      if (!trendPeriod.HasValue)
        return;

      // tenMinute stays false except on the 600 s path, so timestamps are snapped only for the
      // ten-minute trend.
      bool tenMinute = false;
      PQDifTrend trendRec = null;
      PQDifTrendHarms trendHarms = null;

      // Phasor data is kept only for channel- or externally-triggered observations and attaches to
      // the event, not to the meter point.
      if (channelInstance.TagChannelDefn.TagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_PHASOR))
      {
        // Phasor data from periodic or other trigger methods selects no trend, and the null check
        // further down then returns.
        if ((observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_CHANNEL) || (observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_EXTERNAL))
        {
          // For example, with a cycle maximum of 0.02 s, a period of 0.01 s goes to the cycle
          // trend and 0.2 s goes to the block trend.
          if (trendPeriod <= meterPoint.CycleMaxSamplePeriod)
          {
            // The cycle and block trends belong to this event, so phasor data from different
            // observations never mix.
            trendRec = eventRec.CycleTrend;
          }
          else
          {
            trendRec = eventRec.BlockTrend;
          }

          // The trend period is set by the first channel that reaches an empty trend, and later
          // channels keep it.
          if (trendRec.TrendRecords.Count == 0)
          {
            // Once the trend has records, a channel with a different period is written into it
            // without changing its stored period.
            trendRec.TrendPeriod = PQDifMath.GetDuration(trendPeriod.Value);
          }
        }
      }
      else if (channelInstance.TagChannelDefn.TagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG))
      {
        // Value logs are meter-level trends; unknown triggers are accepted when a period could be
        // found.
        if ((observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_PERIODIC) || ((observation.TagTriggerMethodID == PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_NONE) && (trendPeriod.HasValue)))
        {
          // The period is rounded to whole seconds for matching, so for example 2.6 s to 3.4 s
          // select the 3 s trend, and 599.5 s to 600.4 s select ten minutes.
          switch ((int)Math.Round(trendPeriod.Value))
          {
            // Periods that round to 3 go to the fixed three-second trend, whatever their exact
            // value.
            case 3:
              // The plain and harmonic trends are both assigned here. Which one is written is
              // decided later by the harmonic number.
              trendRec = meterPoint.ThreeSecTrend;
              trendHarms = meterPoint.ThreeSecTrendHarms;
              break;

            case 600:
              // Every ten-minute channel of this meter point, from any observation, writes into
              // this same trend.
              trendRec = meterPoint.TenMinTrend;
              trendHarms = meterPoint.TenMinTrendHarms;
              // Only ten-minute trends get their timestamps snapped to the ten-minute grid.
              tenMinute = true;
              break;

            default:
              {
                // Working on a copy leaves trendPeriod untouched, although it is not read again
                // after this point.
                double adjustedTrendPeriod = trendPeriod.Value;

                // Periods above 0.1 s are rounded to 0.1 s so jitter does not create separate
                // trends; for example 1.04 s becomes 1.0 s. Shorter periods are kept exact.
                if (trendPeriod.Value > 0.1)
                {
                  // round to a multiple of 100 ms
                  adjustedTrendPeriod = Math.Round(trendPeriod.Value, 1);
                }

                // The rounded period is the dictionary key, so channels whose periods round to the
                // same tenth share one trend.
                TimeSpan periodTimeSpan = PQDifMath.GetDuration(adjustedTrendPeriod);

                // For variable periods, harmonic and non-harmonic channels use separate
                // dictionaries, so only one of trendRec or trendHarms is set here.
                if (!isHarmonic)
                {
                  // A new plain trend is created only the first time its period is seen for this
                  // meter point, and later channels add to it.
                  if (!meterPoint.VarTrends.TryGetValue(periodTimeSpan, out trendRec))
                  {
                    trendRec = new PQDifTrend(periodTimeSpan);
                    meterPoint.VarTrends.Add(periodTimeSpan, trendRec);
                  }
                }
                else
                {
                  // Harmonic trends have their own dictionary, so a plain and a harmonic trend can
                  // exist for the same period.
                  if (!meterPoint.VarTrendsHarms.TryGetValue(periodTimeSpan, out trendHarms))
                  {
                    // The period is passed to the constructor, so harmonic trends created here
                    // carry it from the start.
                    trendHarms = new PQDifTrendHarms(periodTimeSpan);
                    meterPoint.VarTrendsHarms.Add(periodTimeSpan, trendHarms);
                  }
                }
              }
              break;
          }
        }
      }

      // Nothing to write into, for example phasor data from a periodic observation.
      if ((trendRec == null) && (trendHarms == null))
        return;

      // Harmonic data with only a plain trend available, such as phasor data, is dropped.
      if ((harmonicNumber != null) && (trendHarms == null))
      {
        // This also drops harmonic data on a variable-period trend whose harmonic dictionary was
        // not chosen; only trendHarms is checked here.
        return;
      }

      // Each non-time series is a separate column, such as average, min or max, written at the
      // same timestamps.
      for (int seriesInstIndex = 0; seriesInstIndex < channelInstance.TagSeriesInstances.Count; seriesInstIndex++)
      {
        if (seriesInstIndex != timeSeriesIndex)
        {
          // The channel definition is the same for every series in the loop, and this gives the
          // measured quantity used in the setter lookup.
          PQDifChannelDefinitionRecord channelDefinition = channelInstance.TagChannelDefn;
          PQDifSeriesInstanceRecord seriesInstance = channelInstance.TagSeriesInstances[seriesInstIndex];
          // Value type, units and characteristic come from the series definition, so two series of
          // one channel can map to different columns.
          PQDifSeriesDefinitionRecord seriesDefinition = seriesInstance.TagOneSeriesDefn;

          if (harmonicNumber != null)
          {
            // The entry for this harmonic number is fetched or created before the setter is known,
            // so a harmonic with no matching setter may still leave an empty entry.
            PQDifTrendHarm trendHarm = trendHarms.GetOrCreate(harmonicNumber.Value);

            // A null setter means the series is skipped, as in the plain branch.
            PQDifDataDecoderHelperHarm.TrendHarmColumnSetterDelegate trendHarmSetter = GetTrendHarmColumnSetter(channelIndex, channelDefinition.TagQuantityMeasuredID, seriesDefinition.TagValueTypeID, seriesDefinition.TagQuantityUnitsID, seriesDefinition.TagQuantityCharacteristicID);

            if (trendHarmSetter != null)
            {
              // Any min or max series switches on min and max output for the whole harmonic entry;
              // a missing value type counts as average, as in the setter lookup.
              if ((seriesDefinition.TagValueTypeID != null) && ((seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) ||
                (seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) ||
                ((seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_MIN))) ||
                ((seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_MAX)))))
              {
                // This flag is only ever set here and never cleared, so one min or max series
                // keeps min and max output on for the entry.
                trendHarm.MinMaxEnabled = true;
              }

              // Each value of the series goes to the record for the timestamp at the same index,
              // so the series has to be at least as long as the time series.
              for (int tsIndex = 0; tsIndex < timestamps.Count; tsIndex++)
              {
                DateTime timestamp = (DateTime)timestamps[tsIndex];

                if (tenMinute)
                {
                  // For example, 10:09:58 and 10:10:02 both become 10:10:00, so they are written
                  // to the same record.
                  timestamp = Round(timestamp, TenMinRoundingInterval);
                }

                PQDifTrendHarmRecord trendHarmRecord = trendHarm.GetTrendRecord(timestamp);
                // The harmonic number is stored on every record, so records fetched from one entry
                // all carry it.
                trendHarmRecord.HarmNo = harmonicNumber.Value;

                // Unlike the plain branch, this branch has no guard for a null value list.
                double value = Convert.ToDouble(seriesInstance.ResolvedValues[tsIndex]);

                // The setter receives the phase index and is left to choose the slot, so its
                // behaviour for a negative index is the setter's own.
                trendHarmSetter(channelIndex, value, trendHarmRecord);
              }
            }
          }
          else
          {
            // The setter lookup based on definitions is tried first. The overload based on the
            // channel name is the fallback, which also maps a channel named "f" to frequency.
            PQDifDataDecoderHelper.TrendColumnSetterDelegate trendSetter = GetTrendColumnSetter(channelIndex, channelDefinition.TagQuantityMeasuredID, seriesDefinition.TagValueTypeID, seriesDefinition.TagQuantityUnitsID, seriesDefinition.TagQuantityCharacteristicID, channelInstance.TagChannelDefn.TagChannelName) ??
                GetTrendColumnSetter(channelIndex, channelDefinition, seriesDefinition, channelInstance);

            if (trendSetter != null)
            {
              // A null value type cannot flag min or max, but it still gets a setter, treated as
              // average.
              if (seriesDefinition.TagValueTypeID != null)
              {
                if (
                  (seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) ||
                  (seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) ||
                  ((seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_MIN))) ||
                  ((seriesDefinition.TagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_MAX))))
                {
                  // The flag is set on the trend as a whole, so it covers every phase and column
                  // in that trend.
                  trendRec.MinMaxEnabled = true;
                }
              }

              // The loop covers every timestamp of the time series, so a shorter value series
              // fails on the first missing index.
              for (int tsIndex = 0; tsIndex < timestamps.Count; tsIndex++)
              {
                DateTime timestamp = (DateTime)timestamps[tsIndex];

                if (tenMinute)
                {
                  timestamp = Round(timestamp, TenMinRoundingInterval);
                }

                // Records are fetched by timestamp, so series, channels and observations that
                // write the same instant, including snapped ten-minute instants, all fill one
                // record.
                PQDifTrendRecord trendRecord = trendRec.GetTrendRecord(timestamp);

                // A series with no resolved values writes 0 at every timestamp instead of
                // throwing.
                double value = Convert.ToDouble((seriesInstance.ResolvedValues == null) ? 0 : seriesInstance.ResolvedValues[tsIndex]);

                // Each call fills one column of one record, and any value already in that column
                // is overwritten.
                trendSetter(channelIndex, value, trendRecord);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps a series description to the column setter it fills, or null when the combination is not
    /// stored. The checks within a case are ordered, and the first match wins.
    /// </summary>
    static PQDifDataDecoderHelper.TrendColumnSetterDelegate GetTrendColumnSetter(int channelIndex, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID, PQDifGuid tagValueTypeID, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption tagQuantityUnitsID, PQDifGuid tagQuantityCharacteristicID, string tagChannelName)
    {
      // A missing value type and a plain value type are both treated as average.
      if (tagValueTypeID == null)
      {
        tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG;
      }
      else
      {
        // VAL and AVG then match the same rows below.
        if (tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL))
        {
          tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG;
        }
      }

      // Instantaneous is treated as RMS, so those series use the RMS setters.
      if (tagQuantityCharacteristicID != null)
      {
        // After this, an instantaneous volts series on a phase is taken as RMS, for example by the
        // V_RMS row.
        if (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS))
        {
          tagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS;
        }
      }

      // Measured quantities with no case, such as a quantity outside these four, fall out of the
      // switch and get null.
      switch (tagQuantityMeasuredID)
      {
        // An unspecified measured quantity is handled like voltage, which is where frequency and
        // flicker series are matched.
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_NONE:
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE:
          // Frequency and sequence or unbalance quantities need a negative channel index, since
          // they are not per phase. RMS, THD, crest factor and flicker need a real phase.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY))) &&

               (channelIndex < 0))
          {
            // For example, an average series in hertz with the frequency characteristic on a
            // non-phase channel goes here, while the same series on a phase channel matches no
            // row.
            return PQDifDataDecoderHelper.Set_FREQUENCY;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_FREQUENCY_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_FREQUENCY_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            // This needs volts, RMS (or instantaneous), average and a phase channel. An RMS series
            // in percent goes to the next row instead.
            return PQDifDataDecoderHelper.Set_V_RMS;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            // Percent RMS series are told apart only by the channel name: a name containing OVER
            // goes to the over column, and any other name goes to the under column. A null channel
            // name throws here.
            tagChannelName = tagChannelName.ToUpper();

            if (tagChannelName.Contains("OVER"))
            {
              return PQDifDataDecoderHelper.Set_V_RMS_OVER;
            }
            else
            {
              return PQDifDataDecoderHelper.Set_V_RMS_UNDER;
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_RMS_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_RMS_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            // THD rows do not test units, so a THD series in any unit matches.
            return PQDifDataDecoderHelper.Set_V_THD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_THD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_THD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            // A units value of 0 is required, so a crest factor series that has any unit set
            // matches nothing here.
            return PQDifDataDecoderHelper.Set_CREST_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_CREST_FACTOR_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_CREST_FACTOR_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                   (channelIndex < 0))
          {
            // Sequence rows need a negative index, so a positive-sequence series on a phase
            // channel is not stored.
            return PQDifDataDecoderHelper.Set_V_POS_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                 (channelIndex < 0))
          {
            // Angles of sequence components must be phase-angle averages in degrees. A plain
            // average in degrees does not match.
            return PQDifDataDecoderHelper.Set_V_POS_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_NEG_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_NEG_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_ZERO_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_ZERO_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            // Unbalance rows ignore units, unlike the sequence rows above them.
            return PQDifDataDecoderHelper.Set_V_UNBALANCE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_UNBALANCE_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_UNBALANCE_MAX;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE))) &&
                   (channelIndex >= 0))
          {
            // The flicker rows check only the characteristic and the phase, so average, min and
            // max series of one flicker kind all land in the same column, and the last one written
            // wins.
            return PQDifDataDecoderHelper.Set_FLICKER;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_FLICKER_PST;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_FLICKER_PLT;
          }
          // Reaching the break means no row matched, and execution goes on to the final return
          // null.
          break;

        // Current rows mirror the voltage ones, but have no frequency, percent RMS or flicker
        // rows, so those characteristics on a current channel return null.
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT:
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            // TDD is per phase, and like THD its unit is not checked.
            return PQDifDataDecoderHelper.Set_I_TDD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_TDD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_TDD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_POS_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_POS_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_NEG_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_NEG_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_ZERO_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_ZERO_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            // K factor requires units of 0 and a phase channel, the same pattern as crest factor
            // for voltage.
            return PQDifDataDecoderHelper.Set_K_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_K_FACTOR_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_K_FACTOR_MAX;
          }
          // A current series that matches no row falls through to null and is skipped by the
          // caller.
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_POWER:
          // Each power quantity comes in a per-phase version and a total version, chosen by
          // whether the channel index is negative.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                   (channelIndex >= 0))
          {
            // Each power row needs its own pair of unit and characteristic; for example, an
            // average in watts with the P characteristic on phase 0 goes here.
            return PQDifDataDecoderHelper.Set_P;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_Q;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_Q_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_S;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_S_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                 (channelIndex >= 0))
          {
            // The power angle reuses the P characteristic and is told apart from active power by
            // the phase-angle value type and degrees.
            return PQDifDataDecoderHelper.Set_P_ANGLE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF))) &&
                   (channelIndex >= 0))
          {
            // Power factor rows require units of 0, so a power factor series in percent is not
            // stored.
            return PQDifDataDecoderHelper.Set_P_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_FACTOR_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND))) &&
                   (channelIndex >= 0))
          {
            // The fundamental-only quantities have their own characteristics and columns, parallel
            // to the total ones above.
            return PQDifDataDecoderHelper.Set_P_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_Q_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_Q_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_S_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_S_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND))) &&
                 (channelIndex >= 0))
          {
            // The fundamental angle row uses its own characteristic but goes to a P_ANGLE column.
            return PQDifDataDecoderHelper.Set_P_ANGLE_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE_FUND_TOTAL;
          }
          // Power series with min or max value types match no row here, so only averages of power
          // are stored.
          break;

        // Status flags come only from channels that are not per phase.
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_STATUS:
          // Status rows need the status value type and no unit, and are kept apart from the other
          // flag kind only by characteristic.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING_IEC_61000_4_30))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_IEC_CONF_FLAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING))) &&
                   (channelIndex < 0))
          {
            // The plain flagging characteristic goes to the long-term flicker flag column.
            return PQDifDataDecoderHelper.Set_IEC_FLICKER_LT_FLAG;
          }
          break;
      }


      // Null makes the caller skip the series.
      return null;
    }

    /// <summary>
    /// Fallback lookup driven by the channel name. It is reached only when the first lookup returns
    /// null, so the rows it shares with that lookup can only match the same series again.
    /// </summary>
    static PQDifDataDecoderHelper.TrendColumnSetterDelegate GetTrendColumnSetter(int channelIndex, PQDifChannelDefinitionRecord channelDefinition, PQDifSeriesDefinitionRecord seriesDefinition, PQDifChannelInstanceRecord channelInstance)
    {
      // The values are copied into locals because they are normalised below, and the series
      // definition must not be changed.
      PQDifGuid tagValueTypeID = seriesDefinition.TagValueTypeID;
      PQDifGuid tagQuantityCharacteristicID = seriesDefinition.TagQuantityCharacteristicID;

      // As in the other overload, a missing value type and a plain value type are both treated
      // as average.
      if ((tagValueTypeID == null) || tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL))
      {
        tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG;
      }

      if (tagQuantityCharacteristicID != null)
      {
        if (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS))
        {
          tagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS;
        }
      }

      // The channel name is lowercased for the "f" check, and a null name throws.
      string channelName = channelInstance.TagChannelDefn.TagChannelName.ToLower();

      PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption tagQuantityUnitsID = seriesDefinition.TagQuantityUnitsID;
      // The measured quantity is read from the channel definition passed in, while the name comes
      // from the instance's definition.
      PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID = channelDefinition.TagQuantityMeasuredID;

      // The cases and rows after the f check match the first lookup's rows, so for most series
      // they cannot add a result.
      switch (tagQuantityMeasuredID)
      {
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_NONE:
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE:
          // Any channel named "f", whatever its value type, unit or phase, is treated as
          // frequency.
          if (channelName == "f")
          {
            // Since the first lookup already took average, min and max hertz series on non-phase
            // channels, this row matters mostly for channels named f whose unit, characteristic or
            // phase did not match there.
            return PQDifDataDecoderHelper.Set_FREQUENCY;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY))) &&
                   (channelIndex < 0))
          {
            // This row and the max row can match only series the first lookup would have matched,
            // so they are reached only by input the first lookup also handled.
            return PQDifDataDecoderHelper.Set_FREQUENCY_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_FREQUENCY_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_RMS;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            // Upper-casing again restores a form that the OVER test can match after the earlier
            // lowercasing.
            channelName = channelName.ToUpper();

            if (channelName.Contains("OVER"))
            {
              return PQDifDataDecoderHelper.Set_V_RMS_OVER;
            }
            else
            {
              return PQDifDataDecoderHelper.Set_V_RMS_UNDER;
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_RMS_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_RMS_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_THD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_THD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_V_THD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_CREST_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_CREST_FACTOR_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_CREST_FACTOR_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_POS_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_POS_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_NEG_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_NEG_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_ZERO_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_ZERO_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_UNBALANCE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_UNBALANCE_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_V_UNBALANCE_MAX;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_FLICKER;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_FLICKER_PST;
          }
          else if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_FLICKER_PLT;
          }
          // Like the first lookup, a miss in the voltage case leads to the final return null.
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT:
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_RMS_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_THD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_TDD;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_TDD_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_I_TDD_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_POS_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_POS_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_NEG_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_NEG_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_ZERO_MAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_ZERO_ANG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_I_UNBALANCE_MAX;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_K_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_K_FACTOR_MIN;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_K_FACTOR_MAX;
          }
          // Current series that miss every row here are skipped by HandleTrend.
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_POWER:
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_P;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_Q;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_Q_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_S;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_S_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                 (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_P_FACTOR;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_FACTOR_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_P_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_Q_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_Q_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND))) &&
                   (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_S_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_S_FUND_TOTAL;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND))) &&
                 (channelIndex >= 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE_FUND;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND))) &&
                 (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_P_ANGLE_FUND_TOTAL;
          }
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_STATUS:
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING_IEC_61000_4_30))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_IEC_CONF_FLAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelper.Set_IEC_FLICKER_LT_FLAG;
          }
          // Status series that match neither flag row end here.
          break;
      }


      // Null here means both lookups failed, and HandleTrend then writes nothing for this series.
      return null;
    }


    /// <summary>
    /// Harmonic setters cover only voltage and current spectra per phase, plus the two status flags
    /// that are not per phase.
    /// </summary>
    static PQDifDataDecoderHelperHarm.TrendHarmColumnSetterDelegate GetTrendHarmColumnSetter(int channelIndex, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID, PQDifGuid tagValueTypeID, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption tagQuantityUnitsID, PQDifGuid tagQuantityCharacteristicID)
    {
      // The harmonic lookup applies the same value type normalising as the plain lookups, so VAL
      // and missing types are both taken as average.
      if (tagValueTypeID == null)
      {
        tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG;
      }
      else
      {
        if (tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL))
        {
          tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG;
        }
      }

      if (tagQuantityCharacteristicID != null)
      {
        // Instantaneous harmonic series are thus matched as RMS by the spectrum rows below.
        if (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS))
        {
          tagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS;
        }
      }

      // Power and unspecified quantities have no case here, so harmonic data for them is not
      // stored.
      switch (tagQuantityMeasuredID)
      {
        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE:
          // The value type and unit are tested first and the characteristic inside, so an average
          // volts series with a non-spectrum characteristic falls to the break and returns null.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS))
          {
            // Plain spectra, harmonic groups and interharmonic groups all go to the same RMS
            // columns.
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              // A spectrum on a non-phase channel matches no row and ends at the break.
              if ((channelIndex >= 0))
              {
                return PQDifDataDecoderHelperHarm.Set_V_RMS;
              }
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS))
          {
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              if ((channelIndex >= 0))
              {
                // Min spectra go to their own column; HandleTrend has already switched on min and
                // max output for the harmonic entry when the value type is min.
                return PQDifDataDecoderHelperHarm.Set_V_RMS_MIN;
              }
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS))
          {
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              if ((channelIndex >= 0))
              {
                return PQDifDataDecoderHelperHarm.Set_V_RMS_MAX;
              }
            }
          }
          // Voltage series that fail these tests leave through here to the final return null.
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT:
          // Current spectra follow the same pattern as voltage, but they require amps.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS))
          {
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              if ((channelIndex >= 0))
              {
                return PQDifDataDecoderHelperHarm.Set_I_RMS;
              }
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS))
          {
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              if ((channelIndex >= 0))
              {
                return PQDifDataDecoderHelperHarm.Set_I_RMS_MIN;
              }
            }
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX)) && (tagQuantityUnitsID == PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS))
          {
            if ((tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_HGROUP)) || (tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA_IGROUP))))
            {
              if ((channelIndex >= 0))
              {
                return PQDifDataDecoderHelperHarm.Set_I_RMS_MAX;
              }
            }
          }
          // A current series in a unit other than amps is not stored as a harmonic.
          break;

        case PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_STATUS:
          // These two status rows match the plain lookups, so the harmonic trend can carry the
          // same flags.
          if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING_IEC_61000_4_30))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelperHarm.Set_IEC_CONF_FLAG;
          }
          else if ((tagValueTypeID.Equals(PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS)) && (tagQuantityUnitsID == 0) && (tagQuantityCharacteristicID != null) && ((tagQuantityCharacteristicID.Equals(PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING))) &&
                   (channelIndex < 0))
          {
            return PQDifDataDecoderHelperHarm.Set_IEC_FLICKER_LT_FLAG;
          }
          break;

      }


      // Null makes HandleTrend skip the series, although the harmonic entry for it may already
      // have been created.
      return null;
    }

    /// <summary>
    /// The explicit interval on the first series definition that has one takes priority over the
    /// spacing between timestamps.
    /// </summary>
    static double? GetTrendPeriod(PQDifChannelInstanceRecord channelInstance, List<object> timestamps)
    {
      // Definitions are read from the channel definition, not the instance, and the first interval
      // found is returned even if others differ.
      foreach (PQDifSeriesDefinitionRecord SeriesDefnRec in channelInstance.TagChannelDefn.TagOneSeriesDefn)
      {
        if (SeriesDefnRec.TagProbInterval != null)
        {
          // The explicit interval is returned without the rounding applied to measured gaps, and
          // HandleTrend then rounds or matches it itself.
          return SeriesDefnRec.TagProbInterval;
        }
      }

      // With one timestamp or none and no interval, the method returns null and the channel is
      // skipped.
      if (timestamps.Count > 1)
      {
        // The smallest gap is used, so missing samples do not stretch the period.
        double diff = double.MaxValue;

        // Every adjacent pair is compared. For example, timestamps at 0, 3 and 9 s give gaps of 3
        // and 6 s, so the period is 3 s.
        for (int index = 1; index < timestamps.Count; index++)
        {
          // The gap is taken in seconds, which is the unit the callers expect for the period.
          double currDiff = ((DateTime)timestamps[index] - (DateTime)timestamps[index - 1]).TotalSeconds;

          // Two equal timestamps give a gap of 0, which becomes the period.
          if (currDiff < diff)
          {
            diff = currDiff;
          }
        }

        // Gaps above a minute are rounded to whole seconds; for example 600.4 s gives 600.
        if (diff > 60)
        {
          // Math.Round here rounds to even at a midpoint, so a gap of exactly 600.5 s gives 600.
          diff = Math.Round(diff);
        }
        else
        {
          // Gaps of a minute or less are rounded to tenths; for example, 0.216 s gives 2.16, which
          // rounds to 2, so the period is 0.2 s.
          diff = Math.Round(diff * 10) / 10;
        }

        // For example, 3.04 s is returned as 3.0, and HandleTrend then sends it to the
        // three-second trend.
        return diff;
      }

      return null;
    }

    /// <summary>
    /// Positive when time2 is later than time1.
    /// </summary>
    static TimeSpan GetSamplePeriod(DateTime time1, DateTime time2)
    {
      // TimeSpan subtraction gives a negative value if the second sample is earlier.
      return (time2 - time1);
    }

    /// <summary>
    /// Rounds to the nearest multiple of the interval, with the midpoint rounding up. For example,
    /// 10:04:59 gives 10:00 and 10:05:00 gives 10:10. The Kind is kept.
    /// </summary>
    static DateTime Round(DateTime dateTime, TimeSpan roundingInterval)
    {
      // Integer division truncates toward zero; ticks are never negative for DateTime, so this is
      // a floor.
      long intervals = dateTime.Ticks / roundingInterval.Ticks;

      // The remainder is compared with half the interval. For ten minutes half is five minutes, so
      // a remainder of exactly 5:00 rounds up.
      if ((dateTime.Ticks % roundingInterval.Ticks) >= (roundingInterval.Ticks / 2))
      {
        intervals++;
      }

      // The result is rebuilt from ticks, so any fraction below the interval is dropped and the
      // DateTimeKind of the input is kept.
      return new DateTime(intervals * roundingInterval.Ticks, dateTime.Kind);
    }

    /// <summary>
    /// Fills in the end when it is missing, then derives the pre and post windows around the event
    /// from the recorded data. The results are capped at the duration.
    /// </summary>
    static void FinalizeEvent(PQDifEventRecord eventRec)
    {
      // Ticks of 0 means the end was never set. In practice HandleObservation already replaces a
      // MinValue end, so this applies to records built elsewhere.
      if (eventRec.EndTimestamp.Ticks == 0)
      {
        // TimestampMax is taken from the event's recorded data, so such an event is given an end
        // at its last sample.
        eventRec.EndTimestamp = eventRec.TimestampMax;
        // The duration is worked out again from the new end, so the two stay in step before the
        // windows are computed.
        eventRec.Duration = eventRec.EndTimestamp - eventRec.StartTimestamp;
      }

      // PreStart is the recorded time before the start, and PostEnd is the recorded time after the
      // end. Both are negative if the data does not reach that far.
      eventRec.PreStart = eventRec.StartTimestamp - eventRec.TimestampMin;
      // For example, with data from 9:59:59 to 10:00:03 and an event from 10:00:00 to 10:00:01,
      // PreStart is 1 s and PostEnd is 2 s.
      eventRec.PostEnd = eventRec.TimestampMax - eventRec.EndTimestamp;

      // Without waveforms, PostStart and PreEnd come only from the trends below, or else from the
      // fallback at the end.
      if (eventRec.Waveforms.Count > 0)
      {
        // The helpers scan in time order, so the waveforms are sorted by start first.
        PQDifWaveform[] waveforms = eventRec.Waveforms.Values.OrderBy(rec => rec.StartTimestamp).ToArray();

        TimeSpan postStart = GetPostStartFromWaveforms(eventRec.StartTimestamp, waveforms);
        // Both helpers get the same sorted array, one walking forward from the start and the other
        // backward from the end.
        TimeSpan preEnd = GetPreEndFromWaveforms(eventRec.EndTimestamp, waveforms);

        // Waveforms, cycle trend and block trend each propose a value, and the largest one is
        // kept.
        if (postStart > eventRec.PostStart)
        {
          eventRec.PostStart = postStart;
        }

        if (preEnd > eventRec.PreEnd)
        {
          eventRec.PreEnd = preEnd;
        }
      }

      // The cycle trend is checked next, and can raise a value already set from the waveforms.
      if (eventRec.CycleTrend.TrendRecords.Count > 0)
      {
        // The trend records are sorted by time, because the scans stop at the first gap and would
        // give a wrong coverage on unsorted input.
        PQDifTrendRecord[] trendRecords = eventRec.CycleTrend.TrendRecords.OrderBy(rec => rec.Timestamp).ToArray();

        // The trend period stored on the cycle trend sets the allowed gap for this scan.
        TimeSpan postStart = GetPostStartFromTrend(eventRec.StartTimestamp, eventRec.CycleTrend.TrendPeriod, trendRecords);
        TimeSpan preEnd = GetPreStopFromTrend(eventRec.EndTimestamp, eventRec.CycleTrend.TrendPeriod, trendRecords);

        if (postStart > eventRec.PostStart)
        {
          eventRec.PostStart = postStart;
        }

        if (preEnd > eventRec.PreEnd)
        {
          eventRec.PreEnd = preEnd;
        }
      }

      // The block trend gets the same treatment with its own period, so a coarse block trend can
      // still lengthen the windows.
      if (eventRec.BlockTrend.TrendRecords.Count > 0)
      {
        PQDifTrendRecord[] trendRecords = eventRec.BlockTrend.TrendRecords.OrderBy(rec => rec.Timestamp).ToArray();

        TimeSpan postStart = GetPostStartFromTrend(eventRec.StartTimestamp, eventRec.BlockTrend.TrendPeriod, trendRecords);
        TimeSpan preEnd = GetPreStopFromTrend(eventRec.EndTimestamp, eventRec.BlockTrend.TrendPeriod, trendRecords);

        if (postStart > eventRec.PostStart)
        {
          eventRec.PostStart = postStart;
        }

        if (preEnd > eventRec.PreEnd)
        {
          eventRec.PreEnd = preEnd;
        }
      }

      // Neither window may exceed the event duration.
      if (eventRec.PostStart > eventRec.Duration)
      {
        // For example, with a 40 ms event and 60 ms of data after the start, PostStart becomes 40
        // ms.
        eventRec.PostStart = eventRec.Duration;
      }

      if (eventRec.PreEnd > eventRec.Duration)
      {
        // The same clamp on PreEnd applies to events whose end was filled from TimestampMax.
        eventRec.PreEnd = eventRec.Duration;
      }

      // Zero means no covering data was found, so the whole duration is assumed.
      if (eventRec.PostStart.Ticks == 0)
      {
        // For an instantaneous event the duration is zero, so both windows stay zero either way.
        eventRec.PostStart = eventRec.Duration;
      }

      if (eventRec.PreEnd.Ticks == 0)
      {
        // A PreEnd left at zero, because no data was found before the end, is set to the whole
        // duration, the same as PostStart.
        eventRec.PreEnd = eventRec.Duration;
      }
    }

    /// <summary>
    /// Measures how far contiguous waveform data reaches past the start. Waveforms count while they
    /// begin at or before the start or within two sample periods of the coverage so far.
    /// </summary>
    static TimeSpan GetPostStartFromWaveforms(DateTime startTimeStamp, params PQDifWaveform[] waveforms)
    {
      // An empty array gives zero, and FinalizeEvent later turns that into the full duration.
      if (waveforms.Length == 0)
        return TimeSpan.Zero;

      // The tolerance is two sample periods of the first waveform. For example, a sample period of
      // 0.2 ms gives 0.4 ms of allowed gap.
      TimeSpan waveformTollerance = (TimeSpan)(waveforms[0].SamplePeriod + waveforms[0].SamplePeriod);

      // maxDiff holds the reach of contiguous coverage past the start, measured from the start.
      TimeSpan maxDiff = TimeSpan.Zero;

      // Waveforms are visited in start order, which FinalizeEvent ensures by sorting before the
      // call.
      for (int index = 0; index < waveforms.Length; index++)
      {
        PQDifWaveform waveform = waveforms[index];

        // Waveforms that end at or before the start add nothing.
        if (waveform.EndTimestamp <= startTimeStamp)
          continue;

        // diff1 is negative or zero for a waveform that begins at or before the start, and
        // positive for one that begins after it.
        TimeSpan diff1 = waveform.StartTimestamp - startTimeStamp;
        TimeSpan diff2 = waveform.EndTimestamp - startTimeStamp;

        // For example, with coverage at 50 ms and a tolerance of 0.4 ms, a waveform starting 50.2
        // ms after the start passes, while one starting at 52 ms does not and is skipped.
        if (diff1.Ticks <= 0 || (diff1 - maxDiff) < waveformTollerance)
        {
          // A passing waveform that does not reach beyond the coverage so far ends the scan early,
          // and maxDiff is returned as it stands.
          if (diff2 > maxDiff)
            maxDiff = diff2;
          else
            return maxDiff;
        }
      }

      // The value is measured from the start, so it is a duration that can be compared directly
      // with the event duration.
      return maxDiff;
    }

    /// <summary>
    /// The mirror image of the post-start scan. It walks backward from the end and measures
    /// contiguous coverage before it.
    /// </summary>
    static TimeSpan GetPreEndFromWaveforms(DateTime endTimeStamp, params PQDifWaveform[] waveforms)
    {
      if (waveforms.Length == 0)
        return TimeSpan.Zero;

      // The tolerance is again two sample periods of the earliest waveform in the sorted array.
      TimeSpan waveformTollerance = (TimeSpan)(waveforms[0].SamplePeriod + waveforms[0].SamplePeriod);

      TimeSpan maxDiff = TimeSpan.Zero;

      // The loop runs from the latest start back to the earliest, because coverage is built
      // outward from the end.
      for (int index = waveforms.Length - 1; index >= 0; index--)
      {
        PQDifWaveform waveform = waveforms[index];

        // Waveforms starting at or after the end cannot cover anything before it.
        if (waveform.StartTimestamp >= endTimeStamp)
          continue;

        TimeSpan diff1 = endTimeStamp - waveform.StartTimestamp;
        // diff2 is zero or negative for a waveform that ends at or after the event end.
        TimeSpan diff2 = endTimeStamp - waveform.EndTimestamp;

        // For example, with coverage 30 ms back from the end, a waveform ending 30.3 ms before the
        // end passes under a 0.4 ms tolerance.
        if (diff2.Ticks <= 0 || (diff2 - maxDiff) < waveformTollerance)
        {
          if (diff1 > maxDiff)
            maxDiff = diff1;
          else
            return maxDiff;
        }
      }

      // The result is a duration counted back from the end, later capped by FinalizeEvent at the
      // event duration.
      return maxDiff;
    }

    /// <summary>
    /// Measures how far trend samples after the start continue without a gap of two trend periods
    /// or more. For example, with a 10 ms period, samples 5, 15 and 25 ms after the start give 25
    /// ms, and a further sample at 60 ms is not reached.
    /// </summary>
    static TimeSpan GetPostStartFromTrend(DateTime startTimeStamp, TimeSpan trendPeriod, params PQDifTrendRecord[] trendRecords)
    {
      if (trendRecords.Length == 0)
        return TimeSpan.Zero;

      // The tolerance is two trend periods, so a single missing sample is bridged but two in a row
      // are not.
      TimeSpan trendTollerance = (TimeSpan)(trendPeriod + trendPeriod);

      TimeSpan maxDiff = TimeSpan.Zero;

      for (int index = 0; index < trendRecords.Length; index++)
      {
        PQDifTrendRecord trend = trendRecords[index];

        // Samples at or before the start are skipped, so only data after the start counts.
        if (trend.Timestamp <= startTimeStamp)
          continue;

        // The distance is measured from the start, not from the previous sample, and the test
        // below compares it with the coverage so far.
        TimeSpan diff = trend.Timestamp - startTimeStamp;

        // The scan stops at the first gap that is too large, and later samples are not counted.
        if ((diff - maxDiff) < trendTollerance)
        {
          // Coverage moves to each accepted sample, so it ends at the last sample before the first
          // large gap.
          maxDiff = diff;
        }
        else
        {
          return maxDiff;
        }
      }

      // Reaching here means no gap was too large, so the coverage runs to the last sample.
      return maxDiff;
    }

    /// <summary>
    /// The mirror image of the post-start trend scan, walking backward from the end.
    /// </summary>
    static TimeSpan GetPreStopFromTrend(DateTime endTimeStamp, TimeSpan trendPeriod, params PQDifTrendRecord[] trendRecords)
    {
      if (trendRecords.Length == 0)
        return TimeSpan.Zero;

      TimeSpan trendTollerance = (TimeSpan)(trendPeriod + trendPeriod);

      TimeSpan maxDiff = TimeSpan.Zero;

      // The records are walked from the latest back toward the earliest, because the records are
      // sorted ascending.
      for (int index = trendRecords.Length - 1; index >= 0; index--)
      {
        PQDifTrendRecord trend = trendRecords[index];

        // Samples at or after the end are skipped, mirroring the forward scan.
        if (trend.Timestamp >= endTimeStamp)
          continue;

        // For example, with a 10 ms period, samples 5, 15 and 25 ms before the end give 25 ms.
        TimeSpan diff = endTimeStamp - trend.Timestamp;

        if ((diff - maxDiff) < trendTollerance)
        {
          maxDiff = diff;
        }
        else
        {
          // The first gap of two periods or more ends the scan, and earlier samples are not
          // counted.
          return maxDiff;
        }
      }

      // The value is a duration back from the end, compared in FinalizeEvent with the waveform and
      // other trend results.
      return maxDiff;
    }
  }
}
