/*
 * Keeps the client on the newest version by downloading update packages into one folder per
 * version under the shared application-data directory and handing the highest completed folder to
 * UpdateExecuter. An instance first calls GetUpdateRequired, which fetches and caches the server's
 * version information. DownloadUpdate then takes a named system mutex, downloads the package,
 * checks every file hash, writes the files and a completion marker, and passes the new version to
 * UpdateExecuter. CallUpdatedLocalVersion is the static counterpart and makes no network calls: it
 * waits for the same mutex, scans the local folders and hands over whenever a newer completed
 * folder exists. Callers learn of progress and outcome only through the four events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using NLog;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared.AutoUpdate
{
    public class VersionCheck : IDisposable
    {
        /// <summary>
        /// CallUpdatedLocalVersion and DownloadUpdate both use this name, so a local scan and a
        /// download never overlap. On Windows the Global\ prefix makes the mutex visible across all
        /// sessions.
        /// </summary>
        private const string UpdateMutexName = "Global\\DorraNexUpdate-902E752D-76F1-4BE1-922B-F50F80860875";
        public delegate void DownloadStartedHandler();
        public delegate void DownloadProgressHandler(long downloadedBytes, long totalBytes);
        public delegate void DownloadCompleteHandler(string file);
        public delegate void DownloadErrorHandler(Exception ex);

        /// <summary>
        /// These paths start with a slash, so combining them with _baseUri replaces its whole path:
        /// a base ending in /app/ still resolves to /Home/Version on the same host.
        /// </summary>
        private const string VersionUrl = "/Home/Version";

        private const string DownloadUrl = "/Home/Download";

        private const string InstallerUrl = "/SyncClient/DorraNexSetup.exe";
        /// <summary>
        /// ApplyUpdate writes this marker only after every file is written and verified.
        /// GetPathInfo ignores folders without it, so a half-written download is never picked as a
        /// version.
        /// </summary>
        private const string DownloadCompleteFile = ".downloadComplete";
        /// <summary>
        /// The marker is written and parsed with this format and the invariant culture, so its text
        /// round-trips between ApplyUpdate and GetPathInfo.
        /// </summary>
        private const string DateTimeOffsetFormat = "yyyy-MM-ddTHH:mm:sszzz";

        /// <summary>
        /// Set once from this assembly's version in the static constructor. Every comparison here
        /// (server version, local folders, which folder to skip) is made against it.
        /// </summary>
        public static System.Version RunningVersion;

        private static readonly Logger Logger;
        private readonly Uri _baseUri;
        private Mutex _updateMutex;
        /// <summary>
        /// Filled on the first successful request and reused for the life of the instance, so
        /// GetUpdateRequired and ApplyUpdate see the same version.
        /// </summary>
        private VersionInformation _versionInformation;

        static VersionCheck()
        {
            Logger = LogManager.GetCurrentClassLogger();
            var executingAssembly = typeof (VersionCheck).Assembly;
            RunningVersion = executingAssembly.GetName().Version;
        }

        public VersionCheck(Uri baseUri)
        {
            _baseUri = baseUri;
        }

        /// <summary>
        /// Resolves to a Weltebex folder under CommonApplicationData and creates it on every access
        /// if it is missing, so callers can enumerate or write into it directly.
        /// </summary>
        private static string BaseLocalAppDir
        {
            get
            {
                var basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Weltebex");
                if (!Directory.Exists(basePath))
                    Directory.CreateDirectory(basePath);

                return basePath;
            }
        }

        /// <summary>
        /// Loops until no completed local folder is newer than RunningVersion. Each pass holds the
        /// mutex only while scanning; the handover to UpdateExecuter runs after the mutex handle is
        /// closed.
        /// </summary>
        public static void CallUpdatedLocalVersion(params string[] args)
        {
            bool createdNew;

            Logger.Trace($"CallUpdatedLocalVersion(count:{args.Length})");
            while(true)
            {
                Logger.Trace($"Obtaining mutex: {UpdateMutexName}");
                System.Version maxVersion;
                using (var mutex = new Mutex(true, UpdateMutexName, out createdNew))
                {
                    Logger.Trace($"Obtained mutex, createdNew={createdNew}");
                    // createdNew is false when another holder already has the mutex; this handle
                    // is disposed by the using block and the loop tries again after a one-second
                    // sleep.
                    if(!createdNew)
                    {
                        Logger.Trace("Sleeping and retrying to get mutex");
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        continue;
                    }
                    
                    maxVersion = GetMaxLocalVersion();
                    // Released before the handle closes: the owning (main) thread would otherwise keep
                    // it, and under Mono its name with it, so DownloadUpdate never got the mutex.
                    mutex.ReleaseMutex();
                    // A null result means no usable folder; an equal or older maximum means this
                    // process already runs the newest, so nothing is handed over.
                    if(maxVersion == null || RunningVersion >= maxVersion)
                    {
                        Logger.Trace("Running max version.  Not attempting further action to update.");
                        break;
                    }
                }

                // When Execute returns, the loop runs again and rescans, so a folder completed in
                // the meantime is also picked up.
                CallUpdatedLocalVersionInternal(maxVersion, args);
            }
        }

        private static System.Version GetMaxLocalVersion()
        {
            var baseLocalAppDir = BaseLocalAppDir;
            Logger.Trace("Obtaining max version in: " + baseLocalAppDir);
            var dirs = new List<Tuple<string, System.Version, DateTimeOffset>>();

            // C:\ProgramData\Weltebex\(1.2.0.1)
            foreach (var path in DirectoryScan.GetDirectories(baseLocalAppDir))
            {
                Logger.Trace("    Checking path: " + path);

                var pathInfo = GetPathInfo(path);
                if (pathInfo == null)
                {
                    Logger.Trace("        No path info found, possible user folder");
                    continue;
                }

                var (version, dateTime) = pathInfo;
                // System.Version's == compares values, so the folder for the running version is
                // excluded even though its files are in use.
                if (version == RunningVersion)
                {
                    Logger.Trace("        Path is version currently being ran");
                    continue;
                }

                dirs.Add(new Tuple<string, System.Version, DateTimeOffset>(path, version, dateTime));
            }

            if (dirs.IsEmpty())
            {
                Logger.Trace("    No paths found");
                return null;
            }
            // Sorted by version, not by marker time, so the first entry is the highest version
            // regardless of when it was downloaded.
            dirs = dirs
                .OrderByDescending(x => x.Item2)
                .ToList();

            var maxVersion = dirs.First();
            dirs.RemoveAt(0);
            Logger.Trace("Max local version found: " + maxVersion.Item2);

            // Every folder except the maximum whose marker is at least a day old is deleted,
            // whether it is older or newer than the running version. A failed delete is logged and
            // the scan result is still returned.
            var expiredDirs = dirs.Where(x => DateTimeOffset.Now - x.Item3 >= TimeSpan.FromDays(1));
            foreach (var dir in expiredDirs)
            {
                Logger.Trace("Deleting old download: " + dir.Item1);
                try
                {
                    Directory.Delete(dir.Item1, true);
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to delete old download", ex);
                }
            }

            return maxVersion.Item2;
        }

        /// <summary>
        /// Null unless the folder name parses as a version, the marker exists and its text matches
        /// DateTimeOffsetFormat exactly. Folders such as user folders therefore drop out here.
        /// </summary>
        private static Tuple<System.Version, DateTimeOffset> GetPathInfo(string dir)
        {
            if (!System.Version.TryParse(Path.GetFileName(dir), out var version))
                return null;

            if (!File.Exists(Path.Combine(dir, DownloadCompleteFile)))
                return null;

            // AdjustToUniversal converts the parsed time to a zero offset; the expiry check
            // subtracts it from DateTimeOffset.Now, which compares instants, so the offset has no
            // effect on the one-day age.
            if (
                !DateTimeOffset.TryParseExact(File.ReadAllText(Path.Combine(dir, DownloadCompleteFile)),
                    DateTimeOffsetFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal, out var dateTime))
                return null;

            return new Tuple<System.Version, DateTimeOffset>(version, dateTime);
        }

        /// <summary>
        /// A null maxVersion makes this method scan the folders itself; if the scan also finds
        /// nothing, it returns without calling UpdateExecuter.
        /// </summary>
        private static void CallUpdatedLocalVersionInternal(System.Version maxVersion, params string[] args)
        {
            if (maxVersion == null)
            {
                maxVersion = GetMaxLocalVersion();
                Logger.Trace("CallUpdatedLocalVersionInternal, max version: " + maxVersion);
            }

            if (maxVersion == null)
            {
                Logger.Trace("CallUpdatedLocalVersionInternal max version null, not doing anything");
                return;
            }

            new UpdateExecuter().Execute(maxVersion, args);
        }


        /// <summary>
        /// Returns true only when the server reports a higher version than RunningVersion outside a
        /// debug build. An empty server response, a network error or any other exception all give
        /// false, with the exception logged.
        /// </summary>
        public bool GetUpdateRequired()
        {
            try
            {
                Logger.Trace("GetUpdateRequired()");
                var versionInfo = GetVersionInformation();
                Logger.Trace("GetUpdateRequired, versionInfo = " + versionInfo);
                if (versionInfo == null) return false;

                var updateRequired = versionInfo.Version > RunningVersion;
                Logger.Trace("UpdateRequired: " + updateRequired);

                // The comparison is still computed and logged first, so debug runs show whether an
                // update would have been required.
                if (Diagnostic.InDebug())
                {
                    Logger.Trace("In debug mode, doing no update");
                    return false;
                }

                return updateRequired;
            }
            catch (Exception ex)
            {
                Logger.ErrorException("GetUpdateRequired", ex);
                return false;
            }
        }

        /// <summary>
        /// Only the first call makes a request; later calls return the cached value even if the
        /// server has moved on.
        /// </summary>
        private VersionInformation GetVersionInformation()
        {
            Logger.Trace("GetVersionInformation()");
            if (_versionInformation == null)
            {
                var versionUri = new Uri(_baseUri, VersionUrl);
                Logger.Trace("Obtaining version info from: " + versionUri);
                var versionRequest = (HttpWebRequest)WebRequest.Create(versionUri);
                versionRequest.AllowAutoRedirect = true;
                versionRequest.Method = "GET";
                versionRequest.UserAgent = "Weltebex-" + RunningVersion;

                using (var response = versionRequest.GetResponse())
                using (var responseStream = response.GetResponseStream())
                {
                    Logger.Trace("Response content length: " + response.ContentLength);
                    // An empty body returns null without caching anything, so the next call asks
                    // the server again. An unknown length (-1) is not zero and is parsed normally.
                    if (response.ContentLength == 0) return null;

                    _versionInformation = VersionInformation.FromInformation(responseStream);
                    Logger.Trace("Version info deserialized: " + _versionInformation);
                }
            }
            else
            {
                Logger.Trace("Have cached version info: " + _versionInformation);
            }

            return _versionInformation;
        }

        /// <summary>
        /// Returns false without downloading when the update mutex already exists. True only means
        /// the download ran or was queued; its outcome arrives through DownloadComplete or
        /// DownloadError. With async set, the work runs on a thread-pool thread.
        /// </summary>
        public bool DownloadUpdate(bool async, WaitHandle waitHandle = null, string filename = null)
        {
            Logger.Trace($"DownloadUpdate({async}, exists:{waitHandle != null})");
            bool createdNew;
            _updateMutex = new Mutex(true, UpdateMutexName, out createdNew);
            // The handle is stored in _updateMutex before this check, so DisposeMutex is what
            // closes it here.
            if (!createdNew)
            {
                DisposeMutex();
                return false;
            }

            Action downloadFunc = () => DownloadUpdateBackground(waitHandle, filename);
            if (async)
            {
                ThreadPool.QueueUserWorkItem(x => downloadFunc());
            }
            else
            {
                downloadFunc();
            }

            return true;
        }

        /// <summary>
        /// Runs the download, applies it, and reports any failure through DownloadError instead of
        /// throwing. The optional wait handle lets a caller hold the download back until it is set.
        /// </summary>
        private void DownloadUpdateBackground(WaitHandle waitHandleBeforeDownloading, string filename)
        {
            try
            {
                Logger.Trace("DownloadUpdateBackground()");
                if (waitHandleBeforeDownloading != null)
                {
                    Logger.Trace("Waiting for handle before downloading");
                    waitHandleBeforeDownloading.WaitOne();
                }

                Logger.Trace("Starting download");
                OnDownloadStarted();

                var tempPath = Path.GetTempFileName();

                using (var webClient = new WebClient())
                {
                    webClient.Headers.Add("User-Agent", "Weltebex-" + RunningVersion);

                    // DownloadFileAsync returns at once; this event blocks the thread until the
                    // completion handler sets it, turning the download into a synchronous step.
                    using var waitHandle = new AutoResetEvent(false);
                    Exception downloadError = null;
                    webClient.DownloadProgressChanged +=
                        (s, args) => OnDownloadProgress((int)args.BytesReceived, (int)args.TotalBytesToReceive);
                    // The completion handler records an error, or an OperationCanceledException
                    // for a cancelled download, and the error is rethrown below on this thread so
                    // the catch block reports it.
                    webClient.DownloadFileCompleted += (s, args) => { downloadError = args.Error ?? (args.Cancelled ? new OperationCanceledException() : null); waitHandle.Set(); };

                    Uri downloadUri = new Uri(_baseUri, DownloadUrl);
                    Logger.Trace("  From url: " + downloadUri + ", to temp file: " + tempPath);
                    webClient.DownloadFileAsync(downloadUri, tempPath);
                    waitHandle.WaitOne();
                    if (downloadError != null) throw downloadError;
                }

                Logger.Trace("Download complete");
                // Subscribers get the temp path before ApplyUpdate reads the file and deletes it.
                OnDownloadComplete(tempPath);
                ApplyUpdate(tempPath, filename);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Download error", ex);
                OnDownloadError(ex);
            }
            finally
            {
                // Runs on success and failure alike; after a successful apply the mutex has
                // already been closed, and DisposeMutex returns at once for a null field.
                DisposeMutex();
            }
        }

        /// <summary>
        /// Turns the downloaded package into a completed version folder, then hands that version to
        /// UpdateExecuter with filename as its argument. Any mismatch throws, and
        /// DownloadUpdateBackground reports it.
        /// </summary>
        private void ApplyUpdate(string tempFile, string filename)
        {
            Logger.Trace("Applying update from: " + tempFile);
            List<QFileInfo> allQFileInfo;
            using (var stream = File.Open(tempFile, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                allQFileInfo = QFileInfo.Deserialize(stream);
            }
            Logger.Trace("Info deserialized, removing temp file");
            // The package is fully in memory at this point, so the temp file is removed before any
            // check that might throw.
            File.Delete(tempFile);

            var versionInfo = GetVersionInformation();
            if (versionInfo == null)
                throw new Exception("Unable to obtain up to date version information from server");

            Logger.Trace("Verifying hashes in-memory:");
            // All hashes are checked before anything is written, so a package with one bad file
            // leaves the version folder untouched.
            foreach (var qFileInfo in allQFileInfo)
            {
                using (var memoryStream = new MemoryStream(qFileInfo.Data))
                {
                    var hash = VersionInformation.GetHash(memoryStream);
                    if (string.Equals(hash, qFileInfo.VersionInformationHash))
                    {
                        Logger.Trace($"    Hash matches for: {qFileInfo.File}");
                    }
                    else
                    {
                        Logger.Trace($"    Hash mismatch: {hash} != {qFileInfo.VersionInformationHash}");
                        throw new Exception("Error in download, hash mismatch for " + qFileInfo.File);
                    }
                }
            }

            // The folder name carries all four components, e.g. 1.3.0.0. This is the form
            // GetPathInfo parses back with Version.TryParse.
            var appContainingDir = Path.Combine(BaseLocalAppDir, ((System.Version)versionInfo.Version).ToString(4));
            if (!Directory.Exists(appContainingDir))
            {
                Logger.Trace("Creating new path: " + appContainingDir);
                Directory.CreateDirectory(appContainingDir);
            }

            foreach (var qFileInfo in allQFileInfo)
            {
                var qFileLocation = GetPathInsideDirectory(appContainingDir, qFileInfo.File);
                Logger.Trace($"Writing file: {qFileLocation}");
                // A file left by an earlier attempt is kept when its hash already matches, so a
                // retried download only rewrites missing or differing files.
                if (File.Exists(qFileLocation))
                {
                    if (string.Equals(VersionInformation.GetHash(qFileLocation),
                        qFileInfo.VersionInformationHash, StringComparison.Ordinal))
                    {
                        Logger.Trace("   File already exists, hash matches.  Ignoring.");
                        continue;
                    }

                    Logger.Trace("   File exists, hash does not match.  Removing.");
                    File.Delete(qFileLocation);
                }

                File.WriteAllBytes(qFileLocation, qFileInfo.Data);
                // The file is hashed again from disk to confirm that what was written matches the
                // package.
                if (string.Equals(VersionInformation.GetHash(qFileLocation), qFileInfo.VersionInformationHash,
                    StringComparison.Ordinal))
                {
                    Logger.Trace("  Hash written matches after writing.");
                }
                else
                {
                    var failString = $"   File hash mismatch after writing: {qFileLocation}";
                    Logger.Trace(failString);
                    throw new Exception(failString);
                }
            }

            // The marker is replaced last, with the current time, so the folder counts as
            // completed only after every file passed, and its age for expiry restarts from now.
            if (File.Exists(Path.Combine(appContainingDir, DownloadCompleteFile)))
                File.Delete(Path.Combine(appContainingDir, DownloadCompleteFile));

            File.WriteAllText(Path.Combine(appContainingDir, DownloadCompleteFile),
                DateTimeOffset.Now.ToString(DateTimeOffsetFormat, CultureInfo.InvariantCulture));
            Logger.Trace("Update marked as complete");

            // This instance's mutex is closed before the handover, so it is no longer held once
            // UpdateExecuter runs.
            DisposeMutex();
            CallUpdatedLocalVersionInternal(versionInfo.Version, filename);
        }

        private static string GetPathInsideDirectory(string directory, string relativeFile)
        {
            var root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(root, relativeFile ?? string.Empty));
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Error in download, invalid file location for " + relativeFile);

            return fullPath;
        }

        /// <summary>
        /// Returns at once; the setup file is downloaded on a pool thread and reported through the
        /// same events as DownloadUpdate. No mutex is taken here.
        /// </summary>
        public void DownloadInstaller()
        {
            ThreadPool.QueueUserWorkItem(x => DownloadInstallerBackground());
        }

        private void DownloadInstallerBackground()
        {
            try
            {
                OnDownloadStarted();

                var versionInformation = GetVersionInformation();
                // The file name includes the server's version, so installers for different
                // versions do not overwrite each other in the temp directory.
                var tempPath =
                    Path.Combine(Path.GetTempPath(), string.Format("DorraNex-{0}.exe", versionInformation.Version));

                using (var webClient = new WebClient())
                {
                    using var waitHandle = new AutoResetEvent(false);
                    Exception downloadError = null;

                    webClient.DownloadProgressChanged +=
                        (s, args) => OnDownloadProgress((int)args.BytesReceived, (int)args.TotalBytesToReceive);
                    webClient.DownloadFileCompleted += (s, args) => { downloadError = args.Error ?? (args.Cancelled ? new OperationCanceledException() : null); waitHandle.Set(); };

                    var url = new Uri(_baseUri, InstallerUrl);
                    webClient.DownloadFileAsync(url, tempPath);
                    waitHandle.WaitOne();
                    if (downloadError != null) throw downloadError;
                }

                OnDownloadComplete(tempPath);
            }
            catch (Exception ex)
            {
                OnDownloadError(ex);
            }
            finally
            {
                // DisposeMutex closes whatever mutex this instance still holds, including one
                // taken earlier by DownloadUpdate.
                DisposeMutex();
            }
        }

        /// <summary>
        /// Safe to call repeatedly: the field is cleared after closing, and a null field returns at
        /// once.
        /// </summary>
        private void DisposeMutex()
        {
            if (_updateMutex == null)
                return;

            Logger.Trace("DisposeMutex()");
            _updateMutex.Close();
            _updateMutex.Dispose();
            _updateMutex = null;
        }

        public event DownloadStartedHandler DownloadStarted;
        private void OnDownloadStarted()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke. The four raisers run on the thread doing
            // the work; nothing here marshals them to a UI thread.
            var handler = DownloadStarted;
            if (handler != null) handler();
        }

        public event DownloadProgressHandler DownloadProgress;
        private void OnDownloadProgress(long downloadedBytes, long totalBytes)
        {
            var handler = DownloadProgress;
            if (handler != null) handler(downloadedBytes, totalBytes);
        }

        public event DownloadCompleteHandler DownloadComplete;
        private void OnDownloadComplete(string file)
        {
            var handler = DownloadComplete;
            if (handler != null) handler(file);
        }

        public event DownloadErrorHandler DownloadError;
        private void OnDownloadError(Exception ex)
        {
            var handler = DownloadError;
            if (handler != null) handler(ex);
        }

        /// <summary>
        /// Only the update mutex is released; a download already running keeps going and closes
        /// nothing further once the field is null.
        /// </summary>
        public void Dispose()
        {
            DisposeMutex();
        }
    }
}
