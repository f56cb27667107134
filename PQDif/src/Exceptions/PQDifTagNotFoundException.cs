using PQDif.Physical;
using PQDif.Util;
using System;

namespace PQDif.Exceptions
{
    /// <summary>
    /// An exception indicating that a <see cref="PQDifGuid"/> that is expected to be found in a collection was not present.  This can also be an indication of a logic error or corruption in the <see cref="Body.PQDifFileBodyRecord"/>.
    /// </summary>
    public class PQDifTagNotFoundException : PQDifTagException
    {
        /// <summary>
        /// Constructs a new <see cref="PQDifTagNotFoundException"/>.
        /// </summary>
        public PQDifTagNotFoundException(PQDifGuid pqdifElementTag) :
            base(pqdifElementTag, String.Format("Tag {0} ({1}) not found.", pqdifElementTag.Name, pqdifElementTag.Guid.ToString()))
        {
        }
    }
}
