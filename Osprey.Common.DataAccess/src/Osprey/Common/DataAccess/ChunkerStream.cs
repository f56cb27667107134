using System;
using System.IO;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// A write-only stream that collects what a serializer writes and hands it out again in chunks,
    /// so a database link can yield its dump piece by piece without holding the whole of it:
    /// write, then <c>while (NextChunk()) yield return GetBytes();</c>.
    /// </summary>
    public class ChunkerStream : Stream
    {
        /// <summary>The largest chunk GetBytes hands out.</summary>
        public const int ChunkSize = 1024 * 1024;

        private readonly MemoryStream _pending = new MemoryStream();
        private long _written;

        /// <summary>True while written bytes wait to be taken with GetBytes.</summary>
        public bool NextChunk()
        {
            return _pending.Length > 0;
        }

        /// <summary>Takes up to ChunkSize of the waiting bytes, oldest first.</summary>
        public byte[] GetBytes()
        {
            var buffer = _pending.GetBuffer();
            int length = (int)_pending.Length;
            int count = Math.Min(length, ChunkSize);
            var chunk = new byte[count];
            Buffer.BlockCopy(buffer, 0, chunk, 0, count);
            // what is left moves to the front
            Buffer.BlockCopy(buffer, count, buffer, 0, length - count);
            _pending.SetLength(length - count);
            _pending.Position = _pending.Length;
            return chunk;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _pending.Write(buffer, offset, count);
            _written += count;
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => _written;

        public override long Position
        {
            get => _written;
            set => throw new NotSupportedException();
        }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _pending.Dispose();
            base.Dispose(disposing);
        }
    }
}
