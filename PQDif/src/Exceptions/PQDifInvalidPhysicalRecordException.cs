using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception indicating that the <see cref="PQDifRecord"/> has a problem in it.
    /// </summary>
    public class PQDifInvalidPhysicalRecordException : PQDifException
    {
        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidPhysicalRecordException"/> indicating that the given <paramref name="record"/> 
        /// has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="record">The <see cref="PQDifRecord"/> with a suspected problem with the <see cref="Body.PQDifFileBodyRecord"/> or the code that processed it.</param>
        /// <param name="bodyPosition">The current position in stream when the problem occurred.</param>
        /// <param name="elementTag">The GUID of the <see cref="PQDifTagDictionary"/> that was being processed when the problem occurred.</param>
        /// <param name="reason">A the reason why the problem occurred, including what was attempted and what went wrong.</param>
        public PQDifInvalidPhysicalRecordException(PQDifRecord record, int bodyPosition, Guid elementTag, string reason)
            : this(record, bodyPosition, elementTag, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidPhysicalRecordException"/> indicating that the given <paramref name="record"/> 
        /// has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="record">The <see cref="PQDifRecord"/> with a suspected problem with the <see cref="Body.PQDifFileBodyRecord"/> or the code that processed it.</param>
        /// <param name="bodyPosition">The current position in stream when the problem occurred.</param>
        /// <param name="elementTag">The GUID of the <see cref="PQDifTagDictionary"/> that was being processed when the problem occurred.</param>
        /// <param name="reason">A the reason why the problem occurred, including what was attempted and what went wrong.</param>
        /// <param name="innerException">An exception, <see cref="System.Exception"/> or one that derives from it, that was thrown by code that attempted to parse the file.</param>
        public PQDifInvalidPhysicalRecordException(PQDifRecord record, int bodyPosition, Guid elementTag, string reason, Exception innerException)
            : base(record.RecordNumber, record.FileHeaderPosition, record.FileBodyPosition, reason, innerException)
        {
            // The record number and both file positions are copied from the record into the base
            // class when the exception is built. If the record is changed later, the values in the
            // message stay as they were when the exception was created.
            Record = record;
            // This is the position of the failing element inside the unzipped body. It differs
            // from FileBodyPosition, which is where the body starts, so the two values help locate
            // the failure within the body.
            BodyPosition = bodyPosition;
            ElementTag = elementTag;
        }

        /// <summary>
        /// The <see cref="PQDifRecord"/> that has a problem with its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        public PQDifRecord Record { get; private set; }

        /// <summary>
        /// The physical position in the file (unzipped).  This is the byte position reader before it began to parse the <see cref="PQDifTagDictionary"/> that is represented by <see cref="ElementTag"/>.
        /// </summary>
        public int BodyPosition { get; private set; }

        /// <summary>
        /// The <see cref="Guid"/> of the tag, known as a <see cref="PQDifTagDictionary"/> in memory that represents the element being parsed when the problem occurred.
        /// </summary>
        public Guid ElementTag { get; private set; }

        /// <summary>
        /// The friendly name of the tag's dictionary.
        /// </summary>
        public string ElementTagName
        {
            get
            {
                // A Guid with no entry in the tag table makes GetTag return null here. This path
                // expects that for unknown or corrupt tags.
                PQDifGuid guid = PQDifTags.GetTag(ElementTag);
                if (guid != null)
                {
                    return guid.Name;
                }

                // Falls back to the raw Guid text, so the message always has a value for
                // ElementTagName, even for unrecognised tags.
                return ElementTag.ToString();
            }
        }

        /// <summary>
        /// Returns the exception message.  The base implementation overrides the original Message property 
        /// so that the string returned identifies the corrupt or problem <see cref="PQDifRecord"/> 
        /// and its position in the file.
        /// </summary>
        public override string Message
        {
            get
            {
                // ElementTag and ElementTagName can show the same text when the tag is unknown;
                // that is expected.
                return String.Format("{0} BodyPosition={1} (0-based). ElementTag='{2}'. ElementTagName='{3}'.",
                    base.Message, BodyPosition, ElementTag, ElementTagName);
            }
        }
    }
}
