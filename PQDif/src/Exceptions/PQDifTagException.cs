using PQDif.Util;
using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception indicating a problem with a <see cref="PQDifGuid"/> in a <see cref="Physical.PQDifCollectionElement"/>, <see cref="Physical.PQDifRecord"/> or <see cref="Tag.PQDifTagDictionary"/>.
    /// </summary>
    public class PQDifTagException : Exception
    {
        /// <summary>
        /// This class derives from Exception, not PQDifException, so it carries no record number or
        /// file position. Handlers that catch PQDifException will not catch it.
        /// </summary>
        private PQDifGuid _pqdifElementTag;

        /// <summary>
        /// Constructs a new <see cref="PQDifTagException"/> with the tag in question.
        /// </summary>
        public PQDifTagException(PQDifGuid pqdifElementTag, string message) : base(message)
        {
            // Stored as given without a null check. The derived classes read Name and Guid from
            // the tag while building their message, so a null tag fails there first.
            _pqdifElementTag = pqdifElementTag;
        }

        /// <summary>
        /// The PQDIF tag in question.
        /// </summary>
        public PQDifGuid PQDifElementTag
        {
            get { return _pqdifElementTag; }
        }
    }
}
