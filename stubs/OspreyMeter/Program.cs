// Stand-in for a modern Osprey meter (device): command line entry.
using System;
using System.IO;
using System.Text;
using Osprey.Common;

namespace OspreyMeter
{
    /// <summary>
    /// OspreyMeter.exe SERIAL PASSKEY [HOST] [PORT] [LISTENPORT]: writes SERIAL.meter (the meter file to import on the
    /// server), connects to HOST:PORT / PORT+1 (default 127.0.0.1:27033), hears servers' broadcasts on UDP PORT, with
    /// LISTENPORT accepts a server's availability connection on LISTENPORT / LISTENPORT+1, and serves until Enter.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: OspreyMeter.exe SERIAL PASSKEY [HOST] [PORT] [LISTENPORT]");
                return 2;
            }
            OspreyLogManager.SetLogFactory(new ConsoleLogFactory());
            var host = args.Length > 2 ? args[2] : "127.0.0.1";
            var port = args.Length > 3 ? int.Parse(args[3]) : 27033;
            using (var meter = new StandInOspreyMeter(args[0], Encoding.UTF8.GetBytes(args[1])))
            {
                File.WriteAllBytes(args[0] + ".meter", meter.CreateMeterFile());
                meter.Connect(host, port, port + 1);
                if (args.Length > 4) meter.AcceptServers("0.0.0.0", int.Parse(args[4]));
                Console.WriteLine($"Meter {args[0]} connected to {host}:{port}; Enter ends.");
                using (meter.ListenForServers("0.0.0.0", port))
                    Console.ReadLine();
            }
            return 0;
        }

        private sealed class ConsoleLogFactory : IOspreyLogFactory
        {
            public IOspreyLogger<T> CreateLogger<T>(OspreyLogNamespaces logNamespace, object state) where T : struct => new ConsoleLogger<T>(logNamespace);
        }

        private sealed class ConsoleLogger<T> : IOspreyLogger<T> where T : struct
        {
            public ConsoleLogger(OspreyLogNamespaces logNamespace) { LogNamespace = logNamespace; }
            public OspreyLogNamespaces LogNamespace { get; }
            public string Username { get; set; }
            public string OspreyUser { get; set; }
            private static void Write(string level, string format, Exception ex, object[] args) =>
                Console.WriteLine($"[{level}] " + (args != null && args.Length > 0 ? string.Format(format, args) : format) + (ex != null ? " " + ex.Message : ""));
            public void Trace(string formatString, params object[] parameters) { }
            public void Trace(T code, string formatString, params object[] parameters) { }
            public void DebugEnglish(string formatString, params object[] parameters) { }
            public void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Debug(T code, string formatString, params object[] parameters) { }
            public void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Info(T code, string formatString, params object[] parameters) => Write("Info", formatString, null, parameters);
            public void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Write("Info", formatString, null, parameters);
            public void Warn(T code, string formatString, Exception ex, params object[] parameters) => Write("Warn", formatString, ex, parameters);
            public void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Write("Warn", formatString, ex, parameters);
            public void Error(T code, string formatString, Exception ex, params object[] parameters) => Write("Error", formatString, ex, parameters);
            public void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Write("Error", formatString, ex, parameters);
            public void Critical(T code, string formatString, Exception ex, params object[] parameters) => Write("Critical", formatString, ex, parameters);
        }
    }
}
