using System;
using ElreLin.Sender;

namespace GaldeRio.RecordTypes.Data
{
    /// <summary>
    /// Represents one single row of data of one Virtual Record as downloaded from an instrument.
    /// </summary>
    public interface IVectoGraphDataRecord
    {
        /// <summary>
        /// This is the timestamp of the row, used to order the records.
        /// </summary>
        DateTime RecordDate { get; }
    }
}
