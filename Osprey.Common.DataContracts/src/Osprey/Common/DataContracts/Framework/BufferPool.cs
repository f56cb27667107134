namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

/// <summary>
/// Reuses large byte buffers for serialisation, compression and encryption, so calls do not keep
/// allocating on the large object heap. A buffer goes back to the pool when its item is disposed.
/// </summary>
public static class BufferPool
{
    public const int MegaByte = 1024 * 1024;

    /// <summary>
    /// Free buffers kept per buffer size; more are left to the garbage collector.
    /// </summary>
    private const int MaxFreePerSize = 8;

    private static readonly ConcurrentDictionary<int, ConcurrentBag<byte[]>> FreeBuffers = new ConcurrentDictionary<int, ConcurrentBag<byte[]>>();

    /// <summary>
    /// A buffer of exactly size bytes: callers take Buffer.Length as the size (the RPC's 5-byte
    /// call header, the fixed-size harmonic structures of the meter databases).
    /// </summary>
    public static BufferPoolItem GetBuffer(int size)
    {
        return new BufferPoolItem(Take(size), size);
    }

    /// <summary>
    /// A buffer of at least size bytes, rounded up to whole mebibytes (at least one).
    /// </summary>
    public static BufferPoolItem GetMBBuffer(long size)
    {
        if (size < 0 || size > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(nameof(size), size, "Buffer size out of range");
        }

        var megaBytes = Math.Max(1, (size + MegaByte - 1) / MegaByte);
        return new BufferPoolItem(Take((int)Math.Min(int.MaxValue, megaBytes * MegaByte)), (int)size);
    }

    /// <summary>
    /// For sizes computed with a margin (e.g. length * 1.004); the size is rounded up.
    /// </summary>
    public static BufferPoolItem GetMBBuffer(double size)
    {
        return GetMBBuffer((long)Math.Ceiling(size));
    }

    private static byte[] Take(int capacity)
    {
        if (FreeBuffers.TryGetValue(capacity, out var bag) && bag.TryTake(out var buffer))
        {
            return buffer;
        }

        return new byte[capacity];
    }

    internal static void Return(byte[] buffer)
    {
        var bag = FreeBuffers.GetOrAdd(buffer.Length, _ => new ConcurrentBag<byte[]>());
        if (bag.Count < MaxFreePerSize)
        {
            bag.Add(buffer);
        }
    }
}

/// <summary>
/// A pooled buffer. BufferLength is the number of bytes in use (initially the size asked for);
/// Buffer may be longer. Dispose hands the buffer back, after which it must not be used.
/// </summary>
public sealed class BufferPoolItem : IDisposable
{
    private byte[] _buffer;

    internal BufferPoolItem(byte[] buffer, int bufferLength)
    {
        _buffer = buffer;
        BufferLength = bufferLength;
    }

    public byte[] Buffer => _buffer ?? throw new ObjectDisposedException(nameof(BufferPoolItem));

    public int BufferLength { get; set; }

    public void Dispose()
    {
        var buffer = Interlocked.Exchange(ref _buffer, null);
        if (buffer != null)
        {
            BufferPool.Return(buffer);
        }
    }
}

/// <summary>
/// A growable memory stream whose storage comes from the buffer pool. Besides the Stream members it
/// copies to and from other streams with a timeout and cancellation, and encrypts or decrypts its
/// content in place.
/// </summary>
public class BufferPoolMemoryStream : Stream
{
    private BufferPoolItem _item;
    private long _length;
    private long _position;

    public BufferPoolMemoryStream()
    {
        _item = BufferPool.GetBuffer(64 * 1024);
    }

    public override bool CanRead => _item != null;

    public override bool CanSeek => _item != null;

    public override bool CanWrite => _item != null;

    public override long Length => _length;

    public override long Position
    {
        get => _position;
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }

