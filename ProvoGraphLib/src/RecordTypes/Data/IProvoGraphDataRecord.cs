using System;

namespace ProvoGraphLib.RecordTypes.Data
{
    /// <summary>
    /// A common interface for all decoded records so they have a common DateTime on which to be ordered.
    /// </summary>
    public interface IProvoGraphDataRecord
    {
        /// <summary>
        /// Gets the start date.
        /// </summary>
        /// <value>The start date.</value>
        DateTime RecordDate { get; }
    }
}
