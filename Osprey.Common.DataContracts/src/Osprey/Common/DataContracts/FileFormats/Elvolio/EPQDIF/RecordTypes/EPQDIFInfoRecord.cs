/*
 * Holds the descriptive header of one export: file details, exporter identity, setup and retrieval
 * times, and averaging, validation and trigger settings. It also carries meter identity and
 * calibration, site and contact details, and the first and last event and profile dates. Fields
 * are plain public data with no checks. Nullable numbers, flags and dates stay null when unset,
 * and VTHarmonics stays null until it is assigned.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Concurrent;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFInfoRecord
    {
        public string FileNameExtension; 
        public EPQDIFHeaders Headers; 

        public string Exporter = "OspreyExporter";
        public string ExportVersion = "1.0";

        public DateTime SetupDate;
        /// <summary>
        /// Defaults to the UTC time at which the record is constructed, not the time it is written
        /// out.
        /// </summary>
        public DateTime RetrieveDate = DateTime.UtcNow;

        public string ConfigurationFilename;
        public int ProfileAveragingInterval;

        public int[] VTHarmonics;
        public double? ProfileValidationUpperThreshold;
        public double? ProfileValidationLowerThreshold;
        public int? ProfileValidationAccumulatedDuration;
        public string TimeSource;
        public int FundamentalFrequency;
        public double? EventUpperTriggerThreshold;
        public double? EventLowerTriggerThreshold;
        public bool? MovingNominalEnabled;
        public bool? EventProfileEnabled;
        public double? MaxEventProfileDuration;
        public double? VectorUpperTriggerThreshold;
        public double? VectorLowerTriggerThreshold;
        public double? VectorAngleTriggerThreshold;
        public bool? VectorProfilesEnabled;
        public double? MaxVectorProfileDuration;
        public double? SpikeTriggerThreshold;

        public string SerialNumber;
        public DateTime? CalibrationDate;
        public string CalibrationPerson;
        public string CalibrationLocation;
        public string BiosVersion;
        public double SecondaryVoltage;
        public bool DeltaConnected;
        public string MPK;
        public string Substation;
        public int PrimaryVoltage;
        public string VTConnectionPoint;
        public string Panel;
        public string AuxilarySupply;
        public string ContactPerson;
        public string ContactNumber;
        public double DeclaredVoltage;
        public DateTime? FirstEventDate;
        public DateTime? LastEventDate;
        public DateTime? FirstProfileDate;
        public DateTime? LastProfileDate;
    }

}
