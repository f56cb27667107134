using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// A generic exception indicating that there is something wrong with the structure 
    /// of the PQDIF file being read, refined by the classes that derive from it.
    /// </summary>
    public abstract class PQDifException : Exception
    {
        /// <summary>
        /// Constructs a new <see cref="PQDifException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// is in error or being processed when a generic exception occurred, passing in a detailed <paramref name="reason"/>.
        /// </summary>
        /// <param name="recordNumber">The PQDif <see cref="Physical.PQDifRecord.RecordNumber"/> of the corrupt PQDIF record.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="reason">A clear explanation of what was attempted and what was not expected to happen in the process.</param>
        public PQDifException(int recordNumber, int fileHeaderPosition, string reason)
            : this(recordNumber, fileHeaderPosition, -1, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// is in error or being processed when a generic exception occurred, passing in a detailed <paramref name="reason"/>.
        /// </summary>
        /// <param name="recordNumber">The PQDif <see cref="Physical.PQDifRecord.RecordNumber"/> of the corrupt PQDIF record.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="fileBodyPosition">
        /// The absolute (0-based) unzipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Body.PQDifFileBodyRecord"/> begins.
        /// </param>
        /// <param name="reason">A clear explanation of what was attempted and what was not expected to happen in the process.</param>
        public PQDifException(int recordNumber, int fileHeaderPosition, int fileBodyPosition, string reason)
            : this(recordNumber, fileHeaderPosition, fileBodyPosition, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// is in error or being processed when a generic exception occurred, passing in a detailed <paramref name="reason"/> 
        /// and a reference to another <paramref name="innerException"/> representing the original exception or other 
        /// exceptions that led to this one.
        /// </summary>
        /// <param name="recordNumber">The PQDif <see cref="Physical.PQDifRecord.RecordNumber"/> of the corrupt PQDIF record.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="reason">A clear explanation of what was attempted and what was not expected to happen in the process.</param>
        /// <param name="innerException">A reference to the original or other exception that led to this one.</param>
        public PQDifException(int recordNumber, int fileHeaderPosition, string reason, Exception innerException)
            : this(recordNumber, fileHeaderPosition, -1, reason, innerException)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifException"/>, indicating that the given <paramref name="recordNumber"/> 
        /// is in error or being processed when a generic exception occurred, passing in a detailed <paramref name="reason"/> 
        /// and a reference to another <paramref name="innerException"/> representing the original exception or other 
        /// exceptions that led to this one.
        /// </summary>
        /// <param name="recordNumber">The PQDif <see cref="Physical.PQDifRecord.RecordNumber"/> of the corrupt PQDIF record.</param>
        /// <param name="fileHeaderPosition">
        /// The absolute (0-based) zipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Header.PQDifFileHeaderRecord"/> begins.
        /// </param>
        /// <param name="fileBodyPosition">
        /// The absolute (0-based) unzipped position in the PQDIF file where the <paramref name="recordNumber"/>'s
        /// <see cref="Body.PQDifFileBodyRecord"/> begins.
        /// </param>
        /// <param name="reason">A clear explanation of what was attempted and what was not expected to happen in the process.</param>
        /// <param name="innerException">A reference to the original or other exception that led to this one.</param>
        public PQDifException(int recordNumber, int fileHeaderPosition, int fileBodyPosition, string reason, Exception innerException)
            : base(reason, innerException)
        {
            // The three positions are stored exactly as given and never checked, so a caller that
            // passes -1 or a mismatched position gets that value printed in the message unchanged.
            // The constructors without a body position pass -1, which marks a failure found before
            // the body was reached, such as a header that could not be read.
            RecordNumber = recordNumber;
            // The header position counts bytes in the file as stored (zipped), while the body
            // position counts bytes after unzipping. So the two numbers are measured in different
            // spaces and cannot be subtracted to get a length.
            FileHeaderPosition = fileHeaderPosition;
            // Stays -1 for the header-only constructors. Code that reads this value should treat
            // -1 as "no body position" and not as an offset.
            FileBodyPosition = fileBodyPosition;
        }

        /// <summary>
        /// The PQDif <see cref="Physical.PQDifRecord.RecordNumber"/> of the corrupt PQDIF record.
        /// </summary>
        public int RecordNumber { get; private set; }

        /// <summary>
        /// The <see cref="Physical.PQDifRecord"/>'s 0-based <see cref="Header.PQDifFileHeaderRecord"/> position in the file.  Zipped.
        /// </summary>
        public int FileHeaderPosition { get; private set; }

        /// <summary>
        /// The <see cref="Physical.PQDifRecord"/>'s 0-based <see cref="Body.PQDifFileBodyRecord"/> position in the file. Unzipped.
        /// </summary>
        public int FileBodyPosition { get; private set; }

        /// <summary>
        /// Returns the exception message.  The base implementation overrides the original Message property 
        /// so that the string returned identifies the corrupt or problem <see cref="Physical.PQDifRecord"/> 
        /// and its position in the file.
        /// </summary>
        public override string Message
        {
            // Each override further down the chain calls base.Message and appends to it. So a
            // logical-record exception prints the base text, then the physical fields, then the
            // collection fields, always in that order.
            get
            {
                // The record number is labelled 1-based and the positions 0-based, so a maintainer
                // can compare them with file offsets without guessing. For example, record 3 whose
                // header starts at byte 512 and that failed before its body prints "RecordNumber=3
                // (1-based). FileHeaderPosition=512 (0-based). FileBodyPosition=-1 (0-based)."
                return String.Format("{0} RecordNumber={1} (1-based). FileHeaderPosition={2} (0-based). FileBodyPosition={3} (0-based).",
                    base.Message, RecordNumber, FileHeaderPosition, FileBodyPosition);
            }
        }
    }
}
