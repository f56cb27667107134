/*
 * Holds a graph query's parameters and derives a period from them. Equality and hashing use only
 * FromGraph, ToGraph and Harmonic. ActualPeriod returns a set value unless it is zero, and
 * otherwise computes one from SelectedPeriod.
 */
using Osprey.Common.DataContracts;
using System;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    public class QueryParamsModel
    {
        private long _actualPeriod;

        public int MeterPointId;

        public DateTime FromGraph;

        public DateTime ToGraph;

        public TrendPeriod SelectedPeriod;

        public int SelectedVariablePeriod;

        public decimal Harmonic;
        public bool TimePeriodChecked;
        public bool BlockPeriodChecked;

        protected bool Equals(QueryParamsModel other)
        {
            return FromGraph.Equals(other.FromGraph) && ToGraph.Equals(other.ToGraph) && Harmonic == other.Harmonic;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = FromGraph.GetHashCode();
                // Hashes the same fields Equals compares, so equal objects get equal hashes;
                // unchecked lets the multiplication wrap instead of throwing.
                hashCode = (hashCode * 397) ^ ToGraph.GetHashCode();
                hashCode = (hashCode * 397) ^ Harmonic.GetHashCode();
                return hashCode;
            }
        }

        public int VariableMultiplier => TimePeriodChecked ? 60000 : 200;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact runtime type stops a subclass instance from equalling a base
            // instance.
            return obj.GetType() == GetType() && Equals((QueryParamsModel)obj);
        }

        public long ActualPeriod
        {
            get
            {
                // Setting zero restores the derived value, so zero cannot be kept as an override.
                if (_actualPeriod == 0)
                {
                    switch (SelectedPeriod)
                    {
                        case TrendPeriod.Ten_Minute:
                            return 600000;
                        case TrendPeriod.Ten_Second:
                            return 10000;
                        case TrendPeriod.Three_Second:
                            return 5500;
                        case TrendPeriod.Variable:
                            // With SelectedVariablePeriod 5 and TimePeriodChecked true: 1.9 × 5 ×
                            // 60000 = 570000, truncated to long.
                            return (long)(1.9 * SelectedVariablePeriod * VariableMultiplier);
                        default:
                            return 0;
                    }
                }
                return _actualPeriod;
            }
            set
            {
                _actualPeriod = value;
            }
        }
    }
}