            _position = value;
        }
    }

    /// <summary>
    /// The pooled storage; only the first Length bytes are content.
    /// </summary>
    public byte[] GetBuffer() => Item.Buffer;

    private BufferPoolItem Item => _item ?? throw new ObjectDisposedException(nameof(BufferPoolMemoryStream));

    public override void Flush()
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        var available = (int)Math.Max(0, Math.Min(count, _length - _position));
        System.Buffer.BlockCopy(Item.Buffer, (int)_position, buffer, offset, available);
        _position += available;
        return available;
    }

    public override int ReadByte()
    {
        if (_position >= _length)
        {
            return -1;
        }

        return Item.Buffer[_position++];
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        Position = origin switch
        {
            SeekOrigin.Begin => offset,
            SeekOrigin.Current => _position + offset,
            _ => _length + offset
        };
        return _position;
    }

    public override void SetLength(long value)
    {
        EnsureCapacity(value);
        if (value > _length)
        {
            Array.Clear(Item.Buffer, (int)_length, (int)(value - _length));
        }

        _length = value;
        if (_position > _length)
        {
            _position = _length;
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        var end = _position + count;
        EnsureCapacity(end);
        if (_position > _length)
        {
            Array.Clear(Item.Buffer, (int)_length, (int)(_position - _length));
        }

        System.Buffer.BlockCopy(buffer, offset, Item.Buffer, (int)_position, count);
        _position = end;
        if (end > _length)
        {
            _length = end;
        }
    }

    /// <summary>
    /// Reads once from source (at most count bytes) and appends what was read at the current position.
    /// Returns the number of bytes read: 0 at the end of the source.
    /// </summary>
    public int CopyFrom(Stream source, TimeSpan timeout, CancellationTokenSource token, int count)
    {
        EnsureCapacity(_position + count);
        var read = source.Read(Item.Buffer, (int)_position, count, timeout, token);
        _position += read;
        if (_position > _length)
        {
            _length = _position;
        }

        return read;
    }

    /// <summary>
    /// Copies from the current position to destination: count bytes, or everything left when count is negative.
    /// </summary>
    public void CopyTo(Stream destination, TimeSpan timeout, CancellationTokenSource token, int count = -1)
    {
        var remaining = (int)(_length - _position);
        var toCopy = count < 0 ? remaining : Math.Min(count, remaining);
        const int chunk = 64 * 1024;
        while (toCopy > 0)
        {
            if (token != null && token.IsCancellationRequested)
            {
                throw new OperationCanceledException(token.Token);
            }

            var size = Math.Min(chunk, toCopy);
            if (destination.CanTimeout)
            {
                destination.WriteTimeout = (int)Math.Min(int.MaxValue, Math.Max(1, timeout.TotalMilliseconds));
            }

            destination.Write(Item.Buffer, (int)_position, size);
            _position += size;
            toCopy -= size;
        }
    }

    /// <summary>
    /// Replaces the whole content with its encryption (decrypt false) or decryption (decrypt true)
    /// through transform, and leaves the position at 0.
    /// </summary>
    public void Crypt(ICryptoTransform transform, bool decrypt)
    {
        using (transform)
        {
            var result = transform.TransformFinalBlock(Item.Buffer, 0, (int)_length);
            _length = 0;
            _position = 0;
            Write(result, 0, result.Length);
            _position = 0;
        }
    }

    private void EnsureCapacity(long size)
    {
        if (size <= Item.Buffer.Length)
        {
            return;
        }

        var larger = size > BufferPool.MegaByte ? BufferPool.GetMBBuffer(size * 2) : BufferPool.GetBuffer((int)size * 2);
        System.Buffer.BlockCopy(_item.Buffer, 0, larger.Buffer, 0, (int)_length);
        _item.Dispose();
        _item = larger;
    }

    protected override void Dispose(bool disposing)
    {
        Interlocked.Exchange(ref _item, null)?.Dispose();
        base.Dispose(disposing);
    }
}
