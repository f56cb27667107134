namespace Osprey.Common.DataContracts;

using System.IO;
using System.Threading;
using System.Threading.Tasks;

public static partial class ThreadExtensions
{
    /// <summary>
    /// net48 lacks Stream.ReadAtLeastAsync: reads until minimumBytes are in buffer or the stream ends
    /// (an early end returns fewer bytes instead of throwing).
    /// </summary>
    private static ValueTask<int> ReadAtLeastAsync(Stream stream, byte[] buffer, int minimumBytes, CancellationToken token)
    {
        return new ValueTask<int>(ReadAtLeastTask(stream, buffer, minimumBytes, token));
    }

    private static async Task<int> ReadAtLeastTask(Stream stream, byte[] buffer, int minimumBytes, CancellationToken token)
    {
        var total = 0;
        while (total < minimumBytes)
        {
            var read = await stream.ReadAsync(buffer, total, buffer.Length - total, token).ConfigureAwait(false);
            if (read == 0)
            {
                break;
            }

            total += read;
        }

        return total;
    }
}
