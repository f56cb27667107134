/*
 * Describes one monitor as a serializable data contract: its identity and description, the
 * parameter it reads, threshold and trigger hold-off settings, channel, and the transfer function
 * settings that TransferFunctionConfig.Create copies into a runtime configuration. Only MonitorId
 * and MonitorDescription raise change notifications through the inherited DataContractBase
 * machinery. The remaining members are plain auto-properties, so bound views get no signal when
 * they change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class MonitorDefinition : DataContractBase
    {
        private int _monitorId;
        private string _monitorDescription;

        /// <summary>
        /// The Display name is a resource key looked up in DataContractStrings, so the label shown
        /// comes from that resource table rather than from the literal.
        /// </summary>
        [Display(Name = "Monitors_MonitorId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MonitorId
        {
            get { return _monitorId; }
            set
            {
                // Assigning the current value does nothing, and when the value differs,
                // notification is raised only while IsNotifying is true.
                if (_monitorId != value)
                {
                    _monitorId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorId);
                }
            }
        }

        [Display(Name = "Monitors_MonitorDescription", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string MonitorDescription
        {
            get { return _monitorDescription; }
            set
            {
                if (_monitorDescription != value)
                {
                    _monitorDescription = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorDescription);
                }
            }
        }

        [DataMember]
        public MonitorDataStructureType DataStructureType { get; set; }

        [DataMember]
        public MonitorParameterTypes ParameterType { get; set; }

        [DataMember]
        // ReSharper disable once InconsistentNaming
        public int? IEC  { get; set; }

        [DataMember]
        public MonitorTypes MonitorType { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int ParameterOffset { get; set; }

        [DataMember]
        public string ParameterDescription { get; set; }

        [DataMember]
        public MonitorDataTypes ParameterDataType { get; set; }

        [DataMember]
        public MonitorTransferFunctions TransferFunction { get; set; }

        /// <summary>
        /// TransferFunctionConfig.Create copies this array, so later edits here do not alter a
        /// config already created from it; a null array stays null there.
        /// </summary>
        [DataMember]
        public double[] TransferFunctionArguments { get; set; }

        [DataMember]
        public bool IsMovingThreshold { get; set; }

        [DataMember]
        public bool ContinueThresholdUpdateOnExceedence { get; set; }

        [DataMember]
        public int? NextTriggerHoldOff { get; set; }

        [DataMember]
        public bool IsFractionalThresholds { get; set; }

        [DataMember]
        public int TransferFunctionSettleTime { get; set; }

        [DataMember]
        public int? Channel { get; set; }
    }
}
