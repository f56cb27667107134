/*
 * Holds a collection's child elements, which the encoder writes in list order, header by header.
 */
using System.Collections.Generic;

namespace PQDif.Physical
{
    public class PQDifCollectionElement : PQDifElement
    {
        public List<PQDifElement> Elements { get; set;} = new();

        public override string ToString()
        {
            return Name + $": {Elements.Count} elements, BodyPosition = {BodyPosition}";
        }
    }
}
