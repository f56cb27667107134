/*
 * Configures the light edition of the server gateway and drives its downloads. The constructor
 * reads the scheduled import hosts and their optional formats from app settings into two parallel
 * arrays. It also hooks BeforeToDownload so that every download pass first imports from each
 * configured host. DownloadClientData retries a failed download by waiting for the same meter id
 * to reappear among DataClients. It reconnects by IP address if the meter has not come back within
 * a minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;

namespace Osprey.Light.ServerGateway
{
    public class OspreyLightServerGateway : OspreyServerGateway
    {
        /// <summary>
        /// Trimmed host entries from ScheduledImportHosts, or null when that setting is absent.
        /// </summary>
        private string[] _importHosts;
        /// <summary>
        /// Lower-cased formats that pair with _importHosts by index; null unless both settings
        /// exist and have the same number of entries.
        /// </summary>
        private string[] _importHostFormats;
        private readonly IOspreyNLogger _logger = OspreyLogManager.GetNLogger();

        public OspreyLightServerGateway(int numWorkerThreads)
            : base(numWorkerThreads)
        {
            // 104857600 bytes is 100 × 1024 × 1024, i.e. 100 MiB.
            Osprey.Common.DataContracts.Constants.BigResultBufferSize = 104857600;

            DatabaseName = @"OspreyLightDb";

            if (System.Configuration.ConfigurationManager.AppSettings[@"ScheduledImportHosts"] != null)
            {
                var importHosts = System.Configuration.ConfigurationManager.AppSettings[@"ScheduledImportHosts"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < importHosts.Length; i++)
                    importHosts[i] = importHosts[i].Trim();

                _importHosts = importHosts;

                // Formats are read only when hosts are configured, so a formats setting on its own
                // is ignored.
                if (System.Configuration.ConfigurationManager.AppSettings[@"ScheduledImportHostFormats"] != null)
                {
                    string[] importHostFormats = System.Configuration.ConfigurationManager.AppSettings[@"ScheduledImportHostFormats"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A count mismatch such as "a,b" against "nrbf" drops all formats, and every
                    // host then falls back to the default format.
                    if (importHostFormats.Length == importHosts.Length)
                    {
                        _importHostFormats = importHostFormats;

                        for (int i = 0; i < _importHostFormats.Length; i++)
                            _importHostFormats[i] = _importHostFormats[i].Trim().ToLower();
                    }
                    else
                    {
                        _importHostFormats = null;
                    }
                }
            }

            // Runs the scheduled imports before each download pass.
            BeforeToDownload += OspreyLightServerGateway_BeforeToDownload;
        }

        private void OspreyLightServerGateway_BeforeToDownload(object sender, EventArgs e)
        {
            if (_importHosts != null)
            {
                // Zipping the hosts with themselves yields one tuple per host with the default
                // format: MS-NRBF on, CTLABFORMAT off.
                IEnumerable<(string Host, bool UseNrbf, bool UseJalteNiaFormat)> hosts =
                    _importHosts.Zip(_importHosts, (host, _host) =>
                    {
                        return (Host: host, UseNrbf: true, UseJalteNiaFormat: false);
                    });

                if (_importHostFormats != null && _importHostFormats.Length == _importHosts.Length)
                {
                    hosts = _importHosts.Zip(_importHostFormats, (host, format) =>
                    {
                        // Only the exact lower-cased value "ctlabformat" selects that format; any
                        // other value, including a typo, means MS-NRBF.
                        return (Host: host, UseNrbf: format != "ctlabformat", UseJalteNiaFormat: format == "ctlabformat");
                    });
                }

                foreach (var host in hosts)
                {
                    // Each host is imported in its own try block, so one failing host is logged
                    // and the rest are still imported.
                    try
                    {
                        ImportFromDBLink(host.Host, host.UseNrbf, host.UseJalteNiaFormat);
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorException(
                            "An error occurred while scheduling DB import from link at host " + host.Host + " using format: " + (host.UseNrbf ? "MS-NRBF" : "CTLABFORMAT"), ex);
                    }
                }
            }
        }

        protected override void DownloadClientData(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken, DateTime? periodStartUtc, DateTime? periodEndUtc, DataDownloadSettings dataDownloadSettings)
        {
            // The cast gives null for any client that is not an OspreyMeterClient.
            OspreyMeterClient ospreyClient = meterClient as OspreyMeterClient;
            int retryAttempt = 0;

            if (dataDownloadSettings == null)
                dataDownloadSettings = new DataDownloadSettings(true);

            // The worker's Properties must hold a bool under "ContinueDataDownload"; true resumes
            // from the meter's high-water marks, false starts from fresh marks.
            var highWater = (bool)worker.Properties["ContinueDataDownload"] ? meterClient.HighWater : new HighwaterMarks();

            // The whole download is attempted at most 60 times.
            while (!cancellationToken.IsCancellationRequested && retryAttempt < 60)
            {
                bool downloadResult = true;

                // Brute-force downloads run once and return, whatever the outcome, without the
                // retry logic.
                if (dataDownloadSettings.IsBruteForceDownload)
                {
                    BruteForceDataDownload(ospreyClient, (MeterWorkerInfoBase)worker, progressIndicator, cancellationToken, periodStartUtc, periodEndUtc, dataDownloadSettings, highWater);
                    return;
                }

                downloadResult = DownloadOspreyClientData(ospreyClient, worker, progressIndicator, cancellationToken, periodStartUtc, periodEndUtc, dataDownloadSettings, highWater);

                if (downloadResult)
                {
                    return;
                }

                retryAttempt++;

                if (progressIndicator != null)
                {
                    // The third failure, for example, shows "waiting to retry (3)".
                    progressIndicator.Update(string.Format(@"[Downloading data for {0}]: Download interrupted, waiting to retry ({1})", ospreyClient.SerialNumberShortString, retryAttempt));
                }

                // Id, address and serial are copied before the client references are cleared,
                // because the wait loop below needs them.
                int clientId = meterClient.Id;
                string ipAddress = ospreyClient.IPAddress;
                string serialNumberShortString = ospreyClient.SerialNumberShortString;

                ospreyClient.MoreDataAvailable = true;

                // since we need to sleep for a while we may as well do it somewhere where we release a reference to the
                // soon-to-be defunct MeterClient object cause we're going to replace it with a new one.
                meterClient = null;
                ospreyClient = null;

                int seconds = 0;

                // Polls once per second for up to 120 seconds until a non-terminated client with
                // the same id and a gateway service appears.
                while (!cancellationToken.IsCancellationRequested && ((ospreyClient == null || ospreyClient.MeterGatewayService == null) && seconds < 120))
                {
                    // Halfway through the wait, at the 60th second, a reconnect is requested, but
                    // only if the old client had an IP address.
                    if (seconds == 60)
                    {
                        if (!string.IsNullOrWhiteSpace(ipAddress))
                        {
                            progressIndicator?.Update(string.Format(@"[Downloading data for {0}]: Reconnecting at {1}", serialNumberShortString, ipAddress));
                            ServerGatewayBase.Connect(ipAddress);
                        }
                    }

                    Thread.Sleep(1000);
                    seconds++;

                    if (TryGetMeterClientByMeterId(DataClients, clientId, out meterClient) && !meterClient.Terminate)
                    {
                        ospreyClient = meterClient as OspreyMeterClient;
                    }
                }

                // aborted...?
                if (ospreyClient == null)
                    break;
            }
        }

        protected override void DownloadClientTelemetry(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            DownloadOspreyClientTelemetry(meterClient as OspreyMeterClient, worker, progressIndicator, cancellationToken);
        }

        public override IMeterClient CreateMeterClient(string serialNumber)
        {
            // The serial number is ignored; a new client is always returned whatever serial is
            // passed.
            return new OspreyLightMeterClient();
        }

        public override void AutoConnectInstruments()
        {
            GatewaySpecificAutoConnectInstruments(false);
        }


        protected override IMeterWorkerInfo CreateWorker()
        {
            // The Properties dictionary starts empty, so "ContinueDataDownload" must be set before
            // DownloadClientData reads it.
            return new OspreyLightMeterWorkerInfo
            {
                Properties = new Dictionary<string, object>(),
            };
        }
    }
}
