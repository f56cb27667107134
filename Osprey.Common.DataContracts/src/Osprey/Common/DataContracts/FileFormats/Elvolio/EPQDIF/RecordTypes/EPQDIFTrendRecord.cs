/*
 * Holds one measurement interval for a meter, with nullable voltage, current, harmonic, flicker,
 * unbalance and power values. The Has* properties report which groups hold any value.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFTrendRecord
    {
        public DateTime MeasurementDateTime;
        public int MeterId;
        /// <summary>
        /// Both quality flags start at 1.
        /// </summary>
        public byte QualityFlag = 1;
        public byte FlickerLTQualityFlag = 1;
        public double?[] VRms = new double?[3];
        public double?[] VFund = new double?[3];
        public double?[] VThd = new double?[3];
        /// <summary>
        /// The first index picks one of three entries and the second one of 24 harmonic slots;
        /// every cell starts null.
        /// </summary>
        public double?[,] VHarm = new double?[3, 24];
        public double?[] Flicker = new double?[3];
        /// <summary>
        /// The current RMS and fundamental arrays have four entries, unlike the three-entry voltage
        /// arrays.
        /// </summary>
        public double?[] IRms = new double?[4];
        public double?[] IFund = new double?[4];
        public double?[] IThd = new double?[3];
        public double?[,] IHarm = new double?[3, 24];
        public double? VUnbalance;
        public double? IUnbalance;

        public double? PTotal;
        public double? QTotal;
        public double? STotal;
        public double? PFactorTotal;
        public double? PFundTotal;
        public double? QFundTotal;
        public double? SFundTotal;
        public double? PFactorFundTotal;

        public bool HasVoltage { get { for (int i = 0; i < VRms.Length; i++) { if (VRms[i].HasValue) return true; } return false; } }
        /// <summary>
        /// Checks only the first row, so harmonics stored only in rows 1 and 2 report false.
        /// </summary>
        public bool HasHarmonicVoltage { get { for (int i = 0; i < VHarm.GetLength(1); i++) { if (VHarm[0, i].HasValue) return true; } return false; } }
        public bool HasFlicker { get { for (int i = 0; i < Flicker.Length; i++) { if (Flicker[i].HasValue) return true; } return false; } }

        public bool HasCurrent { get { for (int i = 0; i < IRms.Length; i++) { if (IRms[i].HasValue) return true; } return false; } }
        public bool HasHarmonicCurrent { get { for (int i = 0; i < IHarm.GetLength(1); i++) { if (IHarm[0, i].HasValue) return true; } return false; } }

        /// <summary>
        /// Only PTotal decides this; the other power totals are not checked.
        /// </summary>
        public bool HasPower { get { return PTotal != null; } }
    }

}
