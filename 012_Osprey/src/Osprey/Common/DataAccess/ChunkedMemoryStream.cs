namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The ChunkerStream under the names GetDatabaseDump reads it by:
    /// <c>while (BeginRead()) yield return ReadToEnd();</c>.
    /// </summary>
    public class ChunkedMemoryStream : ChunkerStream
    {
        /// <summary>True while written bytes wait to be read.</summary>
        public bool BeginRead() => NextChunk();

        /// <summary>Reads the next chunk of the waiting bytes.</summary>
        public byte[] ReadToEnd() => GetBytes();
    }
}
