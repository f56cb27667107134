/*
 * Static helpers that build display text: a summary of events in progress with their elapsed
 * times, and voltage figures derived from a declared voltage or a VT ratio according to the meter
 * point topology. The voltage methods return both the text and the number. When an input is
 * missing or voltageLevel is negative they return empty text with 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Osprey.Common.DataContracts.Framework
{
    public static class DataContractHelper
    {
        public static string GenerateEventsInProgressText(DateTime blockTimestamp, List<TriggeredMonitor> eventsInProgress, List<MonitorDefinition> monitorDefinitions)
        {
            StringBuilder eventsInProgressText = new StringBuilder();
            foreach (TriggeredMonitor eventInProgress in eventsInProgress)
            {
                string eventName = string.Empty;
                // An event with no matching definition is shown with an empty name.
                MonitorDefinition monitorDefinition = monitorDefinitions.FirstOrDefault(m => m.MonitorId == eventInProgress.MonitorId);
                if (monitorDefinition != null)
                    eventName = monitorDefinition.Name;

                string eventDuration = string.Empty;
                // Under a minute the time shows as "ss.cc": 7.25 s gives Seconds 7 as "07" and
                // Milliseconds 250 as "250" cut to "25", so "07.25". Under an hour it shows as
                // "mm:ss". Beyond that it shows as "hh"h"mm", using only the Hours component, so
                // 25 hours shows as "01h00".
                TimeSpan duration = blockTimestamp - eventInProgress.Timestamp;
                if (duration.TotalSeconds < 60 )
                    eventDuration = string.Format("{0}.{1}", duration.Seconds.ToString("00"), duration.Milliseconds.ToString("000").Substring(0, 2));
                else if (duration.TotalMinutes < 60)
                    eventDuration = string.Format("{0}:{1}", duration.Minutes.ToString("D2"), duration.Seconds.ToString("D2"));
                else
                    eventDuration = string.Format("{0}h{1}", duration.Hours.ToString("D2"), duration.Minutes.ToString("D2"));

                // Every entry except the one equal to the list's last element ends with ";", and
                // each entry ends with a space. For example, "Sag (07.25); Swell (01:30) ".
                var separator = (eventsInProgress.Last() == eventInProgress) ? string.Empty : ";";
                eventsInProgressText.Append(string.Format("{0} ({1}){2} ", eventName, eventDuration, separator));
            }

            return eventsInProgressText.ToString();
        }

        public static Tuple<string, double> CalculateVoltageDifference(double? declaredVoltage, int voltageLevel, int topologyId)
        {
            string differenceText = string.Empty;
            double difference = 0;
            if (declaredVoltage.HasValue && voltageLevel > -1)
            {
                // A topology id outside these cases leaves difference at 0, but the text is still
                // produced.
                switch ((MeterPointTopologyEnum)topologyId)
                {
                    case MeterPointTopologyEnum.Star:
                    case MeterPointTopologyEnum.SinglePhase:
                        // The voltage level is divided by the square root of 3 first. Example:
                        // declared 240, level 400 gives 400/1.732 = 230.94, then
                        // 240/230.94*100-100 = 3.92, which rounds to 4.
                        difference = Math.Round(declaredVoltage.Value / (voltageLevel / Math.Sqrt(3)) * 100 - 100, 0);
                        break;

                    case MeterPointTopologyEnum.Delta:
                    case MeterPointTopologyEnum.DC:
                    case MeterPointTopologyEnum.DeltaPhaseCurrent:
                        // Example: declared 415, level 400 gives 1.0375*100-100 = 3.75, which
                        // rounds to 4.
                        difference = Math.Round(declaredVoltage.Value / voltageLevel * 100 - 100, 0);
                        break;
                }

                differenceText = string.Format("({0}% difference to voltage level)", difference);
            }

            return new Tuple<string, double>(differenceText, difference);
        }

        public static Tuple<string, double> CalculateSecondaryVoltage(int voltageLevel, double? vtRatio, int topologyId)
        {
            string voltageText = string.Empty;
            double secondaryVoltage = 0;

            if(vtRatio.HasValue && voltageLevel > -1)
            {
                switch ((MeterPointTopologyEnum)topologyId)
                {
                    case MeterPointTopologyEnum.Star:
                    case MeterPointTopologyEnum.SinglePhase:
                        // Example: level 11000, ratio 100 gives 11000/1.732 = 6350.9, then /100 =
                        // 63.5, floored to 63; the delta branch below would give 110.
                        secondaryVoltage = Math.Floor(voltageLevel / Math.Sqrt(3) / vtRatio.Value);
                        break;

                    case MeterPointTopologyEnum.Delta:
                    case MeterPointTopologyEnum.DC:
                    case MeterPointTopologyEnum.DeltaPhaseCurrent:
                        secondaryVoltage = Math.Floor(voltageLevel / vtRatio.Value);
                        break;
                }

                voltageText = string.Format("({0}V on terminal at specified voltage level of {1}V)", secondaryVoltage, voltageLevel);
            }

            return new Tuple<string, double>(voltageText, secondaryVoltage);
        }
    }
}
