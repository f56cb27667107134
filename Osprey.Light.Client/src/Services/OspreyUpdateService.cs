/*
 * Checks for a newer application version, at most once a day unless the user asks. CheckForUpdates
 * is a coroutine that fetches and caches the running version from the web service. It then reads
 * the last check time from a JSON settings file and either calls PerformOnlineCheck or starts the
 * daily timer. PerformOnlineCheck downloads an update XML, records a timestamp and passes the
 * stream to HandleUpdate, which compares versions and either offers the download or restarts the
 * timer. Initialize sets the timer's interval and Tick handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Net;
using System.Windows.Threading;
using System.Xml;
using Caliburn.Micro;
using Newtonsoft.Json;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Services
{
	[Export(typeof(OspreyUpdateService))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class OspreyUpdateService : PropertyChangedBase
	{

		/// <summary>
		/// Holds the dot-separated parts of the running version; it is filled once from the web
		/// service and reused by HandleUpdate for comparison.
		/// </summary>
		private string[] _currentVersion;
		private readonly DispatcherTimer _updateTimer = new DispatcherTimer();
		// Path to the shared settings file
		private static readonly string _elveTecSettingsPath =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "elvetec.dat");

		// LastUpdateCheck is stored in _elveTecSettingsPath as a Ticks value

		[ImportingConstructor]
		public OspreyUpdateService()
		{
		}

		private void _updateTimer_Tick(object sender, EventArgs e)
		{
			CoroutineExtensions.Run(CheckForUpdates(false, null), null, null);
		}

		public System.Collections.Generic.IEnumerable<IResult> CheckForUpdates(bool fromUI, Action<bool> callback)
		{
			// Get the current version of Ospy.Lite
			Exception error = null;
			if(_currentVersion == null)
			{
				// This step runs only while no version is cached. A service error ends the check
				// below with callback(false), and no timestamp is written.
				yield return new WebServiceResult<HelpDetails>(x => x.GetHelpDetails(), e =>
				{
					error = e.Error;
					if(e.Error == null && e.Result != null)
					{
						_currentVersion = e.Result.OspreyVersion.Split('.');
					}
				});
			}

			// Check for any errors
			if(error != null)
			{
				if(callback != null)
					callback(false);
				yield break;
			}

			// Check if we've done an update check already in the last 24 hours.
			DateTime lastCheck = DateTime.MinValue;
			// A missing, unreadable or malformed file leaves lastCheck at DateTime.MinValue, so an
			// automatic check runs.
			try
			{
				if(File.Exists(_elveTecSettingsPath))
				{
					var json = File.ReadAllText(_elveTecSettingsPath);
					var settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
						if(settings.TryGetValue("LastUpdateCheck", out var lastCheckStr) && long.TryParse(lastCheckStr, out var lastCheckTicks))
							lastCheck = new DateTime(lastCheckTicks, DateTimeKind.Utc);
				}
			}
			catch
			{
			}
			// A user request skips the 24-hour gate; automatic checks run only when the last one
			// is more than a day old, and otherwise the daily timer is started.
			if(fromUI)
			{
				PerformOnlineCheck(fromUI, callback);
			}
			else if(DateTime.UtcNow.AddDays(-1.0d) > lastCheck)
			{
				// For example, a last check 30 hours ago is earlier than now minus 24 hours, so
				// the check runs, while one 10 hours ago falls through to the timer branch.
				PerformOnlineCheck(fromUI, callback);
			}
			else if(!_updateTimer.IsEnabled)
			{
				_updateTimer.Start();
			}
		}

		public void Initialize()
		{

			_updateTimer.Interval = TimeSpan.FromDays(1.0d);
			// Removing the handler before adding it keeps a single Tick handler if Initialize is
			// called more than once.
			_updateTimer.Tick -= _updateTimer_Tick;
			_updateTimer.Tick += _updateTimer_Tick;
			CoroutineExtensions.Run(CheckForUpdates(false, null), null, null);
		}

		private void PerformOnlineCheck(bool fromUI, Action<bool> callback)
		{
			// With a debugger attached, no request is made and the callback is never invoked.
			if(System.Diagnostics.Debugger.IsAttached)
				return;

			// The tick count in the query string makes each request URL distinct, so an earlier
			// cached response is not reused.
			var url = new Uri(string.Format("https://www.vendor.example/downloads/ElveTec.Update.xml?{0}", DateTime.Now.Ticks));
			var client = new WebClient();
			client.OpenReadCompleted += (s, e) =>
			{
				// Record last check timestamp in the shared settings file
				try
				{
					// The timestamp is written whether or not the download succeeded, so a failed
					// check still defers the next automatic one by a day; other keys in the file
					// are kept.
					var settings = File.Exists(_elveTecSettingsPath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_elveTecSettingsPath)) : new Dictionary<string, string>();
					settings["LastUpdateCheck"] = DateTime.UtcNow.Ticks.ToString();
					File.WriteAllText(_elveTecSettingsPath, JsonConvert.SerializeObject(settings));
				}
				catch
				{
				}

				// The callback receives true once the request finishes, even when it failed.
				if(callback != null)
					callback(true);

				if(e.Error == null)
				{
					HandleUpdate(e.Result, fromUI);
				}
				else
				{
					if(fromUI)
					{
						TelerikWindowManager.Alert(ApplicationStrings.UpdateService_RadWindow_Title,
							ApplicationStrings.Help_CheckForUpdates_RadButton_Failed, ApplicationStrings.OkButton);
					}
					Logger.Log(e.Error, LogLevel.Warn, "Checking for update failed.");
				}
			};
			client.OpenReadAsync(url);
		}

		private void HandleUpdate(Stream stream, bool userInitiated)
		{
			var found = false;
			var version = string.Empty;
			if(stream.CanRead)
			{
				// Parse version from XmlDocument
				try
				{
					using(var reader = XmlReader.Create(stream))
					{
						if(reader.ReadToFollowing("Version"))
						{
							version = reader.ReadElementContentAsString();
							if(!string.IsNullOrEmpty(version))
							{
								var newVersion = version.Split('.');
								// Only the first Version element is read, and it must have exactly
								// four integer parts; anything else, or any parse exception,
								// counts as no update.
								if(newVersion != null && newVersion.Length == 4)
								{
									var allInts = true;
									foreach(var subVersion in newVersion)
									{
										var tempInt = 0;
										if(!int.TryParse(subVersion, out tempInt))
										{
											allInts = false;
											break;
										}
									}
									if(allInts)
									{
										for(var i = 0; i < newVersion.Length; i++)
										{
											var version1 = Convert.ToInt32(newVersion[i]);
											var version2 = Convert.ToInt32(_currentVersion[i]);
											if(version1 < version2)
											{
												// Not a valid version
												break;
											}
											if(version1 == version2)
											{
												// Continue checking
											}
											else if(version1 > version2)
											{
												// Found an update
												found = true;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			if(found)
			{
				// Output
				ShowUpdate(version);
			}
			else
			{
				if(!_updateTimer.IsEnabled)
				{
					_updateTimer.Start();
				}

				if(userInitiated)
				{
					TelerikWindowManager.Alert(ApplicationStrings.UpdateService_RadWindow_Title,
						ApplicationStrings.UpdateService_NoUpdates_RadWindow_Message, ApplicationStrings.OkButton);
				}
			}
		}

		private void ShowUpdate(string version)
		{
			// The timer is paused while the prompt is open and restarted whichever button is
			// chosen.
			_updateTimer.Stop();
			TelerikWindowManager.Confirm(ApplicationStrings.UpdateService_RadWindow_Title,
				string.Format(ApplicationStrings.UpdateService_UpdatesFound_RadWindow_Message, version),
				() =>
				{
					_updateTimer.Start();
					// Launch site for new version
					var clientService = IoC.Get<OspreyClientService>();
					string url = string.Empty;
					// The installer URL is built from the offered version and the platform app
					// setting, and it uses a different host when a debugger is attached.
					if(System.Diagnostics.Debugger.IsAttached)
					{
						url = string.Format("http://10.0.0.59/bla/Osprey%20Lite-{0}-{1}.exe", version, clientService.AppSettings["platform"]);
					}
					else
					{
						url = string.Format("https://www.vendor.example/downloads/Osprey%20Lite-{0}-{1}.exe", version, clientService.AppSettings["platform"]);
					}
					HyperlinkHelper.Show(url);
				},
				() =>
				{
					_updateTimer.Start();
				});
		}
	}
}
