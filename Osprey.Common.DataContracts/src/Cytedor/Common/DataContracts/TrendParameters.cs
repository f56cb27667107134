/*
 * Describes a trend parameter for display and storage: display name, column and table names,
 * harmonic and variable flags, plus unit, SI, symbol and name text for its parameter type.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[System.Serializable]
	[DataContract]
    public class TrendParameters : DataContractBase
	{
        private string _displayName;
		private string _columnName;
        private string _tableName;
        private bool _isHarmonic;
        private bool _isVariable;

		/// <summary>
		/// Each of the five backed properties raises a change notification through DataContractBase
		/// only when the value changes and IsNotifying is on. Strings are compared by reference, so
		/// equal text in a new string instance still counts as a change; bools are compared by
		/// value.
		/// </summary>
		[DataMember]
        public string DisplayName
		{
			get { return _displayName; }
			set{ if ((object)_displayName != (object)value){  _displayName = value; if (base.IsNotifying){ base.NotifyOfPropertyChange(() => DisplayName);}}}
		}

		[DataMember]
		public string ColumnName
		{
			get { return _columnName; }
			set { if ((object)_columnName != (object)value) { _columnName = value;  if (base.IsNotifying) { base.NotifyOfPropertyChange(() => ColumnName); } } }
		}

		[DataMember]
        public string TableName
		{
			get { return _tableName; }
			set { if ((object)_tableName != (object)value) { _tableName = value; if (base.IsNotifying) { base.NotifyOfPropertyChange(() => TableName); } } }
		}

		[DataMember]
		public bool IsHarmonic
		{
			get { return _isHarmonic;  }
			set { if (_isHarmonic != value) { _isHarmonic = value;  if (base.IsNotifying) { base.NotifyOfPropertyChange(() => IsHarmonic); } } }
		}

        [DataMember]
        public bool IsVariable
        {
            get { return _isVariable; }
            set { if (_isVariable != value) { _isVariable = value; if (base.IsNotifying) { base.NotifyOfPropertyChange(() => IsVariable); } } }
        }

        /// <summary>
        /// These four auto-properties raise no notification when set.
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
