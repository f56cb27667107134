/*
 * Two holders wrap values: one carries an object array in L, the other a single object in V, and
 * each can be built empty and filled through its property afterwards.
 */
using System.Buffers;
using System.Net.Sockets;

namespace Osprey.Common.Helpers
{
    internal class ValueListSerialized
    {
        public ValueListSerialized() { }

        public ValueListSerialized(object[] values)
        {
            L = values;
        }

        public object[] L { get; set; }
    }

    internal class ValueSerialized
    {
        public ValueSerialized() { }

        public ValueSerialized(object value)
        {
            V = value;
        }

        public object V { get; set; }
    }
}
