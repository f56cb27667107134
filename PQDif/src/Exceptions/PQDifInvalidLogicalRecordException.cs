using PQDif.Logical;
using PQDif.Physical;
using PQDif.Util;
using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception indicating that the <see cref="PQDifLogicalBase"/>'s <see cref="PQDifLogicalBase.Record"/> has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
    /// </summary>
    public class PQDifInvalidLogicalRecordException : PQDifInvalidPhysicalRecordException
    {
        /// <summary>
        /// Kept only to report the failure; the message getter reads it for the collection's tag
        /// and name.
        /// </summary>
        private PQDifCollectionElement _parentCollection;
        private PQDifGuid _pqdifElementTag;

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidLogicalRecordException"/> indicating that the <see cref="PQDifLogicalBase.Record"/> 
        /// of the given <paramref name="logicalRecord"/> has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="logicalRecord">A logical record, refined from the concept of a <see cref="Physical.PQDifRecord"/>, that has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.</param>
        /// <param name="pqdifElementTag">The <see cref="PQDifGuid"/> of the problem collection <see cref="Physical.PQDifElement"/> (usually a <see cref="Physical.PQDifCollectionElement"/>.</param>
        /// <param name="reason">A detailed description of the problem.</param>
        public PQDifInvalidLogicalRecordException(PQDifLogicalBase logicalRecord, PQDifGuid pqdifElementTag, string reason)
            : this(logicalRecord, pqdifElementTag, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidLogicalRecordException"/> indicating that the <see cref="PQDifLogicalBase.Record"/> 
        /// of the given <paramref name="logicalRecord"/> has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="logicalRecord">A logical record, refined from the concept of a <see cref="Physical.PQDifRecord"/>, that has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.</param>
        /// <param name="pqdifElementTag">The <see cref="PQDifGuid"/> of the problem collection <see cref="Physical.PQDifElement"/> (usually a <see cref="Physical.PQDifCollectionElement"/>.</param>
        /// <param name="reason">A detailed description of the problem.</param>
        /// <param name="innerException">An exception, <see cref="System.Exception"/> or one that derives from it, that was thrown by code that attempted to parse the file.</param>
        public PQDifInvalidLogicalRecordException(PQDifLogicalBase logicalRecord, PQDifGuid pqdifElementTag, string reason, Exception innerException)
            : this(logicalRecord.Record, logicalRecord.Collection, pqdifElementTag, reason, innerException)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidLogicalRecordException"/> indicating that the given <paramref name="record"/> 
        /// has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="record">A <see cref="Physical.PQDifRecord"/> that has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.</param>
        /// <param name="parentCollection">The parent <see cref="PQDifCollectionElement"/> that's problem tag we failed to parse successfully.</param>
        /// <param name="pqdifElementTag">The <see cref="PQDifGuid"/> of the problem collection's <see cref="Physical.PQDifElement"/> (usually a <see cref="Physical.PQDifCollectionElement"/>.</param>
        /// <param name="reason">A detailed description of the problem.</param>
        public PQDifInvalidLogicalRecordException(PQDifRecord record, PQDifCollectionElement parentCollection, PQDifGuid pqdifElementTag, string reason)
            : this(record, parentCollection, pqdifElementTag, reason, null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidLogicalRecordException"/> indicating that the given <paramref name="record"/> 
        /// has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.
        /// </summary>
        /// <param name="record">A <see cref="Physical.PQDifRecord"/> that has a problem in its <see cref="Body.PQDifFileBodyRecord"/>.</param>
        /// <param name="parentCollection">The parent <see cref="PQDifCollectionElement"/> that's problem tag we failed to parse successfully.</param>
        /// <param name="pqdifElementTag">The <see cref="PQDifGuid"/> of the problem collection's <see cref="Physical.PQDifElement"/> (usually a <see cref="Physical.PQDifCollectionElement"/>.</param>
        /// <param name="reason">A detailed description of the problem.</param>
        /// <param name="innerException">An exception, <see cref="System.Exception"/> or one that derives from it, that was thrown by code that attempted to parse the file.</param>
        public PQDifInvalidLogicalRecordException(PQDifRecord record, PQDifCollectionElement parentCollection, PQDifGuid pqdifElementTag, string reason, Exception innerException)
            : base(record, parentCollection.BodyPosition, pqdifElementTag.Guid, reason, innerException)
        {
            // The base constructor has already read parentCollection.BodyPosition and
            // pqdifElementTag.Guid. A null collection or tag therefore throws
            // NullReferenceException before these fields are assigned, and the intended exception
            // is never built.
            _parentCollection = parentCollection;
            // Stored as the whole PQDifGuid so the message can show its Name. The base class keeps
            // only the bare Guid.
            _pqdifElementTag = pqdifElementTag;
        }

        /// <summary>
        /// The problem tag's parent <see cref="Physical.PQDifCollectionElement"/>.
        /// </summary>
        public PQDifCollectionElement ParentCollection
        {
            get { return _parentCollection; }
        }

        /// <summary>
        /// The <see cref="Physical.PQDifCollectionElement"/> tag that resides in <see cref="ParentCollection"/>.
        /// </summary>
        public PQDifGuid PQDifElementTag
        {
            get { return _pqdifElementTag; }
        }

        /// <summary>
        /// Returns the exception message.  The base implementation overrides the original Message property 
        /// so that the string returned identifies the corrupt or problem <see cref="Physical.PQDifRecord"/> 
        /// and its position in the file.
        /// </summary>
        public override string Message
        {
            get
            {
                // The message reads ParentCollection.ElementPQDifTag without a null check. A
                // parent collection whose tag is null makes reading Message itself throw, which
                // can hide the original failure in a log. The problem tag is shown by Name only,
                // because its Guid is already in the base text as ElementTag.
                return String.Format("{0} ParentCollectionTag={1}. ParentCollectionName={2}. ProblemTag={3}.",
                    base.Message, ParentCollection.ElementPQDifTag.Guid.ToString(), ParentCollection.ElementPQDifTag.Name,
                    PQDifElementTag.Name);
            }
        }
    }
}
