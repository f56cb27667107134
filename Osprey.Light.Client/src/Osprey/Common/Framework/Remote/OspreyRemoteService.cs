/*
 * Runs a TCP remote-call service in which each client opens two connections, and also finds the
 * machine's local IPv4 addresses. Each listener instance is kept in a static map keyed by its
 * receive endpoint and owns up to two accept threads. The receive thread accepts a connection,
 * creates a session and writes the session's new 16-byte key back to the client. The send thread
 * accepts a second connection, reads a 16-byte key, finds the matching session, agrees a protocol
 * version byte and starts call handling. Sessions live in a per-instance dictionary until they are
 * disposed, or are swept if they never initialize.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Common.Services;

namespace Osprey.Common.Framework.Remote
{
    public class OspreyRemoteService
    {
        /// <summary>
        /// Holds every running listener, keyed by its receive endpoint; AddIPListener skips an
        /// endpoint that is already present. Start and the Stop methods lock on this object so that
        /// their enumerate-and-modify steps do not interleave.
        /// </summary>
        private static ConcurrentDictionary<IPEndPoint, OspreyRemoteService> _instances = new ConcurrentDictionary<IPEndPoint, OspreyRemoteService>();

        /// <summary>
        /// Starts with an empty handler, so the code can raise it without a null check even when no
        /// one has subscribed.
        /// </summary>
        public static event EventHandler ServiceTerminatedWithError = (s, e) => { };

        private static IOspreyLogger<OspreyCommonLogs> _loggerS = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

        /// <summary>
        /// Endpoint the receive thread binds to; it is set only by AddIPListener, so instances
        /// built by CreateSessionFactory leave it null.
        /// </summary>
        private IPEndPoint _receiveListeningSocketEP;
        /// <summary>
        /// Null when the send port is zero or negative; then no send thread runs, and HandleReceive
        /// may start call handling on the receive connection alone.
        /// </summary>
        private IPEndPoint _sendListeningSocketEP;


        /// <summary>
        /// Maps session keys to live sessions; every read and write takes a lock on this dictionary
        /// because accept handlers run on pool threads alongside the cleanup timer.
        /// </summary>
        private Dictionary<Guid, OspreyRemoteSession> _sessions = new Dictionary<Guid, OspreyRemoteSession>();

        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

        private CancelableThread _serverReceiveThread;
        private CancelableThread _serverSendThread;

        /// <summary>
        /// Builds the callback target for a session; it may be null, in which case HandleSend
        /// passes null and HandleReceive never starts call handling.
        /// </summary>
        private Func<OspreyRemoteSession, ICallbackTargetInfo> _targetFactoryMethod;

        private IPAddress _listeningIP;
        private int _receivePort;
        /// <summary>
        /// Shared by all callers: once set, GetInterfaces parses the plain text output of the ip
        /// command instead of the JSON output.
        /// </summary>
        private static bool _ipCommandNoJson;

        private OspreyRemoteService()
        {
        }

        /// <summary>
        /// When true, HandleSend offers protocol 4 to every matched session, whatever version its
        /// key lookup chose.
        /// </summary>
        public static bool UseLatestProtocol { get; set; } = false;

        public TimeSpan Timeout { get; private set; }

        /// <summary>
        /// Tries each source in turn and stops at the first that yields any IPv4 address: DNS for
        /// the host name, then DNS for the name with the domain suffix, then the Linux ip command,
        /// then the addresses of active TCP listeners. IPv6 results are dropped at every stage, and
        /// if no stage yields an address the method throws.
        /// </summary>
        public static List<IPAddress> LocalIPAddresses()
        {
            // Stays null if both lookups fail; the IPv4 filter below then adds nothing and the
            // later fallbacks run.
            IPHostEntry hostEntry = null;
            
            //Determine host name and domain name and attempt to resolve to IP(s) 
            string hostName = null;
            try
            {
                hostName = Dns.GetHostName();
                hostEntry = Dns.GetHostEntry(hostName);
            }
            catch (Exception ex)
            {
                // A null host name means Dns.GetHostName itself threw, so there is no name to
                // retry with a domain suffix.
                if (hostName != null)
                {
                    string domainName = null;
                    try
                    {
                        // Appends the machine's domain name to form a fully qualified name, for
                        // hosts whose short name does not resolve.
                        domainName = $"{hostName}.{IPGlobalProperties.GetIPGlobalProperties().DomainName}";
                        hostEntry = Dns.GetHostEntry(domainName);
                    }
                    catch (Exception ex2)
                    {
                        _loggerS.WarnR(OspreyCommonLogs.LGE00082, "Unable to resolve host: {0},",
                            ex, DateTime.UtcNow, true, hostName);
                        _loggerS.WarnR(OspreyCommonLogs.LGE00084, "Unable to resolve domain host: {0},",
                            ex2, DateTime.UtcNow, true, domainName);
                    }
                }
                else
                {
                    _loggerS.WarnR(OspreyCommonLogs.LGE00083, "No host to resolve",
                        ex, DateTime.UtcNow, true);
                }
            }

            var ipList = new List<IPAddress>();

            if (hostEntry != null)
            {
                // Keeps only IPv4 entries; a host that resolves only to IPv6 addresses leaves the
                // list empty and falls through to the next source.
                foreach (var ip in hostEntry.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipList.Add(ip);
                    }
                }
            }

            if (ipList.Count == 0)
            {
                //No IPv4 addresses from host or dns lookups.  Attempt to determine local IP from the network interfaces
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    //This is a linux platform. Use 'ip' to get local IP address
                    var localIps = GetInterfaces();

                    // Takes the first inet address of each interface, removes duplicates and
                    // nulls, then parses each string; interfaces with no addr_info or no inet
                    // entry add nothing.
                    ipList.AddRange(localIps.Select(x => x.addr_info?.FirstOrDefault(y => y.family == LinuxIpOutput.AddressFamily.inet)?.local).Distinct().Where(x => x != null).Select(x => IPAddress.Parse(x)));
                }
            }

            if (ipList.Count == 0)
            {
                //IP address was not resolveable by DNS or local host. Leverage active listeners on the machine to derive other valid listeners
                //This is mostly for use of Osprey on laptops that may not have any concrete IPs upon boot.
                var listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
                // The set removes duplicate addresses, since several listeners often share one
                // local address.
                HashSet<IPAddress> ipCollection = new HashSet<IPAddress>(listeners.Select(y => y.Address));

                // The all-zero IPv4 address and loopback are filtered out because they are not
                // usable addresses of this machine.
                var zeroAddress = new IPAddress(new byte[4]);
                var localHostAddress = new IPAddress(new byte[] {127,0,0,1});
                ipList = ipCollection.Where(x => x.AddressFamily == AddressFamily.InterNetwork && !x.Equals(zeroAddress) && !x.Equals(localHostAddress)).ToList();
            }

            if (ipList.Count == 0)
            {
                throw new Exception("Could not determine local IP");
            }

            return ipList;
        }

        /// <summary>
        /// Runs the ip command and returns one entry per interface. It returns an empty list off
        /// Unix and when the command fails in text mode. A failure in JSON mode sets the shared
        /// flag and retries once in text mode.
        /// </summary>
        public static List<LinuxIpOutput> GetInterfaces()
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix) return new List<LinuxIpOutput>();

                if (_ipCommandNoJson)
                {
                    // Processing the old school way
                    string cmdOut = SystemWithStdOut("ip", "-details address show", TimeSpan.FromSeconds(5));
                    // Splitting on both CR and LF with empty entries removed handles either line
                    // ending and skips blank lines.
                    var lines = cmdOut.Split("\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    LinuxIpOutput ifInfo = null;
                    var output = new List<LinuxIpOutput>();

                    foreach (var line in lines)
                    {
                        // Interface header lines start with the interface index, such as "2: eth0:
                        // <...>", so the text between the first and second colon is the name.
                        if (line.Length > 0 && char.IsDigit(line[0]))
                        {
                            //comprehend interface name
                            var segs = line.Split(new[] { ':' });
                            if (segs.Length > 1)
                            {
                                ifInfo = new LinuxIpOutput();
                                ifInfo.ifname = segs[1].Trim();
                                output.Add(ifInfo);
                            }
                        }
                        else if (ifInfo != null && line.TrimStart().StartsWith("inet "))
                        {
                            // For a line of the form "inet <addr>/<prefix> brd ...", the second
                            // space-separated token is the address with its prefix, and the part
                            // before the slash is kept.
                            var inetSegs = line.TrimStart().Split(new char[] { ' ' });
                            if (inetSegs.Length > 1)
                            {
                                // Each inet line replaces addr_info, so an interface with several
                                // IPv4 addresses ends up with only the last one listed.
                                ifInfo.addr_info = new List<LinuxIpOutput.AddrInfo>() { new LinuxIpOutput.AddrInfo() { family = LinuxIpOutput.AddressFamily.inet, local = inetSegs[1].Split(new char[] { '/' })[0].Trim() } };
                            }
                        }
                    }

                    return output;
                }
                else
                {
                    string cmdOut = SystemWithStdOut("ip", "-details -json address show", TimeSpan.FromSeconds(5));
                    var info = LinuxIpOutput.Parse(cmdOut);
                    // After the JSON call the shared flag is set and the method calls itself, so
                    // this call returns the text-mode result and later calls go straight to text
                    // mode.
                    if (!_ipCommandNoJson)
                    {
                        _ipCommandNoJson = true;
                        return GetInterfaces();
                    }
                    return info;
                }
            }
            catch (Exception ex)
            {
                // The flag makes the fallback happen only once; a failure that also occurs in text
                // mode is logged and gives an empty list instead of recursing again.
                if (!_ipCommandNoJson)
                {
                    _ipCommandNoJson = true;
                    return GetInterfaces();
                }
                _loggerS.Warn(OspreyCommonLogs.LGE00113, "ip command failed", ex);
                return new List<LinuxIpOutput>();
            }
        }

        static char[] _newline = "\n\r".ToCharArray();
        /// <summary>
        /// Starts a process without a shell and returns its standard output. On timeout it returns
        /// a message naming the command in place of output, and on any exception it logs and
        /// returns an empty string, so callers always receive a string.
        /// </summary>
        private static string SystemWithStdOut(string processName, string arguments = "", TimeSpan? timeout = null)
        {
            try
            {
                var processStartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    FileName = processName,
                    Arguments = arguments
                };
                using (var process = Process.Start(processStartInfo))
                {
                    if (timeout != null)
                    {
                        // The wait takes milliseconds as an int, so a five-second timeout is
                        // passed as 5000.
                        if (process.WaitForExit((int)timeout.Value.TotalMilliseconds) == false)
                        {
                            return $"Timeout on command '{processName} {arguments}'";
                        }
                    }
                    else
                    {
                        process.WaitForExit();
                    }
                    // Standard output is read only after the process has exited or the wait has
                    // ended.
                    return process.StandardOutput.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                _loggerS.ErrorR(OspreyCommonLogs.LGE00085, "Unable to execute process '{0} {1}'",
                    ex, DateTime.UtcNow, true, processName, arguments);
                return "";
            }
        }

        /// <summary>
        /// Opens a listener on the IPv4 wildcard address and one on the IPv6 wildcard address, both
        /// with the same ports and handlers. The lock keeps the existence check and registration in
        /// AddIPListener from running while another Start or Stop changes the map.
        /// </summary>
        public static void Start(int receivePort, int sendPort, TimeSpan timeout, Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod = null, Action<OspreyRemoteSession> connectionEstablishedHandler = null, bool isLocalHostListener = false, Action<Thread, object> stoppedNotification = null)
        {
            lock (_instances)
            {
                AddIPListener(IPAddress.Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification);
                AddIPListener(IPAddress.IPv6Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification);
            }
        }

        public event Action<OspreyRemoteSession> ConnectionEstablished;
        /// <summary>
        /// Creates and registers one listener for an address unless one already exists for the same
        /// receive endpoint. The receive thread always starts; the send thread starts only for a
        /// positive send port. Both threads are given the receive port as their state argument.
        /// </summary>
        public static void AddIPListener(IPAddress ipAddress, int receivePort, int sendPort, Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod, TimeSpan timeout, Action<OspreyRemoteSession> connectionEstablishedHandler, Action<Thread, object> stoppedNotification = null)
        {
            var receiveEP = new IPEndPoint(ipAddress, receivePort);

            if (!_instances.ContainsKey(receiveEP))
            {
                var sendEP = sendPort <= 0 ? null : new IPEndPoint(ipAddress, sendPort);

                var instance = new OspreyRemoteService()
                {
                    _receiveListeningSocketEP = receiveEP,
                    _sendListeningSocketEP = sendEP,
                    _targetFactoryMethod = targetFactoryMethod,
                    Timeout = timeout,
                    _listeningIP = ipAddress,
                    _receivePort = receivePort
                };

                // Each thread gets its own CancellationTokenSource, which StopService later
                // cancels to end that thread's accept loop.
                instance._serverReceiveThread = new CancelableThread((token, state) => instance.ServerReceiveThreadEntry(token, state), 
                    $"OspreyRemoteServiceReceive on {ipAddress} [{receivePort}|{sendPort}]", 
                    new CancellationTokenSource(), stoppedNotification, receivePort);
                instance._serverReceiveThread.Start(null);

                if (sendEP != null)
                {
                    instance._serverSendThread = new CancelableThread((token, state) => instance.ServerSendThreadEntry(token, state), 
                       $"OspreyRemoteServiceSend on {ipAddress} [{receivePort}|{sendPort}]", 
                        new CancellationTokenSource(), stoppedNotification, receivePort);
                    instance._serverSendThread.Start(null);
                }

                if (connectionEstablishedHandler != null)
                {
                    // The handler is added after both threads have started, so a connection
                    // finished before this line does not reach it.
                    instance.ConnectionEstablished += connectionEstablishedHandler;
                }
                _instances[receiveEP] = instance;
            }
        }
    
        /// <summary>
        /// Builds an instance that has no listeners and is not added to the static map; it can only
        /// create client sessions through CreateClientSession.
        /// </summary>
        public static OspreyRemoteService CreateSessionFactory(Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod, TimeSpan timeout)
        {
            var instance = new OspreyRemoteService()
            {
                _targetFactoryMethod = targetFactoryMethod,
                Timeout = timeout
            };
            
            return instance;
        }

        /// <summary>
        /// Stops every listener on both address families and then empties the map; StopService
        /// waits up to 15 seconds per thread, so this call can block for a long time.
        /// </summary>
        public static void Stop()
        {
            lock (_instances)
            {
                foreach (var instance in _instances.Values)
                {
                    instance.StopService();
                }
                _instances.Clear();
            }
        }

        /// <summary>
        /// Matches on the receive port alone, so a listener on either address family counts.
        /// </summary>
        public static bool IsServiceRunning(int receivePort)
        {
            lock (_instances)
            {
                return _instances.Any(x => x.Value._receivePort == receivePort);
            }
        }

        /// <summary>
        /// Takes a snapshot of the matches before removing them so the map is not changed while it
        /// is being enumerated. Removing an instance before stopping it means its receive thread
        /// sees the endpoint gone when cancellation ends the loop.
        /// </summary>
        public static void Stop(int receivePort)
        {
            lock (_instances)
            {
                var matches = _instances.Where(x => x.Value._receivePort == receivePort).ToArray();
                foreach (var kvp in matches)
                {
                    if (_instances.TryRemove(kvp.Key, out var instance))
                    {
                        instance.StopService();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a session with a fresh key and no socket; it is still tracked, and removed when
        /// its Disposing event fires.
        /// </summary>
        public OspreyRemoteSession CreateClientSession(CancellationTokenSource token)
        {
            return CreateSession(Guid.NewGuid(), null, token);
        }

        /// <summary>
        /// Cancels both token sources, wakes both threads, then waits up to 15 seconds for each to
        /// exit. A thread that does not exit in time is logged and its reference dropped, so a
        /// later call will not wait on it again.
        /// </summary>
        private void StopService()
        {
            _serverReceiveThread?.CancellationTokenSource.Cancel();

            // Causes a wakeup on the thread to cancel faster
            _serverReceiveThread?.Cancel();

            _serverSendThread?.CancellationTokenSource.Cancel();

            // Causes a wakeup on the thread to cancel faster
            _serverSendThread?.Cancel();

            if (_serverReceiveThread?.Thread.Join(TimeSpan.FromSeconds(15)) == false)
            {
                _logger.Warn(OspreyCommonLogs.LGE00124, "Osprey remote service {0} (Receive) failed to shutdown timeously", null, _serverReceiveThread.Thread.Name);
                _serverReceiveThread = null;
            }

            if (_serverSendThread?.Thread.Join(TimeSpan.FromSeconds(15)) == false)
            {
                _logger.Warn(OspreyCommonLogs.LGE00134, "Osprey remote service {0} (Send) failed to shutdown timeously", null, _serverSendThread.Thread.Name);
                _serverSendThread = null;
            }
        }

        private OspreyRemoteSession CreateSession(Guid sessionKey, Socket receiveSocket, CancellationTokenSource token)
        {
            lock (_sessions)
            {
                // Passes the instance timeout and the caller's token source into the session; a
                // key already in the map is overwritten by the new session.
                var session = new OspreyRemoteSession(receiveSocket, sessionKey, Timeout, token);
                
                // The session takes itself out of the map through Session_Disposing, so callers do
                // not remove it by hand.
                session.Disposing += Session_Disposing;
                
                _sessions[sessionKey] = session;

                return session;
            }
        }

        private void Session_Disposing(IOspreySession session)
        {
            lock (_sessions)
            {
                _sessions.Remove(session.SessionKey);
                // Unsubscribing here, under the same lock, means a second Disposing event from
                // this session does not reach this instance.
                session.Disposing -= Session_Disposing;
            }
        }

        /// <summary>
        /// Runs every 10 minutes on the cleanup timer. Sessions created more than 10 minutes ago
        /// that never initialized are disposed, which includes receive connections whose matching
        /// send connection never arrived.
        /// </summary>
        private void DoSessionCleanup()
        {
            try
            {
                OspreyRemoteSession[] sessions;
                lock (_sessions)
                {
                    // Copies the sessions under the lock and disposes them outside it, because
                    // disposing takes the same lock to remove entries from the dictionary being
                    // read.
                    sessions = _sessions.Values.ToArray();
                }

                // Compares against local time and CreateTime directly, so a session is swept only
                // if CreateTime is also in local time.
                var expiredTime = DateTime.Now.AddMinutes(-10);
                foreach (var session in sessions)
                {
                    if (session.CreateTime < expiredTime && !session.Initialized)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(OspreyCommonLogs.LGE00137, "Error cleaning up expired sessions", ex);
            }
        }


        /// <summary>
        /// Wraps the receive loop with logging and a five-minute watchdog registration. Any
        /// exception that escapes the loop is logged and raises ServiceTerminatedWithError, and the
        /// finally block removes the watch whether the thread ended normally or not.
        /// </summary>
        private void ServerReceiveThreadEntry(CancellationTokenSource tokenSource, object state)
        {
            try
            {
                try
                {
                    _logger.Info(OspreyCommonLogs.LGE00165, "RPC receive service thread started on {0}", _listeningIP);

                    WatchdogService.DefaultService.AddWatch(CancelableThread.GetCancelableThread(Thread.CurrentThread), TimeSpan.FromMinutes(5), true);

                    // This method will block.
                    ServerReceiveThread(tokenSource);

                    _logger.Info(OspreyCommonLogs.LGE00166, "RPC receive service thread terminated on {0}", _listeningIP);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error cause the RPC receive server thread to exit: " + ex);
                    _logger.Error(OspreyCommonLogs.LGE00028, "An error cause the RPC receive service thread to exit on {0}", ex, _listeningIP);
                    ServiceTerminatedWithError(this, EventArgs.Empty);
                }
            }
            finally
            {
                WatchdogService.DefaultService.RemoveWatch();
            }
        }

        /// <summary>
        /// Waits for a connection in slices of at most 500 ms, patting the watchdog after each
        /// slice so a quiet listener is not treated as hung. Returns null once cancellation is
        /// requested, even if a connection arrived at the same moment.
        /// </summary>
        public Socket Accept(Socket listeningSocket, CancellationTokenSource tokenSource)
        {
           var asyncResult = listeningSocket.BeginAccept(null, null);

           while (!asyncResult.IsCompleted && !tokenSource.IsCancellationRequested)
           {
               asyncResult.AsyncWaitHandle.WaitOne(500);
               WatchdogService.DefaultService.Pat();
           }

           if (tokenSource.IsCancellationRequested) return null;

           // EndAccept throws if the accept itself failed, and the calling loop catches and counts
           // that exception.
           var rVal = listeningSocket.EndAccept(asyncResult);
           
           if (rVal == null) throw new Exception("Error on accepting connection");

           return rVal;
        }


        /// <summary>
        /// Binds and listens on the receive endpoint, then accepts connections until cancelled,
        /// handing each one to a pool task. Accept errors are logged by severity. More than 15
        /// errors within one clock minute, or any error that is neither a connection reset nor
        /// caused by cancellation, asks the watchdog to shut down.
        /// </summary>
        private void ServerReceiveThread(CancellationTokenSource tokenSource)
        {
            var lep = _receiveListeningSocketEP;

            // The cleanup timer belongs to this thread's run of the loop; its first tick comes 10
            // minutes after the loop starts.
            var cleanupTimer = new Timer(x => DoSessionCleanup(), null, TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(10));

            var listeningSocket = new Socket(lep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
                listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);
                listeningSocket.Bind(lep);
                // The largest backlog is requested; the operating system may use a smaller limit.
                listeningSocket.Listen(Int32.MaxValue);

                DateTime lastErrorTime = DateTime.MinValue;
                int repeatedErrors = 0;
                while (!tokenSource.IsCancellationRequested)
                {
                    try
                    {
                        var receiveSocket = Accept(listeningSocket, tokenSource);

                        if (receiveSocket != null)
                        {
                            // Handling on a pool task lets the loop go straight back to accepting
                            // while the session handshake runs.
                            Task.Run(() => HandleReceive(receiveSocket, tokenSource));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Error code 10054 is a connection reset by the peer, which is expected
                        // from dropped clients and is not treated as a reason to shut down.
                        if (!tokenSource.IsCancellationRequested && !(ex is SocketException && ((SocketException) ex).ErrorCode == 10054))//Don't log connection resets
                        {
                            _logger.Error(OspreyCommonLogs.LGE00136, "Error while accepting receive connection", ex);
                            WatchdogService.DefaultService.InvokeShutdown();
                        }

                        if (tokenSource.IsCancellationRequested)
                        {
                            // If the endpoint is still registered after cancellation, the loop
                            // ended without Stop(port) removing it first, so this is logged as a
                            // warning instead of a debug message.
                            if (_instances.ContainsKey(lep))
                            {
                                _logger.Warn(OspreyCommonLogs.LGE00167, "Receive handling terminated unexpectedly after cancel request for {0}", null, lep);
                            }
                            else
                            {
                                _logger.Debug(OspreyCommonLogs.LGE00163, "Receive handling terminated after cancel request for {0}", lep);
                            }
                        }

                        // Rounds the UTC time down to the whole minute, so errors at 10:05:12 and
                        // 10:05:48 share one time bucket while an error at 10:06:01 starts a new
                        // one.
                        var currentErrorTime = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute * TimeSpan.TicksPerMinute);
                        if (currentErrorTime == lastErrorTime)
                        {
                            // The first error in a bucket sets the count to 1, so the sixteenth
                            // error in the same minute raises it to 16 and triggers the shutdown.
                            repeatedErrors++;
                            if (repeatedErrors > 15)
                            {
                                _logger.Error(OspreyCommonLogs.LGE00140, "Repeated errors while accepting receive connection", ex);
                                WatchdogService.DefaultService.InvokeShutdown();
                            }
                            else
                            {
                                _logger.Debug(OspreyCommonLogs.LGE00139, "Error accepting receive connection: {0}", ex);
                            }
                        }
                        else
                        {
                            repeatedErrors = 1;
                            lastErrorTime = currentErrorTime;
                            _logger.Debug(OspreyCommonLogs.LGE00141, "Error accepting receive connection: {0}", ex);
                        }
                    }
                }
            }
            finally
            {
                // Linger is turned off so disposing the listener closes it at once instead of
                // waiting for unsent data.
                listeningSocket.LingerState = new LingerOption(false, 0);
                listeningSocket.Dispose();
            }
        }

        /// <summary>
        /// Runs on a pool task for each accepted receive connection. It applies the service
        /// timeouts, creates a session for the socket and sends its new 16-byte key as the first
        /// bytes. When there is no send listener, it may start call handling on this connection
        /// alone.
        /// </summary>
        private void HandleReceive(Socket receiveSocket, CancellationTokenSource tokenSource)
        {
            OspreyRemoteSession session = null;
            try
            {
                if (receiveSocket == null)
                {
                    _logger.Debug(OspreyCommonLogs.LGE00161, "Could not start receive handling - socket is null");
                    return;
                }

                receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
                receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);

                // A connection accepted just as shutdown began is closed without creating a
                // session.
                if (!tokenSource.IsCancellationRequested)
                {
                    var nwStream = new NetworkStream(receiveSocket);
                    var bw = new BinaryWriter(nwStream);

                    var sessionKey = Guid.NewGuid();
                    session = CreateSession(sessionKey, receiveSocket, tokenSource);
                    // The client must send these same 16 bytes, or their bitwise inverse, on its
                    // send connection for HandleSend to match it to this session.
                    bw.Write(sessionKey.ToByteArray());

                    if (_sendListeningSocketEP == null && _targetFactoryMethod != null)
                    {
                        var targetInfo = _targetFactoryMethod(session);
                        // Without a send listener there is never a second connection, so the
                        // target info decides whether this receive socket carries the calls
                        // itself.
                        if (targetInfo.StartReceiveCallHandlingOnReceiveConnect)
                        {
                            session.InitiateListenerSession(targetInfo, null, true);
                        }
                    }
                }
                else
                {
                    receiveSocket.Dispose();
                }
            }
            catch (Exception ex)
            {
                _logger.Info(OspreyCommonLogs.LGE00010, "Error while handling receive socket", ex);
                if (ex is OutOfMemoryException)
                {
                    ServiceTerminatedWithError(this, EventArgs.Empty);
                }
                // The session is disposed before the socket so it is removed from the map and not
                // left for the cleanup timer.
                session?.Dispose();
                receiveSocket.Dispose();

                if (ex is OutOfMemoryException)
                {
                    ServiceTerminatedWithError(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Mirrors ServerReceiveThreadEntry for the send listener: registers a five-minute
        /// watchdog, runs the blocking loop, logs and raises ServiceTerminatedWithError on failure,
        /// and always removes the watch.
        /// </summary>
        private void ServerSendThreadEntry(CancellationTokenSource tokenSource, object state)
        {
            try
            {
                try
                {
                    _logger.DebugEnglish("RPC send service thread started on " + _listeningIP);

                    WatchdogService.DefaultService.AddWatch(CancelableThread.GetCancelableThread(Thread.CurrentThread), TimeSpan.FromMinutes(5), true);
                    // This method will block.
                    ServerSendThread(tokenSource);

                    _logger.DebugEnglish("RPC send service thread terminated on " + _listeningIP);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error cause the RPC send server thread to exit: " + ex);
                    _logger.Error(OspreyCommonLogs.LGE00135, "An error cause the RPC send server thread to exit", ex);
                    ServiceTerminatedWithError(this, EventArgs.Empty);
                }
                
            }
            finally
            {
                // Remove the watchdog for this thread
                WatchdogService.DefaultService.RemoveWatch();
            }
        }

        /// <summary>
        /// Accepts send connections until cancelled and hands each to HandleSend on a pool task.
        /// Connection resets are only warned about, cancellations are logged at info level, and any
        /// other accept error asks the watchdog to shut down.
        /// </summary>
        private void ServerSendThread(CancellationTokenSource tokenSource)
        {
            var lep = _sendListeningSocketEP;

            var listeningSocket = new Socket(lep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
            listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);
            try
            {
                listeningSocket.Bind(lep);
                listeningSocket.Listen(Int32.MaxValue);

                while (!tokenSource.IsCancellationRequested)
                {
                    try
                    {
                        var sendSocket = Accept(listeningSocket, tokenSource);
                        if (sendSocket != null)
                        {
                            // A send listener on port 27030 passes true, which turns off the
                            // start-up log line in HandleSend and is passed on as the
                            // dispose-logging setting for the session.
                            Task.Run(() => HandleSend(sendSocket, tokenSource, lep.Port == 27030));
                        }
                    }
                    catch (Exception ex)
                    {
                        if (tokenSource.IsCancellationRequested)
                        {
                            _logger.Debug(OspreyCommonLogs.LGE00164, "Send handling terminated after cancel request for {0}", lep);
                        }
                        // Resets that happen after cancellation are not logged, since they are
                        // expected while shutting down.
                        if (ex is SocketException socketEx && socketEx.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            if (!tokenSource.IsCancellationRequested)
                                _logger.Warn(OspreyCommonLogs.LGE00145, "Error while accepting send socket - remote host focibly closed connection", ex);
                        }
                        else if (ex is OperationCanceledException)
                        {
                            _logger.Info(OspreyCommonLogs.LGE00158, "Send thread operation was cancelled", ex); 
                        }
                        else
                        {
                            _logger.Error(OspreyCommonLogs.LGE00138, "Error while accepting send connection", ex);
                            WatchdogService.DefaultService.InvokeShutdown();
                        }
                    }
                }
            }
            finally
            {
                listeningSocket.LingerState = new LingerOption(false, 0);
                listeningSocket.Dispose();
            }
        }

        /// <summary>
        /// Matches a send connection to the session created by HandleReceive, using the 16-byte key
        /// the client sends first. It then agrees a protocol version and starts listener handling
        /// on the session. An unmatched key closes the socket, and any error disposes both the
        /// session and the socket.
        /// </summary>
        private void HandleSend(Socket sendSocket, CancellationTokenSource tokenSource, bool disableDisposeLogging)
        {
            OspreyRemoteSession session = null;
            try
            {
                if (sendSocket == null)
                {
                    _logger.Debug(OspreyCommonLogs.LGE00162, "Could not start send handling - socket is null");
                    return;
                }

                sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
                sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);

                if (!tokenSource.IsCancellationRequested)
                {
                    var nwStream = new NetworkStream(sendSocket);

                    // Reading the session key is a manual process
                    // because mono does not support the FileStream apis
                    // that let you seek to specific points and determine position.
                    // We can than treat reading it as a special case that
                    // simply does not seek and read a 16 byte block off the start
                    var sessionKeyBytes = new byte[16];
                    int readBytes = 0;

                    // Reads in a loop because one read can return fewer than 16 bytes; each pass
                    // asks only for the bytes still missing.
                    while (readBytes < sessionKeyBytes.Length)
                    {
                        var bytesRead = nwStream.Read(sessionKeyBytes, readBytes, sessionKeyBytes.Length - readBytes, Timeout, tokenSource);

                        if (tokenSource.IsCancellationRequested)
                        {
                            throw new OperationCanceledException();
                        }

                        // Zero bytes means the peer closed the connection before sending the whole
                        // key.
                        if (bytesRead == 0)
                        {
                            throw new Exception("Unable to read from stream");
                        }

                        readBytes += bytesRead;
                    }

                    Guid sessionKey = new Guid(sessionKeyBytes);
                    session = GetSession(sessionKey);
                    // Each byte is inverted and the lookup is tried again; a key matched this way
                    // keeps the session's existing protocol version instead of being set to 1.
                    if (session == null)
                    {
                        //Check for reverse mask
                        for (int i = 0; i < sessionKeyBytes.Length; i++)
                        {
                            sessionKeyBytes[i] = (byte) ~sessionKeyBytes[i];
                        }
                        sessionKey = new Guid(sessionKeyBytes);
                        session = GetSession(sessionKey);
                    }
                    else
                    {
                        // An exact key match selects protocol 1.
                        session.ProtocolVersion = 1;
                    }

                    if (session == null)
                    {
                        sendSocket.Dispose();
                    }
                    else
                    {
                        if (UseLatestProtocol)
                        {
                            session.ProtocolVersion = 4;
                        }

                        var bw = new BinaryWriter(nwStream);
                        // The version is sent as one byte; a negotiated value above 255 would be
                        // truncated by the cast.
                        var protocolVersion = (byte)(session?.ProtocolVersion ?? 0);
                        bw.Write(protocolVersion);
                        // For versions above 1 the peer answers with its own version byte, which
                        // becomes the session's version; ReadByte returns -1 if the stream ends
                        // first.
                        if (session.ProtocolVersion > 1)
                        {
                            session.ProtocolVersion = nwStream.ReadByte();
                        }

                        if (!disableDisposeLogging)
                        {
                            _logger.Debug(OspreyCommonLogs.LGE00107, "Started session with {0} using protocol {1}", sendSocket.RemoteEndPoint, session.ProtocolVersion);
                        }

                        // The target factory is called once per session here; with no factory the
                        // session starts with a null target.
                        session.InitiateListenerSession(sendSocket, _targetFactoryMethod?.Invoke(session), disableDisposeLogging);
                        // The event is raised only after listener handling has started, so
                        // handlers see a session that is already running.
                        ConnectionEstablished?.Invoke(session);
                    }
                }
                else
                {
                    sendSocket.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Cancellation during the key read arrives as OperationCanceledException and is
                // logged only at debug level.
                if (ex is OperationCanceledException)
                {
                    _logger.Debug(OspreyCommonLogs.LGE00142, "Closed connection because shutdown requested", ex);
                }
                else
                {
                    _logger.Warn(OspreyCommonLogs.LGE00011, "Error while accepting send connection", ex);
                }
                session?.Dispose();
                sendSocket?.Dispose();
                if (ex is OutOfMemoryException)
                {
                    ServiceTerminatedWithError(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Looks up a session under the shared lock and returns null for an unknown key instead of
        /// throwing.
        /// </summary>
        private OspreyRemoteSession GetSession(Guid sessionKey)
        {
            lock (_sessions)
            {
                if (_sessions.TryGetValue(sessionKey, out var session))
                {
                    return session;
                }
                return null;
            }
        }
    }
}
