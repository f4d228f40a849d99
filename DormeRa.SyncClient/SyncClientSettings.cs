/*
 * Keeps one shared, process-wide set of sync client settings and refreshes it from a server. Each
 * value starts from a constructor default and may then be replaced by a local override. A one-shot
 * timer that re-arms itself calls UpdateInstance about every ten minutes. UpdateInstance reads a
 * key from a local text file, downloads a JSON list of name/value pairs for that key, and passes
 * each pair to SetFromModel. SetFromModel uses reflection to write the value into the matching
 * property. Property setters raise PropertyChanged, SyncFullGL also saves the local override, and
 * ManipulatedSyncing also sets a static QbSession flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using JetBrains.Annotations;
using Newtonsoft.Json;
using NLog;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.Properties;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient
{
    public class SyncClientSettings : INotifyPropertyChanged
    {
        #region Boilerplate

        /// <summary>
        /// Relative path joined to the configured server URL, followed by the settings key.
        /// </summary>
        private const string SettingsUrl = "/Settings/Get/";

        private static readonly Logger Logger;

        // Update every 10 minutes
        private static readonly TimeSpan InstanceUpdateInterval;

        /// <summary>
        /// Kept in a static field so the timer stays referenced and the callback can re-arm it.
        /// </summary>
        private static readonly Timer UpdateTimer;

        // Update on the first pass.
        protected static DateTime NextInstanceUpdate = DateTime.MinValue;

        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance is
        /// built while Logger and UpdateTimer are still unassigned; the constructor uses neither.
        /// </summary>
        public static SyncClientSettings Instance = new SyncClientSettings();

        static SyncClientSettings()
        {
            Logger = LogManager.GetCurrentClassLogger();
            InstanceUpdateInterval = TimeSpan.FromMinutes(10);
            // Period Infinite makes the timer fire once, 50 ms after the type is set up; each
            // later run is scheduled by the callback.
            UpdateTimer = new Timer(UpdateTimerCallback, null, dueTime: 50, period: Timeout.Infinite);
        }

        private static void UpdateTimerCallback(object state)
        {
            try
            {
                Logger.Trace("UpdateTimerCallback()");
                UpdateInstance(DateTime.Now);
            }
            catch (Exception e)
            {
                Logger.ErrorException("UpdateTimerCallback()", e);
            }
            finally
            {
                // Re-arming in finally keeps the cycle going even when the update throws. The next
                // run is counted from the end of this one, so runs never overlap and are at least
                // 600000 ms apart.
                UpdateTimer.Change(Convert.ToInt32(InstanceUpdateInterval.TotalMilliseconds), Timeout.Infinite);
            }
        }

        /// <summary>
        /// Protected, so outside code reaches the settings through Instance or a subclass.
        /// </summary>
        protected SyncClientSettings()
        {
            // Writes the field directly, so the SyncFullGL setter does not save the override while
            // defaults are being set.
            _syncFullGL = true;
            // The remaining defaults go through the setters. ManipulatedSyncing = false therefore
            // also resets the static QbSession.WriteQbxmlToDisk flag.
            EnableSyncing = true;
            SyncAfterLink = true;
            IdleSyncing = true;
            CheckForQbw32Processes = true;
            IdleSyncPolling = TimeSpan.FromSeconds(60);
            IdleSyncTime = TimeSpan.FromMinutes(1);
            IdleAttemptDelay = TimeSpan.FromMinutes(45);
            QuickBooksActiveTimeSync = TimeSpan.FromMinutes(30);
            QuickBooksInactiveTimeSync = TimeSpan.FromMinutes(1);
            ServiceReconnect = TimeSpan.FromMilliseconds(200);
            QuickBooksLoadedInterval = TimeSpan.FromSeconds(1);
            BackgroundSyncTimeout = TimeSpan.FromMinutes(30);
            ManipulatedSyncing = false;

            // A local override, if one exists, is applied on top of the defaults before any server
            // values arrive.
            var settingsOverride = SyncClientOverride.GetSettingsOverride();
            if (settingsOverride != null)
            {
                settingsOverride.UpdateSyncClientSettings(this);
            }
        }

        /// <summary>
        /// Time gate: a run before NextInstanceUpdate does nothing. NextInstanceUpdate moves
        /// forward only after a key is found and the fetch finishes. A missing key, or a bad server
        /// URL that throws, leaves it unchanged, so the next timer run tries again. A failed
        /// download still moves it forward, because GetSettingsFrom returns an empty list rather
        /// than throwing.
        /// </summary>
        protected static void UpdateInstance(DateTime now)
        {
            Logger.Trace($"UpdateInstance(), now={now.ToShortDateString()}, nextInstanceUpdate={NextInstanceUpdate.ToShortDateString()}");

            if (now < NextInstanceUpdate)
            {
                return;
            }

            var settingsKey = GetSettingsKey();
            Logger.Trace($"settingsKey={settingsKey}");
            if (string.IsNullOrEmpty(settingsKey))
            {
                return;
            }

            // Settings arrive as name/value pairs and are applied one at a time. A name that
            // matches no property, or a value that does not parse, is skipped without stopping the
            // others.
            foreach (var model in GetSettingsFrom(new Uri(new Uri(Properties.Settings.Default.ServerUrl), SettingsUrl + settingsKey)))
            {
                Instance.SetFromModel(model);
            }

            // Example: a run at 12:00 that succeeds sets the next allowed update to 12:10.
            NextInstanceUpdate = now.Add(InstanceUpdateInterval);
            Logger.Trace($"NextInstanceUpdate={NextInstanceUpdate.ToShortDateString()}");
        }

        /// <summary>
        /// Looks in the per-user application data folder first, then in the all-users profile
        /// folder. Returns null when neither file exists or the file is empty. Only the first line
        /// is used, with whitespace trimmed, so a line of blanks becomes "" and UpdateInstance
        /// skips the update.
        /// </summary>
        private static string GetSettingsKey()
        {
            // is there a file that has it cached?
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Weltebex\settingsKey.txt");
            if (!File.Exists(filePath))
            {
                Logger.Trace($"SettingsFile not found at {filePath}");
                filePath = Path.Combine(Environment.ExpandEnvironmentVariables("%AllUsersProfile%"), @"Weltebex\settingsKey.txt");
            }
            if (!File.Exists(filePath))
            {
                Logger.Trace($"SettingsFile not found at {filePath}");
                return null;
            }

            Logger.Trace($"Reading settings key from file {filePath}");
            using (var reader = new StreamReader(filePath))
            {
                var result = reader.ReadLine();
                return result == null ? null : result.Trim();
            }
        }

        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber that unsubscribes between
            // the null check and the call cannot cause a null invoke.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Settings

        /// <summary>
        /// PropertyChanged is raised on every set, but the local override is saved only when the
        /// value actually changes. The save passes the shared Instance, not this.
        /// </summary>
        public bool SyncFullGL
        {
            get
            {
                return _syncFullGL;
            }
            set
            {
                var oldValue = _syncFullGL;
                _syncFullGL = value;
                OnPropertyChanged(nameof(SyncFullGL));

                if (oldValue != _syncFullGL)
                {
                    SyncClientOverride.UpdateSettingsOverride(Instance);
                }
            }
        }

        public bool EnableSyncing
        {
            get { return _enableSyncing; }
            set
            {
                _enableSyncing = value;
                OnPropertyChanged(nameof(EnableSyncing));
            }
        }

        public bool SyncAfterLink
        {
            get { return _syncAfterLink; }
            set
            {
                _syncAfterLink = value;
                OnPropertyChanged(nameof(SyncAfterLink));
            }
        }

        public bool CheckForQbw32Processes
        {
            get { return _checkForQbw32Processes; }
            set
            {
                _checkForQbw32Processes = value;
                OnPropertyChanged(nameof(CheckForQbw32Processes));
            }
        }

        public bool IdleSyncing
        {
            get { return _idleSyncing; }
            set
            {
                _idleSyncing = value;
                OnPropertyChanged(nameof(IdleSyncing));
            }
        }

        public TimeSpan IdleSyncPolling
        {
            get { return _idleSyncPolling; }
            set
            {
                _idleSyncPolling = value;
                OnPropertyChanged(nameof(IdleSyncPolling));
            }
        }

        public TimeSpan IdleSyncTime
        {
            get { return _idleSyncTime; }
            set
            {
                _idleSyncTime = value;
                OnPropertyChanged(nameof(IdleSyncTime));
            }
        }

        public TimeSpan IdleAttemptDelay
        {
            get { return _idleAttemptDelay; }
            set
            {
                _idleAttemptDelay = value;
                OnPropertyChanged(nameof(IdleAttemptDelay));
            }
        }

        public TimeSpan QuickBooksActiveTimeSync
        {
            get { return _quickBooksActiveTimeSync; }
            set
            {
                _quickBooksActiveTimeSync = value;
                OnPropertyChanged(nameof(QuickBooksActiveTimeSync));
            }
        }

        public TimeSpan QuickBooksInactiveTimeSync
        {
            get { return _quickBooksInactiveTimeSync; }
            set
            {
                _quickBooksInactiveTimeSync = value;
                OnPropertyChanged(nameof(QuickBooksInactiveTimeSync));
            }
        }

        public TimeSpan ServiceReconnect
        {
            get { return _serviceReconnect; }
            set
            {
                _serviceReconnect = value;
                OnPropertyChanged(nameof(ServiceReconnect));
            }
        }

        public TimeSpan QuickBooksLoadedInterval
        {
            get { return _quickBooksLoadedInterval; }
            set
            {
                _quickBooksLoadedInterval = value;
                OnPropertyChanged(nameof(QuickBooksLoadedInterval));
            }
        }

        public TimeSpan BackgroundSyncTimeout
        {
            get { return _backgroundSyncTimeout; }
            set
            {
                _backgroundSyncTimeout = value;
                OnPropertyChanged(nameof(BackgroundSyncTimeout));
            }
        }

        /// <summary>
        /// Mirrors the value into a static flag on QbSession, so setting it on any object of this
        /// class changes behaviour process-wide.
        /// </summary>
        public bool ManipulatedSyncing
        {
            get { return _manipulatedSyncing; }
            set
            {
                _manipulatedSyncing = value;
                QbSession.WriteQbxmlToDisk = _manipulatedSyncing;
                OnPropertyChanged(nameof(ManipulatedSyncing));
            }
        }

        #endregion

        #region Variables

        private bool _syncFullGL;
        private bool _enableSyncing;
        private bool _syncAfterLink;
        private bool _idleSyncing;
        private bool _checkForQbw32Processes;
        private TimeSpan _idleSyncPolling;
        private TimeSpan _idleSyncTime;
        private TimeSpan _idleAttemptDelay;
        private TimeSpan _quickBooksActiveTimeSync;
        private TimeSpan _quickBooksInactiveTimeSync;
        private TimeSpan _serviceReconnect;
        private TimeSpan _quickBooksLoadedInterval;
        private TimeSpan _backgroundSyncTimeout;
        private bool _manipulatedSyncing;

        #endregion

        /// <summary>
        /// Builds the request for the overload below. The cast to HttpWebRequest assumes an http or
        /// https URI.
        /// </summary>
        [NotNull]
        public static IEnumerable<SettingModel> GetSettingsFrom(Uri uri)
        {
            Logger.Trace($"GetSettingsFrom(uri: {uri.AbsoluteUri})");

            return GetSettingsFrom((HttpWebRequest)WebRequest.Create(uri));
        }

        [NotNull]
        public static IEnumerable<SettingModel> GetSettingsFrom(HttpWebRequest webRequest)
        {
            if (webRequest == null)
            {
                Logger.Trace("GetSettingsFrom(), webRequest is null");
                return Enumerable.Empty<SettingModel>();
            }

            Logger.Trace($"GetSettingsFrom(webRequest: {webRequest.RequestUri})");

            webRequest.Method = "GET";
            try
            {
                // The User-Agent carries the assembly's product version. If the version cannot be
                // read, the error is logged and the request is sent without that header.
                var versionInfo = FileVersionInfo.GetVersionInfo(typeof(SyncClientSettings).Assembly.Location);
                webRequest.UserAgent = "Weltebex-" + versionInfo.ProductVersion;
            }
            catch (Exception e)
            {
                Logger.ErrorException("Unable to set UserAgent", e);
            }

            try
            {
                using (var response = (HttpWebResponse)webRequest.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream == null)
                        {
                            Logger.Trace("responseStream is null, not parsing json");
                            return Enumerable.Empty<SettingModel>();
                        }
                        using (var reader = new StreamReader(responseStream))
                        {
                            // The whole body is read as one string and parsed as a JSON array, for
                            // example [{"Name":"IdleSyncing","Value":"false"}].
                            string line = reader.ReadToEnd();
                            return ParseJsonSettings(line);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.ErrorException("GetSettingsFrom()", e);
                return Enumerable.Empty<SettingModel>();
            }
        }

        public static IEnumerable<SettingModel> ParseJsonSettings(string settingsJson)
        {
            Logger.Trace($"ParseJsonSettings({settingsJson})");

            // Null or empty text gives an empty sequence. Malformed JSON throws from the
            // deserializer, and the caller's catch turns that into an empty result.
            if (string.IsNullOrEmpty(settingsJson))
            {
                return Enumerable.Empty<SettingModel>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<SettingModel>>(settingsJson);
        }

        /// <summary>
        /// Matches model.Name to a property of this class. Unknown names are logged and ignored.
        /// </summary>
        public void SetFromModel(SettingModel model)
        {
            Logger.Trace($"SetFromModel({model})");

            var property = ReflectionUtil.GetPropertyInfo<SyncClientSettings>(model.Name);
            if (property == null)
            {
                Logger.Trace($"Unable to find setting property: {model.Name}");
                return;
            }

            try
            {
                bool set = false;
                // TimeSpan values use TimeSpan.TryParse: "00:45:00" gives 45 minutes, while a bare
                // "45" gives 45 days. Text that does not parse leaves the property unchanged, with
                // no error logged.
                if (property.PropertyType == typeof(TimeSpan))
                {
                    TimeSpan time;
                    if (TimeSpan.TryParse(model.Value, out time))
                    {
                        property.SetValue(this, time, null);
                        set = true;
                    }
                }
                else if (property.PropertyType == typeof(bool))
                {
                    bool bValue;
                    // Boolean.TryParse accepts "true" or "false" in any letter case. "1" or "yes"
                    // fail and are skipped silently.
                    if (Boolean.TryParse(model.Value, out bValue))
                    {
                        property.SetValue(this, bValue, null);
                        set = true;
                    }
                }
                else
                {
                    // Any other property type goes through Convert.ChangeType. A conversion
                    // failure throws and is caught below, so one bad value does not stop the
                    // settings that follow.
                    var convertedValue = Convert.ChangeType(model.Value, property.PropertyType);
                    property.SetValue(this, convertedValue, null);
                    set = true;
                }

                // The "Set" trace is written only when a value was actually assigned, so parse
                // failures skipped above leave no such trace.
                if (set)
                {
                    Logger.Trace($"Set: {model.Name} = {model.Value}");
                }
            }
            catch (Exception e)
            {
                Logger.ErrorException($"Unable to set setting: {model.Name} = {model.Value}", e);
            }
        }

        /// <summary>
        /// The shape of each element in the server's JSON array. Both fields stay as strings, and
        /// SetFromModel converts Value to the property's type.
        /// </summary>
        public class SettingModel
        {
            public string Name { get; set; }
            public string Value { get; set; }

            /// <summary>
            /// Used by the SetFromModel trace to show the pair as "Name: Value".
            /// </summary>
            public override string ToString()
            {
                return $"{Name}: {Value}";
            }
        }
    }
}
