using PQDif.Util;
using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception thrown when a PQDIF <see cref="PQDifGuid"/> has an invalid value.
    /// </summary>
    public class PQDifInvalidTagValueException : PQDifTagException
    {
        /// <summary>
        /// Constructs a new <see cref="PQDifInvalidTagValueException"/> indicating that the given <paramref name="pqdifElementTag"/> was found with an invalid <paramref name="value"/>.
        /// </summary>
        /// <param name="pqdifElementTag">A PQDif <see cref="PQDifGuid"/> found in a collection, <see cref="Tag.PQDifTagDictionary"/> or elsewhere.</param>
        /// <param name="value">The invalid string value associated with the tag.</param>
        public PQDifInvalidTagValueException(PQDifGuid pqdifElementTag, string value) : 
            base(pqdifElementTag, String.Format("Tag {0} ({1}) contains an invalid value: [{2}].", pqdifElementTag.Name, pqdifElementTag.Guid.ToString(), value))
        {
        }
    }
}
