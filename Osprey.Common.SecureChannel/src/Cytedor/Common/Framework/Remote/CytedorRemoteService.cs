/*
 * Runs a TCP remote-call service in which each client opens two connections. On the receive
 * connection, the server creates a session under a new key and writes that key's 16 bytes back. On
 * the send connection, the client echoes the key so the server can pair the socket with the stored
 * session and exchange a protocol byte. Static Start and AddIPListener register one instance per
 * receive endpoint, each with a receive listener thread and, when a send port is given, a send
 * listener thread; both accept under a watchdog and hand every socket to a pool task.
 * LocalIPAddresses and GetInterfaces find local IPv4 addresses, falling back to parsing the output
 * of the Linux ip command.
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
using Osprey.Common.Services;


namespace Osprey.Common.Framework.Remote
{
    /// <summary>
    /// Each instance owns the sessions and listener threads for one receive endpoint; the static
    /// members create, track and stop the instances.
    /// </summary>
    public class OspreyRemoteService
    {
        /// <summary>
        /// Read on every send connection; when true, the offered protocol byte is forced to 3
        /// whatever the key lookup decided.
        /// </summary>
        public static bool UseLatestProtocol { get; set; }

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check; raised when a
        /// listener thread ends with an exception or a connection handler hits
        /// OutOfMemoryException.
        /// </summary>
        public static event EventHandler ServiceTerminatedWithError = (s, e) => { };

        /// <summary>
        /// Applied as the receive and send timeout of listening and accepted sockets, handed to
        /// every session, and used as the read timeout for the echoed session key.
        /// </summary>
        public TimeSpan Timeout { get; private set; }
        /// <summary>
        /// Raised only on the send-connection path, after the session's listener has been started
        /// on that socket.
        /// </summary>
        public event Action<OspreyRemoteSession> ConnectionEstablished;

        /// <summary>
        /// Sessions by key, filled by CreateSession and emptied by each session's Disposing event;
        /// receive tasks, send tasks and the cleanup timer all use it, so every access takes its
        /// lock.
        /// </summary>
        private Dictionary<Guid, OspreyRemoteSession> _sessions = new Dictionary<Guid, OspreyRemoteSession>();
        private IPEndPoint _receiveListeningSocketEP;
        /// <summary>
        /// Null when the service was started with a send port of zero or less; then no send thread
        /// runs and the receive path may start call handling itself.
        /// </summary>
        private IPEndPoint _sendListeningSocketEP;
        private static IOspreyLogger<OspreyCommonLogs> _loggerS = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        /// <summary>
        /// Registry of running services keyed by receive endpoint, so the IPv4 and IPv6 listeners
        /// on one port are two separate entries.
        /// </summary>
        private static ConcurrentDictionary<IPEndPoint, OspreyRemoteService> _instances = new ConcurrentDictionary<IPEndPoint, OspreyRemoteService>();
        private CancelableThread _serverReceiveThread;
        private CancelableThread _serverSendThread;
        /// <summary>
        /// Called per session to get its callback target; may be null, in which case sessions start
        /// with no target.
        /// </summary>
        private Func<OspreyRemoteSession, ICallbackTargetInfo> _targetFactoryMethod;
        private IPAddress _listeningIP;
        /// <summary>
        /// Kept so Stop(int) and IsServiceRunning match both the IPv4 and the IPv6 instance by port
        /// alone.
        /// </summary>
        private int _receivePort;
        /// <summary>
        /// Deadline given to the watchdog for each listener thread; Accept pats the watchdog every
        /// half second while waiting.
        /// </summary>
        private TimeSpan _watchdogTimeout;
        private bool _shutdownOnWatchdogExpiry;
        /// <summary>
        /// Separators for splitting command output into lines; empty entries are dropped, so a
        /// "\r\n" pair yields no blank line.
        /// </summary>
        private static char[] _newline = "\n\r".ToCharArray();

        /// <summary>
        /// Set the first time the JSON form of the ip command is tried; from then on, for the whole
        /// process, only the plain-text form is run and parsed.
        /// </summary>
        private static bool _ipCommandNoJson;

        /// <summary>
        /// Instances come only from AddIPListener and CreateSessionFactory.
        /// </summary>
        private OspreyRemoteService() { }

        /// <summary>
        /// Returns this host's IPv4 addresses, trying in turn DNS for the host name, DNS for
        /// host.domain, the ip command on Unix, then the addresses of active TCP listeners; throws
        /// when all of these yield nothing.
        /// </summary>
        public static List<IPAddress> LocalIPAddresses()
        {
            IPHostEntry hostEntry = null;

            string name=null;
            try
            {
                name = Dns.GetHostName();
                hostEntry = Dns.GetHostEntry(name);
            }catch(Exception ex)
            {
                // The domain-qualified retry runs only when the host name itself was obtained; if
                // it also fails, both exceptions are logged together.
                if (name != null)
                {
                    string domainName = null;
                    try
                    {
                        domainName = $"{name}.{IPGlobalProperties.GetIPGlobalProperties().DomainName}";

                        hostEntry = Dns.GetHostEntry(domainName);
                    }
                    catch (Exception ex2)
                    {
                        _loggerS.WarnR(OspreyCommonLogs.UnableToResolveHost, "Unable to resolve host: {0}", ex, DateTime.UtcNow, true, name);
                        _loggerS.WarnR(OspreyCommonLogs.UnableToResolveDomainHost, "Unable to resolve domain host: {0}", ex2, DateTime.UtcNow, true, domainName);
                    }
                }
                else
                {
                    _loggerS.WarnR(OspreyCommonLogs.NoHostToResolve, "No host to resolve", ex, DateTime.UtcNow, true);
                }
            }

            List<IPAddress> hostList = new List<IPAddress>();
            if (hostEntry != null)
            foreach (IPAddress ipAddress in hostEntry.AddressList)
            {
                // DNS answers can include IPv6 addresses; only IPv4 ones are kept.
                if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    hostList.Add(ipAddress);
                }
            }

            // An interface with no inet address gives null here; it is skipped.
            if (!hostList.Any() && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                var interfaces = GetInterfaces();
                hostList.AddRange(interfaces.Select(x=>x.addr_info?.FirstOrDefault(y => y.family == LinuxIpOutput.AddressFamily.inet)?.local).Distinct().Where(x => x != null).Select(x =>
                {
                    var ipAdress = IPAddress.Parse(x);
                    return ipAdress;

                }));   
            }

            if (!hostList.Any())
            {
                // Last resort: the bound addresses of listening TCP sockets, with duplicates
                // removed by the set.
                var remoteHost = new HashSet<IPAddress>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(y => y.Address));

                // Create an IPAddress instance
                var zeroAddress = new IPAddress(new byte[4]);
                var localHostAddress = new IPAddress(new byte[] {127,0,0,1}); 
                hostList = remoteHost.Where(x => x.AddressFamily == AddressFamily.InterNetwork && !x.Equals(zeroAddress) && !x.Equals(localHostAddress)).ToList();
            }


            if (!hostList.Any())
                throw new Exception("Could not determine local IP");

            return hostList;
        }

        /// <summary>
        /// Lists network interfaces with an IPv4 address on Unix, and an empty list elsewhere. Any
        /// exception on the first pass sets the text-mode flag and retries once; a failure in text
        /// mode is logged and gives an empty list.
        /// </summary>
        public static List<LinuxIpOutput> GetInterfaces()
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                    return new List<LinuxIpOutput>();

                if (_ipCommandNoJson)
                {
                    // The text form is parsed line by line: a line starting with a digit opens a
                    // new interface, and an indented "inet " line sets that interface's address.
                    string[] lines = SystemWithStdOut("ip", "-details address show", TimeSpan.FromSeconds(5.0)).Split(_newline, StringSplitOptions.RemoveEmptyEntries);

                    LinuxIpOutput current = null;
                    List<LinuxIpOutput> result = new List<LinuxIpOutput>();
                    foreach (string line in lines)
                    {
                        if (line.Length > 0 && char.IsDigit(line[0]))
                        {
                            // Example: "2: eth0: <BROADCAST,UP>" splits on ':' into "2", " eth0"
                            // and " <BROADCAST,UP>", so the trimmed name is "eth0".
                            string[] parts = line.Split(':');
                            if (parts.Length > 1)
                            {
                                current = new LinuxIpOutput();
                                current.ifname = parts[1].Trim();
                                result.Add(current);
                            }
                        }
                        else
                        {
                            // The trailing space in "inet " keeps inet6 lines out, and lines
                            // before the first interface header are skipped because current is
                            // still null.
                            if (current != null && line.TrimStart().StartsWith("inet "))
                            {
                                string[] parts = line.TrimStart().Split(' ');
                                if (parts.Length > 1)
                                {
                                    current.addr_info = new List<LinuxIpOutput.AddrInfo>()
                                    {
                                        new LinuxIpOutput.AddrInfo
                                        {
                                            family = LinuxIpOutput.AddressFamily.inet,
                                            local = parts[1].Split('/')[0].Trim()
                                        }
                                    };
                                }
                            }
                        }
                    }

                    return result;

                }
                else
                {
                    var output = SystemWithStdOut("ip", "-details -json address show", TimeSpan.FromSeconds(5.0));
                    var result = LinuxIpOutput.Parse(output);
                    if (!_ipCommandNoJson)
                    {
                        _ipCommandNoJson = true;
                        return GetInterfaces();
                    }

                    return result;
                }
            } catch(Exception e)
            {
                // The flag is set before retrying, so the retry cannot recurse a second time.
                if (!_ipCommandNoJson)
                {
                    _ipCommandNoJson = true;
                    return GetInterfaces();
                }

                _loggerS.Warn(OspreyCommonLogs.UnableToExecuteIp, "ip command failed", e);
                return new List<LinuxIpOutput>();
            }
        }

        /// <summary>
        /// Runs a program without a shell and returns all of its standard output, read after it
        /// exits. On a timeout it returns a message naming the command instead; the text parser
        /// finds no line starting with a digit there and yields an empty list. On any exception it
        /// logs and returns an empty string.
        /// </summary>
        private static string SystemWithStdOut(string processName, string arguments = "", TimeSpan? timeout = null)
        {
            try
            {
                var proc = new ProcessStartInfo();
                proc.UseShellExecute = false;
                proc.RedirectStandardOutput = true;
                proc.FileName = processName;
                proc.Arguments = arguments;
                using (var process = Process.Start(proc))
                {
                    if (timeout != null)
                    {
                        // Converted to whole milliseconds, so a 5-second timeout waits 5000 ms.
                        bool timedOut = !process.WaitForExit((int) timeout.Value.TotalMilliseconds);
                        if (timedOut)
                            return $"Timeout on command '{processName} {arguments}'";
                    }
                    else
                    {
                        process.WaitForExit();
                    }

                    return process.StandardOutput.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                _loggerS.ErrorR(OspreyCommonLogs.UnableToExecuteProcess, "Unable to execute process '{0} {1}'", e, DateTime.UtcNow, true, processName, arguments);
                return "";
            }
        }

        /// <summary>
        /// Starts services on the IPv4 and IPv6 wildcards with the same ports, under the registry
        /// lock; an endpoint already registered is left as it is.
        /// </summary>
        public static void Start(int receivePort, int sendPort, TimeSpan timeout, Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod = null, Action<OspreyRemoteSession> connectionEstablishedHandler = null, bool isLocalHostListener = false, Action<Thread, object> stoppedNotification = null)
        {
            lock (_instances)
            {
                AddIPListener(IPAddress.Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification);
                AddIPListener(IPAddress.IPv6Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification);
                
            }
        }

        /// <summary>
        /// As Start above, with the watchdog deadline of the listener threads and whether missing it
        /// shuts the process down given by the caller (the form above uses 5 minutes and shutdown).
        /// </summary>
        public static void Start(int receivePort, int sendPort, Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod, TimeSpan timeout, TimeSpan watchdogTimeout, Action<OspreyRemoteSession> connectionEstablishedHandler, bool isLocalHostListener, bool shutdownOnWatchdogExpiry, Action<Thread, object> stoppedNotification)
        {
            lock (_instances)
            {
                AddIPListener(IPAddress.Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification, watchdogTimeout, shutdownOnWatchdogExpiry);
                AddIPListener(IPAddress.IPv6Any, receivePort, sendPort, targetFactoryMethod, timeout, connectionEstablishedHandler, stoppedNotification, watchdogTimeout, shutdownOnWatchdogExpiry);
            }
        }

        /// <summary>
        /// Creates, starts and registers a service for one address unless its receive endpoint is
        /// already registered, so repeat calls for the same address and port do nothing. The
        /// receive thread always starts, the send thread only when sendPort is above zero. With no
        /// watchdog timeout given, the threads get 5 minutes.
        /// </summary>
        public static void AddIPListener(IPAddress ipAddress, int receivePort, int sendPort, Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod, TimeSpan timeout, Action<OspreyRemoteSession> connectionEstablishedHandler, Action<Thread, object> stoppedNotification = null, TimeSpan? watchdogTimeout = null, bool shutdownOnWatchdogExpiry = true)
        {
            IPEndPoint receiveEP = new IPEndPoint(ipAddress, receivePort);
            if (!_instances.ContainsKey(receiveEP))
            {
                OspreyRemoteService instance = new OspreyRemoteService
                {
                    _receiveListeningSocketEP = receiveEP,
                    _sendListeningSocketEP = sendPort <= 0 ? null : new IPEndPoint(ipAddress, sendPort),
                    _targetFactoryMethod = targetFactoryMethod,
                    Timeout = timeout,
                    _listeningIP = ipAddress,
                    _receivePort = receivePort,
                    _watchdogTimeout = watchdogTimeout ?? TimeSpan.FromMinutes(5),
                    _shutdownOnWatchdogExpiry = shutdownOnWatchdogExpiry
                };

                // Each thread gets its own cancellation source, and the receive port is passed to
                // it as state.
                instance._serverReceiveThread =
                    new CancelableThread(instance.ServerReceiveThreadEntry, $"OspreyRemoteServiceReceive on {ipAddress} [{receivePort}|{sendPort}]", new CancellationTokenSource(), stoppedNotification, receivePort);
                instance._serverReceiveThread.Start();
                if (instance._sendListeningSocketEP != null)
                {
                    instance._serverSendThread =
                        new CancelableThread(instance.ServerSendThreadEntry, $"OspreyRemoteServiceSend on {ipAddress} [{receivePort}|{sendPort}]", new CancellationTokenSource(), stoppedNotification, receivePort);
                    instance._serverSendThread.Start();
                }

                if (connectionEstablishedHandler != null)
                    instance.ConnectionEstablished += connectionEstablishedHandler;

                // Registered only after both threads have started; the threads read the registry
                // only to pick a log level after cancellation.
                _instances[receiveEP] = instance;
            }
        }

        /// <summary>
        /// Returns an instance that is not registered and has no endpoints or threads; its only use
        /// here is making client sessions through CreateClientSession.
        /// </summary>
        public static OspreyRemoteService CreateSessionFactory(Func<OspreyRemoteSession, ICallbackTargetInfo> targetFactoryMethod, TimeSpan timeout)
        {
            var instance = new OspreyRemoteService()
            {
                _targetFactoryMethod = targetFactoryMethod,
                Timeout = timeout,
            };
            return instance;
        }

        /// <summary>
        /// Stops every registered service and then empties the registry; each StopService can wait
        /// up to 30 seconds, 15 per thread.
        /// </summary>
        public static void Stop()
        {
            lock (_instances)
            {
                foreach (OspreyRemoteService instance in _instances.Values)
                    // ReSharper disable once InconsistentlySynchronizedField
                    instance.StopService();
                _instances.Clear();
            }
        }

        /// <summary>
        /// True if any registered instance, IPv4 or IPv6, listens on this receive port.
        /// </summary>
        public static bool IsServiceRunning(int receivePort)
        {
            lock (_instances)
            {
                return _instances.Any(x => x.Value._receivePort == receivePort);
            }
        }

        public static void Stop(int receivePort)
        {
            lock (_instances)
            {
                // Matches are copied to an array first so removing entries does not disturb the
                // enumeration; each instance is stopped only if this call removed it.
                foreach (var ipEndPointInstance in _instances.Where(x=>x.Value._receivePort==receivePort).ToArray())
                {
                    if (_instances.TryRemove(ipEndPointInstance.Key, out var instance))
                        instance.StopService();
                }

            }
        }

        /// <summary>
        /// A client session starts without a socket but is stored like a server session, so it too
        /// is removed on dispose and swept by cleanup if never initialized.
        /// </summary>
        public OspreyRemoteSession CreateClientSession(CancellationTokenSource token)
        {
            return CreateSession(Guid.NewGuid(), null, token);
        }

        private void StopService()
        {
            // Cancels both the token source and the thread, so neither loop starts another accept.
            _serverReceiveThread?.CancellationTokenSource.Cancel();
            _serverReceiveThread?.Cancel();

            _serverSendThread?.CancellationTokenSource.Cancel();
            _serverSendThread?.Cancel();

            // Waits up to 15 seconds for each thread; a thread still running is logged and its
            // reference dropped.
            if (_serverReceiveThread?.Thread.Join(System.TimeSpan.FromSeconds(15)) == false)
            {
                _logger.Warn(OspreyCommonLogs.OspreyRemoteServiceShutdownFailed, "Osprey remote service {0} (Receive) failed to shutdown timeously", null, _serverReceiveThread.Thread.Name);
                _serverReceiveThread = null;
            }

            if (_serverSendThread?.Thread.Join(System.TimeSpan.FromSeconds(15)) == false)
            {
                _logger.Warn(OspreyCommonLogs.OspreyRemoteServiceShutdownFailed2, "Osprey remote service {0} (Send) failed to shutdown timeously", null, _serverSendThread.Thread.Name);
                _serverSendThread = null;
            }

        }

        /// <summary>
        /// Registers the session under the lock and subscribes to its Disposing event so the entry
        /// is removed when the session is disposed.
        /// </summary>
        private OspreyRemoteSession CreateSession(Guid sessionKey, Socket receiveSocket, CancellationTokenSource token)
        {
            lock (_sessions)
            {
                var session = new OspreyRemoteSession(receiveSocket, sessionKey, Timeout, token);
                session.Disposing += Session_Disposing;
                _sessions[sessionKey] = session;

                return session;
            }
        }

        /// <summary>
        /// Unsubscribing here also drops the session's reference back to this service.
        /// </summary>
        private void Session_Disposing(IOspreySession session)
        {
            lock (_sessions)
            {
                _sessions.Remove(session.SessionKey);
                session.Disposing -= Session_Disposing;
            }

        }

        /// <summary>
        /// Run by a 10-minute timer: disposes sessions older than 10 minutes that were never
        /// initialized, such as one whose client took a receive connection but never opened the
        /// send connection.
        /// </summary>
        private void DoSessionCleanup()
        {
            try
            {
                OspreyRemoteSession[] sessions;
                // A copy is taken because Dispose raises Disposing, which removes entries from
                // _sessions; disposing from the copy keeps the dictionary from changing during
                // enumeration.
                lock (_sessions)
                    sessions = _sessions.Values.ToArray();
                var deleteBeforeTime = DateTime.Now.AddMinutes(-10);
                foreach (var session in sessions)
                    if (session.CreateTime < deleteBeforeTime && !session.Initialized)
                        session.Dispose();
            }catch(Exception ex)
            {
                _logger.Error(OspreyCommonLogs.ErrorCleaningUp, "Error cleaning up expired sessions", ex);
            }
        }

        /// <summary>
        /// Thread body for the receive listener: registers the thread with the watchdog and runs
        /// the accept loop until cancelled. An escaping exception is written to console and log and
        /// raises ServiceTerminatedWithError. The watch is removed in every case.
        /// </summary>
        private void ServerReceiveThreadEntry(CancellationTokenSource tokenSource, object state)
        {
            try
            {
                _logger.Info(OspreyCommonLogs.OspreyReceiveServiceStarted, "RPC receive service thread started on {0}", _listeningIP);
                WatchdogService.DefaultService.AddWatch(CancelableThread.GetCancelableThread(Thread.CurrentThread), _watchdogTimeout, _shutdownOnWatchdogExpiry);
                ServerReceiveThread(tokenSource);
                _logger.Info(OspreyCommonLogs.OspreyReceiveServiceStopped, "RPC receive service thread terminated on {0}", _listeningIP);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error cause the RPC receive server thread to exit: " + ex);
                _logger.Error(OspreyCommonLogs.RPCServerThreadExit, "An error cause the RPC receive service thread to exit on {0}", ex, _listeningIP);

                ServiceTerminatedWithError(this, EventArgs.Empty);
            }
            finally
            {
                WatchdogService.DefaultService.RemoveWatch();
            }
        }

        /// <summary>
        /// Accepts one connection while staying cancellable: the wait is cut into 500 ms slices
        /// with a watchdog pat after each, so an idle listener never misses its deadline. Returns
        /// null if cancellation came first; otherwise accept errors surface from EndAccept.
        /// </summary>
        public Socket Accept(Socket listeningSocket, CancellationTokenSource tokenSource)
        {
            var asyncResult = listeningSocket.BeginAccept(null, null);
            while (!asyncResult.IsCompleted && !tokenSource.IsCancellationRequested)
            {
                asyncResult.AsyncWaitHandle.WaitOne(500);
                WatchdogService.DefaultService.Pat();
            }

            Socket theSocket = null;
            if (tokenSource.IsCancellationRequested)
                return null;

            theSocket = listeningSocket.EndAccept(asyncResult);
            if (theSocket == null)
                throw new Exception("Error on accepting connection");
            return theSocket;
        }

        /// <summary>
        /// Accept loop for receive connections; each accepted socket is handled on a pool task so
        /// the loop returns to accepting at once.
        /// </summary>
        private void ServerReceiveThread(CancellationTokenSource tokenSource)
        {

            IPEndPoint listeningSocketEP = _receiveListeningSocketEP;

            Timer clientSessionCleanup;
            // Sweeps abandoned sessions every 10 minutes, with the first run 10 minutes after the
            // listener starts.
            clientSessionCleanup = new Timer((x) => { DoSessionCleanup(); }, null, TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(10));

            Socket listeningSocket = new Socket(listeningSocketEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // The IPv4 and IPv6 listeners share the port: the IPv6 one takes IPv6 only (the Windows default; Linux defaults to dual stack).
            if (listeningSocketEP.AddressFamily == AddressFamily.InterNetworkV6)
                listeningSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, true);
            try
            {
                // Accepted sockets have these timeouts set again in HandleReceive.
                listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int) Timeout.TotalMilliseconds);
                listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int) Timeout.TotalMilliseconds);
                listeningSocket.Bind(listeningSocketEP);
                listeningSocket.Listen(int.MaxValue);

                // Track accept errors per clock minute: the minute of the last error and how many
                // have fallen in it.
                DateTime lastErrorTime = DateTime.MinValue;
                int errorCount = 0;

                while (!tokenSource.IsCancellationRequested)
                {
                    try
                    {
                        Socket receiveSocket = Accept(listeningSocket, tokenSource);
                        if (receiveSocket != null)
                        {
                            Task.Run(() => HandleReceive(receiveSocket, tokenSource));
                        }
                    }
                    catch (Exception ex)
                    {
                        // While not cancelled, any failure other than a SocketException with error
                        // code 10054 is logged and triggers a watchdog shutdown at once.
                        if (!tokenSource.IsCancellationRequested)
                            if ((ex as SocketException)?.ErrorCode != 10054)
                            {
                                _logger.Error(OspreyCommonLogs.ErrorAcceptingReceiveTask, "Error while accepting receive connection", ex);
                                WatchdogService.DefaultService.InvokeShutdown();
                            }


                        // After cancellation, an instance still in the registry was not stopped
                        // through Stop, so that case is logged as a warning.
                        if (tokenSource.IsCancellationRequested)
                        {
                            if (_instances.ContainsKey(listeningSocketEP))
                                _logger.Warn(OspreyCommonLogs.ReceiveHandlingCancelledUnexpected, "Receive handling terminated unexpectedly after cancel request for {0}", null, listeningSocketEP);
                            else
                                _logger.Debug(OspreyCommonLogs.ReceiveHandlingCancelled, "Receive handling terminated after cancel request for {0}", listeningSocketEP);
                        }

                        // Integer division by ticks per minute and multiplying back drops seconds
                        // and below, so any two errors in the same clock minute compare equal.
                        DateTime now = new DateTime((DateTime.UtcNow.Ticks/TimeSpan.TicksPerMinute*TimeSpan.TicksPerMinute));
                        // The first error in a minute sets the count to 1; the sixteenth in that
                        // same minute pushes it past 15 and triggers a shutdown, while earlier
                        // ones are only logged at debug level.
                        if (now == lastErrorTime)
                        {
                            if (++errorCount > 15)
                            {
                                _logger.Error(OspreyCommonLogs.ExcessiveErrorAcceptingReceive, "Repeated errors while accepting receive connection", ex);
                                WatchdogService.DefaultService.InvokeShutdown();
                            } else
                                _logger.Debug(OspreyCommonLogs.ErrorAcceptingReceive, "Error accepting receive connection: {0}", ex);
                        }
                        else
                        {
                            errorCount = 1;
                            lastErrorTime = now;
                            _logger.Debug(OspreyCommonLogs.ErrorAcceptingReceive2, "Error accepting receive connection: {0}", ex);
                        }
                    }
                }
            }
            finally
            {
                // Linger off with zero timeout closes the listening socket without waiting.
                listeningSocket.LingerState = new LingerOption(false, 0);
                listeningSocket.Dispose();
            }
        }

        /// <summary>
        /// Serves one receive connection: sets timeouts, creates a session under a new GUID and
        /// writes its 16 bytes to the client, which must echo them on the send connection to join
        /// the two. On an error, the session and socket are disposed.
        /// </summary>
        private void HandleReceive(Socket receiveSocket, CancellationTokenSource tokenSource)
        {
            OspreyRemoteSession session = null;
            try
            {
                if (receiveSocket == null)
                {
                    _logger.Debug(OspreyCommonLogs.CouldNotStartReceiveHandling, "Could not start receive handling - socket is null");
                    return;
                }

                receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int) Timeout.TotalMilliseconds);
                receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int) Timeout.TotalMilliseconds);

                if (!tokenSource.IsCancellationRequested)
                {
                    BinaryWriter netWriter = new BinaryWriter(new NetworkStream(receiveSocket));
                    var sessionKey = Guid.NewGuid();
                    session = CreateSession(sessionKey, receiveSocket, tokenSource);
                    netWriter.Write(sessionKey.ToByteArray());

                    // With no send listener, the receive connection is the only one, so the target
                    // decides whether call handling starts here; otherwise it starts when the send
                    // connection arrives.
                    if (_sendListeningSocketEP == null && _targetFactoryMethod != null)
                    {
                        var targetInfo = _targetFactoryMethod(session);
                        if (targetInfo.StartReceiveCallHandlingOnReceiveConnect)
                            session.InitiateListenerSession(targetInfo, null, targetInfo.ProtocolVersion, true);
                    }
                }
                else
                    receiveSocket.Dispose();
            }
            catch (Exception ex)
            {
                _logger.Info(OspreyCommonLogs.ErrorAcceptingReceiveConnection, "Error while handling receive socket", ex);
                if (ex is OutOfMemoryException)
                    ServiceTerminatedWithError(this, EventArgs.Empty);

                session?.Dispose();
                receiveSocket.Dispose();
                if (ex is OutOfMemoryException)
                    ServiceTerminatedWithError(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Thread body for the send listener, with the same watchdog registration and error
        /// reporting as the receive thread.
        /// </summary>
        private void ServerSendThreadEntry(CancellationTokenSource tokenSource, object state)
        {
            try
            {
                _logger.DebugEnglish("RPC send service thread started on " + _listeningIP);
                WatchdogService.DefaultService.AddWatch(CancelableThread.GetCancelableThread(Thread.CurrentThread), _watchdogTimeout, _shutdownOnWatchdogExpiry);
                ServerSendThread(tokenSource);
                _logger.DebugEnglish("RPC send service thread terminated on " + _listeningIP);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error cause the RPC send server thread to exit: " + ex);
                _logger.Error(OspreyCommonLogs.RPCServerThreadExit2, "An error cause the RPC send server thread to exit", ex);

                ServiceTerminatedWithError(this, EventArgs.Empty);
            }
            finally
            {
                WatchdogService.DefaultService.RemoveWatch();
            }
        }

        /// <summary>
        /// Accept loop for send connections. A connection reset logs a warning unless cancelled, a
        /// cancellation logs at info, and any other accept error triggers a watchdog shutdown.
        /// Errors are not counted per minute here.
        /// </summary>
        private void ServerSendThread(CancellationTokenSource tokenSource)
        {
            IPEndPoint listeningSocketEP = _sendListeningSocketEP;
            Socket listeningSocket = new Socket(listeningSocketEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // The IPv4 and IPv6 listeners share the port: the IPv6 one takes IPv6 only (the Windows default; Linux defaults to dual stack).
            if (listeningSocketEP.AddressFamily == AddressFamily.InterNetworkV6)
                listeningSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, true);
            listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int) Timeout.TotalMilliseconds);
            listeningSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int) Timeout.TotalMilliseconds);
            try
            {
                listeningSocket.Bind(listeningSocketEP);
                listeningSocket.Listen(int.MaxValue);

                while (!tokenSource.IsCancellationRequested)
                {
                    try
                    {
                        Socket receiveSocket = Accept(listeningSocket, tokenSource);
                        // HandleSend's third argument is true only when the send port is 27030; it
                        // turns off the debug log of each session start.
                        if (receiveSocket!=null)
                            Task.Run(() => HandleSend(receiveSocket, tokenSource, listeningSocketEP.Port==27030));
                    }
                    catch (Exception ex)
                    {
                        if (tokenSource.IsCancellationRequested)
                        {
                            _logger.Debug(OspreyCommonLogs.SendHandlingCancelled, "Send handling terminated after cancel request for {0}", listeningSocketEP);
                        }

                        if (ex is SocketException socketEx && socketEx.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            if (!tokenSource.IsCancellationRequested)
                                _logger.Warn(OspreyCommonLogs.ConnectionInterrupted, "Error while accepting send socket - remote host focibly closed connection", ex);
                        }
                        else
                        {
                            // if the operation is cancelled, we don't want to restart the service
                            if (ex is OperationCanceledException)
                            {
                                _logger.Info(OspreyCommonLogs.SendThreadAcceptCancelled, "Send thread operation was cancelled", ex);
                            }
                            else
                            {
                                _logger.Error(OspreyCommonLogs.ErrorAcceptingSendTask, "Error while accepting send connection", ex);
                                WatchdogService.DefaultService.InvokeShutdown();
                            }
                        }
                    }
                }
            }
            finally
            {
                listeningSocket.LingerState=new LingerOption(false,0);
                listeningSocket.Dispose();
            }
        }

        /// <summary>
        /// Completes the pairing: reads the echoed 16-byte key, finds the session, exchanges the
        /// protocol version, starts the session's listener on this socket and raises
        /// ConnectionEstablished. A key with no session closes the socket.
        /// </summary>
        private void HandleSend(Socket sendSocket, CancellationTokenSource tokenSource, bool disableDisposeLogging)
        {
            OspreyRemoteSession session = null;
            try
            {
                if (sendSocket == null)
                {
                    _logger.Debug(OspreyCommonLogs.CouldNotStartSendHandling, "Could not start send handling - socket is null");
                    return;
                }

                sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int) Timeout.TotalMilliseconds);
                sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int) Timeout.TotalMilliseconds);

                if (!tokenSource.IsCancellationRequested)
                {
                    NetworkStream netStream = new NetworkStream(sendSocket);
                    var sessionIdByte = new byte[16];
                    int count = 0;
                    // Loops until all 16 bytes arrive, since one read can return fewer; a zero
                    // read means the peer closed, and cancellation mid-read ends handling as a
                    // shutdown.
                    while (count < sessionIdByte.Length)
                    {
                        var readCount = netStream.Read(sessionIdByte, count, sessionIdByte.Length - count, Timeout, tokenSource);
                        if (tokenSource.IsCancellationRequested)
                            throw new OperationCanceledException();
                        if (readCount == 0)
                            throw new Exception("Unable to read from stream");
                        count += readCount;
                    }

                    var sessionKey = new Guid(sessionIdByte);
                    // An exact key match marks the session as protocol version 1.
                    session = GetSession(sessionKey); //old protocollo
                    if (session == null)
                    {
                        //old protocol variation bellow
                        for (int i = 0; i < sessionIdByte.Length; i++)
                            sessionIdByte[i] = (byte) ~sessionIdByte[i];
                        sessionKey = new Guid(sessionIdByte);
                        session = GetSession(sessionKey);
                    }
                    else
                    {
                        session.ProtocolVersion = 1; //indicate old protocol version
                    }

                    if (session == null)
                        sendSocket.Dispose();
                    else
                    {

                        // Overrides the outcome of either lookup, including the version 1 set by
                        // an exact match.
                        if (UseLatestProtocol)
                            session.ProtocolVersion = 3;
                        BinaryWriter writer = new BinaryWriter(netStream);
                        byte b = (byte) (session?.ProtocolVersion ?? 0);
                        // The server sends its version byte first; above version 1 the client
                        // answers with one byte that becomes the session's version, so offering 3
                        // and getting 2 back leaves the session on 2.
                        writer.Write(b);
                        if (session.ProtocolVersion > 1)
                            session.ProtocolVersion = netStream.ReadByte();

                        if (!disableDisposeLogging)
                            _logger.Debug(OspreyCommonLogs.StartedSession, "Started session with {0} using protocol {1}", sendSocket.RemoteEndPoint, session.ProtocolVersion);

                        // The callback target is null when no factory was given.
                        session.InitiateListenerSession(sendSocket, _targetFactoryMethod?.Invoke(session) , session.ProtocolVersion, disableDisposeLogging); 
                        if (ConnectionEstablished != null)
                            ConnectionEstablished(session);
                    }
                }
                else
                    sendSocket.Dispose();
            }
            catch (Exception ex)
            {
                // Cancellation is logged at debug level as a shutdown, other failures as warnings;
                // either way the session and socket are then disposed.
                if (ex is OperationCanceledException)
                {
                    _logger.Debug(OspreyCommonLogs.ClosingConnectionForShutdown, "Closed connection because shutdown requested", ex);
                }
                else
                {
                    _logger.Warn(OspreyCommonLogs.ErrorAcceptingSendConnection, "Error while accepting send connection", ex);
                }
                session?.Dispose();
                sendSocket?.Dispose();
                if (ex is OutOfMemoryException)
                    ServiceTerminatedWithError(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Returns null for an unknown key, including one whose session was already disposed or
        /// swept.
        /// </summary>
        private OspreyRemoteSession GetSession(Guid sessionKey)
        {
            lock (_sessions)
                return _sessions.TryGetValue(sessionKey, out var result) ? result : null;
        }
    }
}
