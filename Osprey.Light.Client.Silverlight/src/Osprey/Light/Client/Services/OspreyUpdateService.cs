/*
 * Checks an online update manifest for a newer client version and offers the user a download link.
 * CheckForUpdates first fetches and caches the running version from the help service. Unless the
 * user asked for the check, it goes online only when no last-check date is stored or that date is
 * more than a day old. PerformOnlineCheck downloads the manifest, stores the check date and passes
 * the stream to HandleUpdate, which compares the two versions part by part. A one-day
 * DispatcherTimer runs the check again, and Initialize must be called to set its interval and tick
 * handler; the timer is stopped while the update prompt is open.
 */
namespace Osprey.Light.Client.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net;
    using System.Windows.Threading;
    using System.Xml;
    using Caliburn.Micro;
    using Osprey.Common.Framework;
    using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
    using Osprey.Light.Client.Assets.Resources;
    using Osprey.Light.Client.Framework;

    /// <summary>
    /// A service that checks for any available updates of the Osprey client.
    /// </summary>
    [Export(typeof(OspreyUpdateService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class OspreyUpdateService : PropertyChangedBase
    {
        /// <summary>
        /// Dot-separated parts of the running version, fetched once and reused; it stays null until
        /// a help-service call succeeds.
        /// </summary>
        private string[] _currentVersion;
        private DispatcherTimer _updateTimer = new DispatcherTimer();
        /// <summary>
        /// Site-scoped isolated storage keeps the LastUpdateDate entry across sessions, which is
        /// what limits automatic checks to one a day.
        /// </summary>
        private IsolatedStorageSettings _siteSettings = IsolatedStorageSettings.SiteSettings;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OspreyUpdateService"/> class.
        /// </summary>
        [ImportingConstructor]
        public OspreyUpdateService()
        {
        }

        void _updateTimer_Tick(object sender, EventArgs e)
        {
            // Timer ticks run a background check with no callback, so no dialog appears unless an
            // update is found.
            CheckForUpdates(false, null).Run();
        }

        /// <summary>
        /// Checks for updates.
        /// </summary>
        /// <returns>A coroutine.</returns>
        public IEnumerable<IResult> CheckForUpdates(bool fromUI, Action<bool> callback)
        {
            Exception error = null;

            // first get the version information for the current version
            if (_currentVersion == null)
            {
                // The coroutine yields here, and the lambda records any service error and caches
                // the version parts for later comparisons.
                yield return new WebServiceResult<HelpServiceClient, GetHelpDetailsCompletedEventArgs>(s => s.GetHelpDetailsAsync(), e =>
                {
                    error = e.Error;
                    if (e.Error == null && e.Result != null)
                    {
                        _currentVersion = e.Result.OspreyVersion.Split('.');
                    }
                });
            }

            // A failed version lookup ends the check before any online request, and the callback
            // receives false.
            if (error != null)
            {
                if (callback != null)
                {
                    callback(false);
                }
                yield break;
            }

            DateTime lastUpdate = DateTime.MinValue;
            // A check started from the UI skips the one-day limit and always goes online.
            if (fromUI) 
            {
                PerformOnlineCheck(fromUI, callback);
                yield break;
            }
            // If no date has been stored yet, as on a first run, the check goes online at once.
            if(!_siteSettings.TryGetValue("LastUpdateDate",out lastUpdate))
            {
                PerformOnlineCheck(fromUI, callback);
                yield break;
            }
            else
            {
                if(_siteSettings["LastUpdateDate"] != null)
                {
                    // Example: with a stored check at 09:00 yesterday and the time now 10:00, now
                    // minus one day is 10:00 yesterday, which is later, so the check runs again.
                    if (DateTime.Now.AddDays(-1) > (DateTime)_siteSettings["LastUpdateDate"])
                    {
                        PerformOnlineCheck(fromUI, callback);
                        yield break;
                    }
                }
            }

            // When no online check is due, the timer is started so the next daily tick tries
            // again.
            if (!_updateTimer.IsEnabled)
            {
                _updateTimer.Start();
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            _updateTimer.Interval = TimeSpan.FromDays(1);
            // Removing the handler before adding it keeps a single subscription if Initialize is
            // called more than once.
            _updateTimer.Tick -= new EventHandler(_updateTimer_Tick);
            _updateTimer.Tick += new EventHandler(_updateTimer_Tick);

            // run the load routine
            CheckForUpdates(false, null).Run();
        }

        /// <summary>
        /// Performs the online check.
        /// </summary>
        /// <param name="fromUI">if set to <c>true</c> [from UI].</param>
        /// <param name="callback">The callback.</param>
        private void PerformOnlineCheck(bool fromUI, Action<bool> callback)
        {
            // get the latest info from the online service
            Uri updateLocation = null;
            if (Debugger.IsAttached)
            {
                // The current tick count is appended as a query string, so every request URL is
                // distinct and a cache keyed on the URL cannot answer it.
                updateLocation = new Uri(string.Format("http://10.0.0.59/bla/ElveTec.Update.xml?{0}", DateTime.Now.Ticks));
            }
            else
            {
                updateLocation = new Uri(string.Format("http://updates.example/downloads/ElveTec.Update.xml?{0}", DateTime.Now.Ticks));
            }

            WebClient webClient = new WebClient();

            // The date is stored and the callback receives true before the result is inspected, so
            // both also happen when the download fails.
            webClient.OpenReadCompleted += (s, e) =>
            {
                _siteSettings["LastUpdateDate"] = DateTime.Now;
                
                if (callback != null)
                {
                    callback(true);
                }

                if (e.Error == null)
                {
                    this.HandleUpdate(e.Result, fromUI);
                }
                else
                {
                    if (fromUI)
                    {
                        TelerikWindowManager.Alert(
                            ApplicationStrings.UpdateService_RadWindow_Title,
                            ApplicationStrings.Help_CheckForUpdates_RadButton_Failed,
                            ApplicationStrings.OkButton);
                    }

                    Osprey.Common.Log.Silverlight.Logger.Log(e.Error, Osprey.Common.Log.Silverlight.LogLevel.Error, "Checking for update failed.");
                }
            };

            // This call returns at once; the handler above runs when the download completes.
            webClient.OpenReadAsync(updateLocation);
        }

        /// <summary>
        /// Handles the update.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="userInitiated">if set to <c>true</c> [user initiated].</param>
        private void HandleUpdate(Stream stream, bool userInitiated)
        {
            bool foundUpdate = false;
            string version = string.Empty;

            // An empty or missing stream skips parsing, leaves foundUpdate false and falls through
            // to restarting the timer.
            if (stream != null && stream.Length > 0)
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(stream))
                    {
                        // Only the first Version element in the manifest is read.
                        if (reader.ReadToFollowing("Version"))
                        {
                            version = reader.ReadElementContentAsString();
                            if (!string.IsNullOrEmpty(version))
                            {
                                string[] versions = version.Split('.');
                                // Only a version with exactly four parts is compared, and every
                                // part must parse as an integer.
                                if (versions != null && versions.Length == 4)
                                {
                                    bool canParse = true;
                                    foreach (var item in versions)
                                    {
                                        int val = 0;
                                        if (!int.TryParse(item, out val))
                                        {
                                            canParse = false;
                                            break;
                                        }
                                    }
                                    if (canParse)
                                    {
                                        for (int i = 0; i < versions.Length; i++)
                                        {
                                            var onlineValue = Convert.ToInt32(versions[i]);
                                            var currentValue = Convert.ToInt32(_currentVersion[i]);

                                            // if the online version is lower than ours, we're up to date
                                            if (onlineValue < currentValue)
                                            {
                                                break;
                                            }

                                            // if we are not equal, we are old
                                            if (onlineValue != currentValue)
                                            {
                                                // only newer versions allowed
                                                if (onlineValue > currentValue)
                                                {
                                                    foundUpdate = true;
                                                }

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // bad xml
                }
            }

            if (foundUpdate)
            {
                // Returning here skips the "no updates" alert below; ShowUpdate takes over control
                // of the timer.
                ShowUpdate(version);
                return;
            }
            else
            {
                if (!_updateTimer.IsEnabled)
                {
                    _updateTimer.Start();
                }
            }

            // Only a check the user started reports that nothing newer was found.
            if (userInitiated)
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.UpdateService_RadWindow_Title, 
                    ApplicationStrings.UpdateService_NoUpdates_RadWindow_Message,
                    ApplicationStrings.OkButton);
            }
             
        }

        private void ShowUpdate(string version)
        {
            // Stopping the timer keeps a tick from starting another check while the prompt is
            // open; both answers restart it.
            _updateTimer.Stop();

            TelerikWindowManager.Confirm(
               ApplicationStrings.UpdateService_RadWindow_Title,
               string.Format(ApplicationStrings.UpdateService_UpdatesFound_RadWindow_Message, version),
               () =>
               {
                   _updateTimer.Start();

                   OspreyClientService service = IoC.Get<OspreyClientService>();
                   string url = string.Empty;

                   if (Debugger.IsAttached)
                   {
                       // The installer URL is built from the manifest version and the platform
                       // entry in the client service settings.
                       url = string.Format("http://10.0.0.59/bla/Osprey%20Lite-{0}-{1}.exe", version, service.AppSettings["platform"]);
                   }
                   else
                   {
                       url = string.Format("http://updates.example/downloads/Osprey%20Lite-{0}-{1}.exe", version, service.AppSettings["platform"]);
                   }
                   // The download link is opened only after the user confirms; cancelling just
                   // restarts the timer.
                   Osprey.Light.Client.Framework.HyperlinkHelper.Show(url);
               }, () =>
               {
                   _updateTimer.Start();
               });
        }
    }
}
