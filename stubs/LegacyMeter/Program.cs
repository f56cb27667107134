// Stand-in for a legacy ProVo / VECTO meter: console entry point.
using System;
using System.Threading;

namespace LegacyMeter
{
    public static class Program
    {
        /// <summary>
        /// LegacyMeter.exe [port] [provoNumber] [vectoNumber]; defaults 2000, 1234, 5678. Runs until Enter or Ctrl-C (with no console input, until Ctrl-C).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2000;
            ushort provo = args.Length > 1 ? ushort.Parse(args[1]) : (ushort)1234;
            ushort vecto = args.Length > 2 ? ushort.Parse(args[2]) : (ushort)5678;
            using (var server = new LegacyMeterServer(port, provo, vecto))
            {
                Console.WriteLine("Legacy meter stand-in on 127.0.0.1:{0}: ProVo {1}, VECTO {2}; passwords {3}. Enter or Ctrl-C stops.",
                    server.Port, provo, vecto, string.Join("/", server.Provo.Passwords));
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
