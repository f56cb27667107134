/*
 * Runs a background polling loop that finds new voltage power-quality events for online meter
 * points and emails an HTML notice for each one through SMTP. StartNotifier creates one instance
 * whose thread runs Notify, then Begin; StopNotifier clears the flag that ends the loop. Each pass
 * waits until the end of a time window, queries pre-sag and EN50160 events in that window, and
 * filters them by thresholds read from environment config. Zero-length pre-sag events are held in
 * a set until their raw event can be fetched on a later pass. All mail goes through one
 * SmtpClient-based sender whose settings are re-read from a file on every message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading;
using NLog;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Services;


namespace Osprey.Common.ServerGateway.Services {
    public partial class EmailNotifier {
        /// <summary>
        /// Guarded by m_InstanceMutex, so at most one notifier is registered at a time.
        /// </summary>
        private static EmailNotifier m_Instance;
        /// <summary>
        /// Checked by the polling loop in Begin; clearing it ends the loop after the current wait
        /// step or pass.
        /// </summary>
        private bool m_Continue = true;
        private readonly Logger m_Logger = LogManager.GetCurrentClassLogger();

        public EmailNotifier() { }

        private static object m_InstanceMutex = new object();

        /// <summary>
        /// Later calls do nothing while an instance exists, so repeated starts never spawn a second
        /// thread.
        /// </summary>
        public static void StartNotifier() {
            lock (m_InstanceMutex) {
                if (m_Instance == null) {
                    m_Instance = new EmailNotifier();
                    m_Instance.Start();
                }
            }
        }

        /// <summary>
        /// The running thread is not joined: it sees the cleared flag and exits on its own after
        /// the step it is in.
        /// </summary>
        public static void StopNotifier() {
            lock (m_InstanceMutex) {
                if (m_Instance != null) {
                    m_Instance.m_Continue = false;
                    m_Instance = null;
                }
            }
        }

        private void Start() {
            // The thread is not marked as background, so it keeps the process alive until Begin
            // returns.
            var thread = new Thread(Notify) {Name = "EmailNotifier Thread"};
            thread.Start();
        }

        private void Begin() {
            // Waits five seconds before resolving services from the MEF container.
            Thread.Sleep(5000);
            IMeterPointService meterPointService = MefComposer.Instance.Container.GetExport<IMeterPointService>().Value;
            IMeterPointEventService meterPointEventService = MefComposer.Instance.Container
                .GetExport<IMeterPointEventService>().Value;
            IMeterPointsDal meterPointsDal = MefComposer.Instance.Container.GetExport<IMeterPointsDal>().Value;
            IMeterPointEventDal meterPointEventDal = MefComposer.Instance.Container.GetExport<IMeterPointEventDal>().Value;
            IOspreyConfigDal configDal = MefComposer.Instance.Container.GetExport<IOspreyConfigDal>().Value;

            // mt is the start and mft the end of the query window; eat is when the pass may run.
            // At start, for example 12:00:00, eat is 12:02:30 and the first window is 12:00:00 to
            // 12:01:30.
            var now = DateTime.UtcNow;
            var mt = now;
            var eat = now.AddSeconds(150);
            var mft = eat.AddSeconds(-60);

            // Pre-sag events that have no duration yet, kept across passes until their raw event
            // can be read.
            var incompleteEvents = new HashSet<IncompleteEvent>();
            var removees = new HashSet<IncompleteEvent>();

            while (m_Continue) {
                // Rebuilt every pass, so config changes take effect on the next pass without a
                // restart.
                var settings = new Thresholds();

                // Advances its own now counter one second per sleep rather than reading the clock,
                // so the wait lasts about as many seconds as now is short of eat.
                while (m_Continue && now < eat) {
                    now = now.AddSeconds(1);
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                settings.FloorLimit = configDal.GetEnvironmentValue<double?>(SMTP_EMAILS_RMS_LESS_THAN, null);
                settings.UpperPercent = configDal.GetEnvironmentValue<double?>(SMTP_EMAILS_SWELL_GREATER_THAN, null);
                // Derived as the mirror of UpperPercent around 100: a value of 110 gives 90.
                settings.LowerPercent = settings.UpperPercent != null ? 200 - settings.UpperPercent : (double?) null;

                // Each held event whose raw record now exists is mailed once and dropped. Events
                // still without a raw record stay for the next pass.
                removees.Clear();
                foreach (var evt in incompleteEvents) {
                    var rawEvent = meterPointEventDal.GetRawEvent(evt.MeterPointId,
                        DuoData.ConvertTimestamp(evt.MeasurementTimestampUtc), evt.MonitorId);
                    if (rawEvent != null) {
                        removees.Add(evt);
                        SendEmail(rawEvent, evt.MeterPointName);
                    }
                }

                // Removal happens after the loop because the set cannot be changed while it is
                // being enumerated.
                incompleteEvents.ExceptWith(removees);

                var mpointIds = meterPointService.GetOnlineMeterPointIds();

                var preVoltageEvents = new List<ClassifiedEvent>();
                // Only pre-sag events of types OV, UN, IN or OF with a null or zero duration are
                // kept here.
                foreach (var mpaddr in mpointIds) {
                    var preSags = meterPointEventService.ListEvents(
                        ClassificationStandardType.IEEE1564PreSag, mpaddr, mt, mft);
                    if (preSags.Count() > 0)
                        preVoltageEvents.AddRange(
                            preSags.Where(x => (x.Duration == null
                                                || x.Duration.Value == 0.0)
                                               && (x.EventType == PQEventTypes.OV
                                                   || x.EventType == PQEventTypes.UN
                                                   || x.EventType == PQEventTypes.IN
                                                   || x.EventType == PQEventTypes.OF)));
                }

                // Equality ignores MeterPointName, so an event that is already held is not added a
                // second time.
                incompleteEvents.UnionWith(preVoltageEvents.Select(x => new IncompleteEvent() {
                    MeterPointId = x.MeterPointId,
                    MeasurementTimestampUtc = x.MeasurementTimestampUtc,
                    MonitorId = x.MonitorId,
                    MeterPointName = x.MeterPointName
                }));

                // EN50160 events of the same four types are added regardless of duration, in the
                // same list as the pre-sag ones.
                foreach (var mpaddr in mpointIds) {
                    preVoltageEvents.AddRange(meterPointEventService.ListEvents(
                            ClassificationStandardType.EN50160, mpaddr, mt, mft)
                        .Where(x =>
                            x.EventType == PQEventTypes.OV
                            || x.EventType == PQEventTypes.UN
                            || x.EventType == PQEventTypes.IN
                            || x.EventType == PQEventTypes.OF));
                }

                // With UpperPercent set, OV, IN and OF events always pass. Other types pass only
                // if Min1, Min2 or Min3 is at or below UpperPercent.
                if (preVoltageEvents.Count > 0)
                    if (settings.UpperPercent != null)
                        preVoltageEvents = preVoltageEvents.Where(
                                x => x.EventType == PQEventTypes.OV || x.EventType == PQEventTypes.IN
                                                                    || x.EventType == PQEventTypes.OF ||
                                                                    x.Min1 <= settings.UpperPercent ||
                                                                    x.Min2 <= settings.UpperPercent ||
                                                                    x.Min3 <= settings.UpperPercent)
                            .ToList();

                // With FloorLimit set, OV, IN and OF events always pass. Other types pass only if
                // Max1, Min2 or Min3 is at or above FloorLimit.
                if (preVoltageEvents.Count > 0)
                    if (settings.FloorLimit != null)
                        preVoltageEvents = preVoltageEvents.Where(
                                x => x.EventType == PQEventTypes.OV
                                     || x.EventType == PQEventTypes.IN
                                     || x.EventType == PQEventTypes.OF
                                     || x.Max1 >= settings.FloorLimit
                                     || x.Min2 >= settings.FloorLimit
                                     || x.Min3 >= settings.FloorLimit)
                            .ToList();

                // Sorting by timestamp lets the loop below walk back from the newest event and cut
                // the list at an index.
                preVoltageEvents.Sort((x, y) => x.MeasurementTimestampUtc.CompareTo(y.MeasurementTimestampUtc));

                // Scans events newer than five seconds before the window end, from newest to
                // oldest. When one has no EventClass yet, the window end is pulled back so that
                // event and everything after it is queried again next pass. Example: with mft
                // 12:01:30 and events at 12:01:20, 12:01:27 (unclassified) and 12:01:29, the list
                // keeps only 12:01:20 and mft becomes 12:01:20 plus one tick.
                var mftmsec = mft.AddSeconds(-5);
                for (var i = preVoltageEvents.Count - 1;
                     i >= 0 && preVoltageEvents[i].MeasurementTimestampUtc > mftmsec;
                     --i) {
                    if (preVoltageEvents[i].EventClass == null) {
                        // With no earlier event, the end falls back to the window start, so the
                        // whole window is repeated.
                        mft = (i > 0 ? preVoltageEvents[i - 1].MeasurementTimestampUtc.AddTicks(1L) : mt);
                        for (var x = i; x < preVoltageEvents.Count; ++x) {
                            if (preVoltageEvents[x].EventClass == null) {
                                // Unclassified events are dropped from the held set here because
                                // they will be found again when the window is re-queried.
                                incompleteEvents.Remove(new IncompleteEvent() {
                                    MeterPointId = preVoltageEvents[x].MeterPointId,
                                    MeasurementTimestampUtc = preVoltageEvents[x].MeasurementTimestampUtc,
                                    MonitorId = preVoltageEvents[x].MonitorId
                                });
                            }
                        }

                        preVoltageEvents.RemoveRange(i, preVoltageEvents.Count - i);
                    }
                }

                // Each remaining event gets a sparkline image from the EN50160 classification and
                // is sent one at a time. A send failure is logged inside SendEmail and does not
                // stop the loop.
                foreach (var evt in preVoltageEvents) {
                    var evtPlot = meterPointEventService.CreateSixthCycleSparkLine(
                        ClassificationStandardType.EN50160, evt, SixthCycleSparkLineCategory.EvenlySpacedRms);
                    SendEmail(evt, evtPlot);
                }

                now = DateTime.UtcNow;
                if (Math.Abs((DateTime.UtcNow - now).TotalSeconds) > 300.0) {
                    m_Logger.Warn("Time skew detected");
                    eat = now.AddSeconds(150);
                    mt = now;
                }
                else {
                    // Moves the next deadline forward in 60-second steps until it is past the
                    // current time. The new window then starts where the last one ended, possibly
                    // pulled back above.
                    while (eat < DateTime.UtcNow)
                        eat = eat.AddSeconds(60);
                    mt = mft;
                }

                // The window end always trails the next deadline by 60 seconds, leaving that much
                // time for events to be recorded before they are queried.
                mft = eat.AddSeconds(-60);
            }
        }

        /// <summary>
        /// eventLink carries the meter point name when called from Begin. Requires StartTimestamp
        /// to have a value. Any exception from here is not caught locally and ends the notifier
        /// thread.
        /// </summary>
        private void SendEmail(RawEvent evt, string eventLink) {
            // A null Min1 starts the dip at 0. Null Min2 or Min3 compare as false and are skipped.
            // The swell below follows the same rules.
            var minn = evt.Min1 ?? 0.0;
            if (evt.Min2 < minn)
                minn = evt.Min2.Value;
            if (evt.Min3 < minn)
                minn = evt.Min3.Value;

            var maxn = evt.Max1 ?? 0.0;
            if (evt.Max2 > maxn)
                maxn = evt.Max2.Value;
            if (evt.Max3 > maxn)
                maxn = evt.Max3.Value;

            var bodyStart = new StringBuilder(
                "<html>\n" +
                "<body>\n" +
                "<table border=\"0\">\n");

            bodyStart.AppendFormat(
                "<tr><td colspan=\"2\"><h1>Event at {0} on {1}</h1><hr/></td></tr>\n"
                , eventLink, evt.StartTimestamp.Value.ToLocalTime());
            bodyStart.AppendFormat(
                "<tr><td>Timestamp</td><td align=\"right\">{0}</td></tr>\n", evt.Timestamp.ToLocalTime());
            bodyStart.AppendFormat(
                "<tr><td>Duration</td><td align=\"right\">{0}</td></tr>\n", evt.Duration);
            bodyStart.AppendFormat(
                "<tr><td>Dip</td><td align=\"right\">{0}</td></tr>\n", minn);
            bodyStart.AppendFormat(
                "<tr><td>Swell</td><td align=\"right\">{0}</td></tr>\n", maxn);
            bodyStart.AppendFormat(
                "<tr><td>Event Type</td><td align=\"right\">{0}</td></tr>\n", evt.EventType);
            bodyStart.AppendLine("</table>\n</body></html>");

            // The subject uses the raw timestamp as is, while the body shows it converted to local
            // time.
            var subject = $"{eventLink} {evt.Timestamp}";
            SendEmail(subject, bodyStart.ToString(), null);
        }

        /// <summary>
        /// Events with a positive Duration are titled with their class name and get the description
        /// and a duration row. A null or zero Duration uses the event type and a short heading.
        /// </summary>
        private void SendEmail(ClassifiedEvent evt, byte[] imageData) {
            var eventName = evt.Duration > 0 ? evt.EventClassName : $"{evt.EventType}";
            var subject = $"{eventName} {evt.MeterPointName} {evt.StartTimestampLocal}";
            var bodyStart = new StringBuilder(
                "<html>\n" +
                "<body>\n" +
                "<table border=\"0\">\n");
            if (evt.Duration > 0) {
                bodyStart.AppendFormat(
                    "<tr><td colspan=\"2\"><h1>{0} at {1} on {2}</h1><hr/></td></tr>\n"
                        , eventName, evt.MeterPointName, evt.StartTimestampLocal);
                // The description is appended as literal text.
                bodyStart.Append(evt.Description);
                bodyStart.AppendLine("</table>\n</body></html>");
                bodyStart.AppendFormat(
                    "<tr><td>Duration</td><td align=\"right\">{0}</td></tr>\n", evt.Duration);
            }
            else {
                bodyStart.AppendFormat(
                    "<tr><td colspan=\"2\"><h1>Event on {0}</h1><hr/></td></tr>\n"
                        , evt.StartTimestampLocal);
                bodyStart.AppendFormat($"<tr><td></td></tr>\n");
            }

            bodyStart.AppendLine("</table>\n</body></html>");

            SendEmail(subject, bodyStart.ToString(), imageData);
        }

        /// <summary>
        /// Reads the SMTP settings again on every call, so edits to the file apply to the next
        /// message. A missing key, a bad port or boolean value, or a bad address falls to the outer
        /// catch, which logs a warning and sends nothing.
        /// </summary>
        private void SendEmail(string subject, string emailBody, byte[] imageData) {
            try {
                var config = LoadConfig();
                var recipients = config[SMTP_EMAILS_VARIABLE].Split(';');
                SmtpClient smtp = new SmtpClient();
                smtp.Credentials = new NetworkCredential(config[SMTP_USERNAME_VARIABLE], config[SMTP_PASSWORD_VARIABLE]);
                smtp.Port = Int32.Parse(config[SMTP_PORT_VARIABLE]);
                smtp.Host = config[SMTP_SERVER_VARIABLE];
                smtp.EnableSsl = Boolean.Parse(config[SMTP_USESSL_VARIABLE]);
                MailMessage mailMsg = new MailMessage();
                mailMsg.From = new MailAddress(config[SMTP_MAIL_FROM_VARIABLE],
                    config[SMTP_DISPLAY_NAME_VARIABLE], Encoding.UTF8);
                mailMsg.ReplyToList.Add(new MailAddress(config[SMTP_REPLY_TO_VARIABLE]));
                // The logo is loaded from a path relative to the process working directory and is
                // attached to every message.
                LinkedResource logo = new LinkedResource(@"Osprey.png", @"image/png");
                logo.ContentId = @"tJBAC_lQRYar";
                LinkedResource att = null;

                if (!String.IsNullOrWhiteSpace(mailMsg.Subject))
                    mailMsg.Subject = subject;

                // Slot {0} takes the body and slot {1} takes the inline image tag, or nothing when
                // there is no image.
                var template = "{0}<hr/>" +
                               "Example Metering Inc. Phone: (555) 010-0100 Fax: (555) 010-0199 Email: " +
                               "<strong><a href=\"http://www.example-metering.example\"><big>Example Metering</big></a></strong><hr/>" +
                               "{1}";

                string attImage;
                attImage = String.Empty;

                if (imageData != null && imageData.Length > 0) {
                    attImage = string.Format(template, emailBody,
                        @"<img style=""border: 0; vertical-align: middle;"" alt=""Example Metering"" src=""cid:embeddedContent_01"" />");
                    // The ContentId must match the cid in the img tag above, or the image will not
                    // render inline.
                    att = new LinkedResource(new MemoryStream(imageData), @"image/png");
                    att.ContentId = @"embeddedContent_01";
                }
                else {
                    attImage = string.Format(template, emailBody, String.Empty);
                }

                var view = AlternateView.CreateAlternateViewFromString(attImage, null, "text/html");
                if (imageData != null && imageData.Length > 0)
                    view.LinkedResources.Add(att);

                view.LinkedResources.Add(logo);
                mailMsg.AlternateViews.Add(view);
                mailMsg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

                // Without any '|' in the recipient setting, one message goes to every
                // ';'-separated address together. Otherwise each entry is sent separately, as an
                // address optionally followed by '|' and its own subject.
                if (!config[SMTP_EMAILS_VARIABLE].Contains("|")) {
                    mailMsg.Subject = subject;
                    foreach (var r in recipients)
                        mailMsg.To.Add(new MailAddress(r.Trim()));

                    try {
                        smtp.Send(mailMsg);
                    }
                    catch (Exception ex) {
                        m_Logger.ErrorException(
                            $"An exception occurred while sending email '{mailMsg.Subject}' to {mailMsg.To.Concat(" + ")}",
                            ex);
                    }
                }
                else {
                    foreach (var r in recipients) {
                        // An entry like "a@x|Alert" sends to a@x with the subject "Alert". A
                        // missing or blank part after '|' falls back to the given subject.
                        var user = r.Split('|');
                        var to = user[0].Trim();
                        // The same MailMessage is reused for every recipient, so the list is
                        // cleared before each send.
                        mailMsg.To.Clear();
                        mailMsg.To.Add(new MailAddress(to));
                        mailMsg.Subject = user.Length > 1 && !String.IsNullOrWhiteSpace(user[1])
                            ? user[1].Trim()
                            : subject;
                        try {
                            smtp.Send(mailMsg);
                        }
                        catch (Exception ex) {
                            m_Logger.ErrorException(
                                $"An exception occurred while sending email '{mailMsg.Subject}' to {mailMsg.To.First()}",
                                ex);
                        }

                        // Pauses one second between per-recipient sends. A failed send is logged
                        // and the loop moves on to the next recipient.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex) {
                this.m_Logger.WarnException("Failed to send notification email.", ex);
            }
        }

        /// <summary>
        /// Skips blank lines and lines starting with '#'. A line is kept only if it splits on '='
        /// into exactly two parts, so a value that itself contains '=' is dropped. A later
        /// duplicate key overwrites an earlier one.
        /// </summary>
        private Dictionary<string, string> LoadConfig() {
            try {
                var configEntries = new Dictionary<string, string>();

                foreach (var line in File.ReadAllLines(ConfigFilename)) {
                    if (!String.IsNullOrWhiteSpace(line)
                        && !line.StartsWith("#"))
                    {
                        var components = line.Split('=');
                        if (components.Length == 2) {
                            configEntries[components[0].Trim()] = components[1].Trim();
                        }
                    }
                }

                return configEntries;
            }
            catch (Exception ex) {
                // Any read failure, such as a missing file, is wrapped here and then caught by the
                // caller's outer handler.
                throw new Exception("Failed to load SMTP config", ex);
            }
        }

        public static string ConfigFilename {
            get {
                // Resolves smtp.config in the directory of the assembly that called this getter.
                return Path.Combine(
                    Path.GetDirectoryName(Assembly.GetCallingAssembly().Location),
                    @"smtp.config");
            }
        }

        /// <summary>
        /// Thread entry point. Any exception from Begin ends the notifier for good: it is logged,
        /// followed by the closed message, and nothing restarts the thread.
        /// </summary>
        private void Notify() {
            try {
                OspreyLogManager.CreateLogger<ElveTecLogs>(null).Info(ElveTecLogs.NotifierThreadStarted, "Initializing Email Notifier");
                this.Begin();
            }
            catch (Exception ex) {
                m_Logger.ErrorException("The Email Notifier has failed with exception:", ex);
            }
            this.m_Logger.Info("Email Notifier Closed");
        }

        /// <summary>
        /// Nullable values mean a threshold is unset, and the filter that uses it is then skipped.
        /// </summary>
        private sealed class Thresholds {
            public double? UpperPercent;
            public double? LowerPercent;
            public double? FloorLimit;
        }

        /// <summary>
        /// Identity is meter point, timestamp and monitor only, which lets Begin remove entries
        /// using instances built without a name.
        /// </summary>
        private sealed class IncompleteEvent {
            public int MeterPointId;
            public DateTime MeasurementTimestampUtc;
            public int MonitorId;
            public string MeterPointName;
            public override bool Equals(object obj) {
                var objUnbox = obj as IncompleteEvent;
                return (objUnbox != null && objUnbox.MeterPointId == MeterPointId &&
                        objUnbox.MeasurementTimestampUtc == MeasurementTimestampUtc && objUnbox.MonitorId == MonitorId);
            }
            public override int GetHashCode() {
                // XOR of the two ids and the low 32 bits of the ticks. It stays consistent with
                // Equals because it uses only the same three fields.
                return this.MeterPointId ^ (int) this.MeasurementTimestampUtc.Ticks ^ this.MonitorId;
            }
        }
    }
}
