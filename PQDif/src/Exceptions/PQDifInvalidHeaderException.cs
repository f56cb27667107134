using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception indicating that the given <see cref="Physical.PQDifRecord"/> has an invalid <see cref="Header.PQDifFileHeaderRecord"/>.
    /// </summary>
    public class PQDifInvalidHeaderException : PQDifException
    {
        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidHeaderException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// has an invalid <see cref="Header.PQDifFileHeaderRecord"/>.
        /// </summary>
        /// <param name="recordNumber">The PQDif record number of the corrupt PQDIF record. This is a 1-based index.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="reason">A detailed description of the problem.</param>
        public PQDifInvalidHeaderException(int recordNumber, int fileHeaderPosition, string reason)
            : this(recordNumber, fileHeaderPosition, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidHeaderException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// has an invalid <see cref="Header.PQDifFileHeaderRecord"/>.
        /// </summary>
        /// <param name="recordNumber">The PQDif record number of the corrupt PQDIF record. This is a 1-based index.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="reason">A detailed description of the problem.</param>
        /// <param name="innerException">An exception, <see cref="System.Exception"/> or one that derives from it, that was thrown by code that attempted to parse the file.</param>
        public PQDifInvalidHeaderException(int recordNumber, int fileHeaderPosition, string reason, Exception innerException)
            : base(recordNumber, fileHeaderPosition, reason, innerException)
        {
        }
    }
}
