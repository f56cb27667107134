/*
 * Holds relay settings as a data contract: an open-by-default flag, four event toggles and four
 * double thresholds. Every setter follows one pattern. It ignores an assignment equal to the
 * current value, stores the new value, and then raises a change notification through the inherited
 * NotifyOfPropertyChange, but only while IsNotifying is true. Here [Serializable] binds to the
 * empty attribute declared in this namespace, so for the data contract serializer [DataMember]
 * alone decides what is carried.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class VectoRelayConfiguration : DataContractBase
    {
        #region Fields
        /// <summary>
        /// Backing fields are written only in the matching setters; assigning them directly would
        /// bypass the notification.
        /// </summary>
        private bool _openByDefault;
        private bool _toggleOnDipSurgeEvent;
        private bool _toggleOnThdEvent;
        private bool _toggleOnUnbalanceEvent;
        private bool _toggleOnRegulationEvent;
        private double _thdThresholdPct;
        private double _unbalanceThresholdPct;
        private double _regulationLowerThresholdPctDeclaredVoltage;
        private double _regulationUpperThresholdPctDeclaredVoltage;
        #endregion
        #region Properties
        [DataMember]
        public bool OpenByDefault
        {
            get { return _openByDefault; }
            set
            {
                // Assigning the current value does nothing, so listeners see no change that did
                // not happen.
                if (_openByDefault != value)
                {
                    // The field is stored before notifying, so a listener that reads OpenByDefault
                    // during the notification sees the new value.
                    _openByDefault = value;

                    // When IsNotifying is false the value still changes; only the notification is
                    // skipped.
                    if (IsNotifying)
                    {
                        // The property is passed as an expression rather than a string literal, so
                        // renaming it also updates this call.
                        NotifyOfPropertyChange(() => OpenByDefault);
                    }
                }
            }
        }

        /// <summary>
        /// Same guard, store and notify steps as OpenByDefault; each new property here needs all
        /// three.
        /// </summary>
        [DataMember]
        public bool ToggleOnDipSurgeEvent
        {
            get { return _toggleOnDipSurgeEvent; }
            set
            {
                if (_toggleOnDipSurgeEvent != value)
                {
                    _toggleOnDipSurgeEvent = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ToggleOnDipSurgeEvent);
                    }
                }
            }
        }

        [DataMember]
        public bool ToggleOnThdEvent
        {
            get { return _toggleOnThdEvent; }
            set
            {
                if (_toggleOnThdEvent != value)
                {
                    _toggleOnThdEvent = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ToggleOnThdEvent);
                    }
                }
            }
        }

        [DataMember]
        public bool ToggleOnUnbalanceEvent
        {
            get { return _toggleOnUnbalanceEvent; }
            set
            {
                if (_toggleOnUnbalanceEvent != value)
                {
                    _toggleOnUnbalanceEvent = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ToggleOnUnbalanceEvent);
                    }
                }
            }
        }

        [DataMember]
        public bool ToggleOnRegulationEvent
        {
            get { return _toggleOnRegulationEvent; }
            set
            {
                if (_toggleOnRegulationEvent != value)
                {
                    _toggleOnRegulationEvent = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ToggleOnRegulationEvent);
                    }
                }
            }
        }

        [DataMember]
        public double ThdThresholdPct
        {
            get { return _thdThresholdPct; }
            set
            {
                // With doubles, NaN never equals itself, so every NaN assignment stores and
                // notifies again. 0.0 and -0.0 compare equal, so switching between them keeps the
                // old sign and raises nothing.
                if (_thdThresholdPct != value)
                {
                    _thdThresholdPct = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ThdThresholdPct);
                    }
                }
            }
        }

        [DataMember]
        public double UnbalanceThresholdPct
        {
            get { return _unbalanceThresholdPct; }
            set
            {
                if (_unbalanceThresholdPct != value)
                {
                    _unbalanceThresholdPct = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => UnbalanceThresholdPct);
                    }
                }
            }
        }

        /// <summary>
        /// No setter limits its value to a range or relates the lower bound to the upper one; each
        /// accepts any double.
        /// </summary>
        [DataMember]
        public double RegulationLowerThresholdPctDeclaredVoltage
        {
            get { return _regulationLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (_regulationLowerThresholdPctDeclaredVoltage != value)
                {
                    _regulationLowerThresholdPctDeclaredVoltage = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => RegulationLowerThresholdPctDeclaredVoltage);
                    }
                }
            }
        }

        [DataMember]
        public double RegulationUpperThresholdPctDeclaredVoltage
        {
            get { return _regulationUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (_regulationUpperThresholdPctDeclaredVoltage != value)
                {
                    _regulationUpperThresholdPctDeclaredVoltage = value;

                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => RegulationUpperThresholdPctDeclaredVoltage);
                    }
                }
            }
        }
        #endregion
    }
}
