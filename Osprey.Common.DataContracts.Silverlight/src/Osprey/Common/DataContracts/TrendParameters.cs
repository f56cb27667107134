/*
 * Describes one trend parameter for display and lookup: its shown name, the table and column that
 * hold it, harmonic and variable flags, and the unit, SI, symbol and name of its parameter type.
 * The five backed members raise change notifications while IsNotifying is true. The four
 * parameter-type strings are plain auto-properties with no notification.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TrendParameters : DataContractBase
    {
        /// <summary>
        /// Backing fields for the notifying properties; writing these fields directly skips
        /// notification.
        /// </summary>
        private string _displayName;
        private string _columnName;
        private string _tableName;
        private bool _isHarmonic;
        private bool _isVariable;

        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // ReferenceEquals compares string instances, not contents, so an equal string held
                // in a different instance is still stored and raises a notification. Only the same
                // instance, or null replacing null, is skipped.
                if (!ReferenceEquals(_displayName, value))
                {
                    _displayName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DisplayName);
                }
            }
        }

        [DataMember]
        public string ColumnName
        {
            get { return _columnName; }
            set
            {
                if (!ReferenceEquals(_columnName, value))
                {
                    _columnName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ColumnName);
                }
            }
        }

        [DataMember]
        public string TableName
        {
            get { return _tableName; }
            set
            {
                if (!ReferenceEquals(_tableName, value))
                {
                    _tableName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TableName);
                }
            }
        }

        [DataMember]
        public bool IsHarmonic
        {
            get { return _isHarmonic; }
            set
            {
                if (!ReferenceEquals(_isHarmonic, value))
                {
                    _isHarmonic = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => IsHarmonic);
                }
            }
        }

        [DataMember]
        public bool IsVariable
        {
            get { return _isVariable; }
            set
            {
                if (!ReferenceEquals(_isVariable, value))
                {
                    _isVariable = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => IsVariable);
                }
            }
        }

        /// <summary>
        /// These four strings are only stored and serialized, so changing them gives bound views no
        /// signal.
        /// </summary>
        [DataMember]
        public string ParameterTypeUnit { get; set; }

        [DataMember]
        public string ParameterTypeSi { get; set; }

        [DataMember]
        public string ParameterTypeSymbol { get; set; }

        [DataMember]
        public string ParameterTypeName { get; set; }
    }
}
