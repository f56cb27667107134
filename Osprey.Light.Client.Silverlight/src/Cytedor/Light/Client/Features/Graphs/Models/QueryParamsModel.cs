/*
 * Holds the query settings for a trend graph: meter point, time range, period choice, harmonic and
 * two flags, plus a derived period length. Equality and hashing use only the time range and
 * harmonic. ActualPeriod is computed from the selected period unless a non-zero value has been
 * set.
 */
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    using System;

    public class QueryParamsModel
    {
        private long _actualPeriod;
        /// <summary>
        /// Scale for SelectedVariablePeriod: 200 while TimePeriodChecked is false, 60000 when it is
        /// true.
        /// </summary>
        public int VariableMultiplier
        {
            get
            {
                if (!TimePeriodChecked) return 200;
                return 60000;
            }
        }

        #region Value equality

        /// <summary>
        /// Only FromGraph, ToGraph and Harmonic are compared, matching GetHashCode; meter point,
        /// period fields and flags are ignored.
        /// </summary>
        protected bool Equals(QueryParamsModel other)
        {
            return (FromGraph.Equals(other.FromGraph)) &&
                (ToGraph.Equals(other.ToGraph)) &&
                (Harmonic == other.Harmonic);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            return obj.GetType() == GetType() && Equals((QueryParamsModel)obj);
        }

        public override int GetHashCode()
        {
            return (((FromGraph.GetHashCode() * 397) ^ ToGraph.GetHashCode()) * 397) ^ Harmonic.GetHashCode();
        }

        #endregion

        public long ActualPeriod
        {
            get
            {
                // Zero means unset, so the value is derived, and setting 0 restores derivation.
                // Example: Variable with SelectedVariablePeriod 5 gives 1.9 × 5 × 60000 = 570000
                // when TimePeriodChecked is true and 1.9 × 5 × 200 = 1900 when it is false.
                if (_actualPeriod == 0)
                {
                    switch (SelectedPeriod)
                    {
                        case TrendPeriod.TenMinutes:
                            return 600000;
                        case TrendPeriod.TenSeconds:
                            return 10000;
                        case TrendPeriod.ThreeSeconds:
                            return 5500;
                        case TrendPeriod.Variable:
                            return (long)(1.9 * SelectedVariablePeriod * VariableMultiplier);
                    }
                }
                // A period outside the four cases, with nothing set, returns 0.
                return _actualPeriod;
            }
            set { _actualPeriod = value; }
        }

        public int MeterPointId;
        public DateTime FromGraph;
        public DateTime ToGraph;
        public TrendPeriod SelectedPeriod;
        public int SelectedVariablePeriod;
        public decimal Harmonic;
        public bool TimePeriodChecked;
        public bool BlockPeriodChecked;
    }
}
