/*
 * Configures logging, crash logging, settings and log cleanup, then runs one of three paths. A
 * single argument other than "-m" starts a background sync of that file. Otherwise, after the
 * version check, a second launch hands over to the instance already running, and the first
 * instance runs the windowed sync context. The static constructor hooks the exception handlers
 * before Main runs, so failures during startup are logged too.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using NLog;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared;
using DormeRa.SyncService.Shared.AutoUpdate;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncClient
{
  static class Program
  {
    private static readonly Logger Logger;
    /// <summary>
    /// Log files are pruned by last write time, not creation time.
    /// </summary>
    private static readonly TimeSpan MaxLogfileAge = TimeSpan.FromDays(7);

    static Program()
    {
      // Set before the logger is obtained, giving each process run its own id.
      GlobalDiagnosticsContext.Set("SessionId", Guid.NewGuid().ToString().Trim(new []{'{', '}'}));
      Logger = LogManager.GetCurrentClassLogger();

      AppDomain.CurrentDomain.UnhandledException +=
        (sender, args) =>
          {
            // ExceptionObject need not be an Exception; the cast then gives null and the else
            // branch logs that no details exist.
            Exception ex = args.ExceptionObject as Exception;
            if(ex != null)
            {
              Logger.Error("Unhandled Exception - stack trace below - ", ex);
              Logger.LogException(LogLevel.Error, ex.StackTrace, ex);

              if(ex.InnerException != null)
              {
                Logger.Error("^-- inner Exception - stack trace below - ", ex.InnerException);
                Logger.LogException(LogLevel.Error, ex.InnerException.StackTrace, ex.InnerException);
              }
            }
            else
            {
              Logger.Error("Unhandled Exception; exception information not present.");
            }
          };


      // Exceptions raised on the UI thread inside the Windows Forms message loop come here instead
      // of reaching the AppDomain handler.
      Application.ThreadException += (sender, args) =>
                                        {
                                          Logger.ErrorException("ThreadException - stack trace below - ", args.Exception);
                                          Logger.LogException(LogLevel.Error, args.Exception.StackTrace, args.Exception);
                                        };
    }


    [STAThread]
    static void Main(string[] args)
    {
      // Secure SSL connections
      WeltebexSecurity.Configure();

      Logger.Trace(string.Format("Version = {0}", typeof(Program).Assembly.GetName().Version));

      // Delete old logfiles
      string logStoragePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Weltebex");
      Logger.Trace(string.Format("Removing old (> {0}) logs found in {1}:", MaxLogfileAge, logStoragePath));
      // Before the first log is written the folder may not exist yet: then there is nothing to remove.
      foreach(string logfile in Directory.Exists(logStoragePath) ? Directory.EnumerateFiles(logStoragePath, "*.log", SearchOption.TopDirectoryOnly) : Enumerable.Empty<string>())
      {
        var lastWriteTime = File.GetLastWriteTime(logfile);
        // The comparison is strict: a file last written 8 days ago is deleted, one exactly 7 days
        // old stays.
        if(DateTime.Now - lastWriteTime > MaxLogfileAge)
        {
          Logger.Trace("    Removing: " + logfile);
          // A file that cannot be deleted, for example one still open, is only logged, and the
          // loop goes on to the next file.
          try
          {
            File.Delete(logfile);
          }
          catch (Exception ex)
          {
            Logger.DebugException("    Error removing file", ex);
          }
        }
      }

      // Init the protobuf serialization 
      Logger.Trace("Initializing protobuf");
      Bootstrap.Init();

      // Check if app config needs updating
      Logger.Trace("Checking if app config needs updating");
      // Upgrade copies user settings from a previous version; clearing and saving the flag keeps
      // it from running again on later starts.
      if(Properties.Settings.Default.CallUpgrade)
      {
        Logger.Trace("Updating app config");
        Properties.Settings.Default.Upgrade();
        Properties.Settings.Default.CallUpgrade = false;
        Properties.Settings.Default.Save();
      }

      // Background Sync?
      if(args.Length == 1 && args[0] != "-m")
      {
        // Only exactly one argument, and not "-m", selects background sync; no arguments, "-m" or
        // several arguments fall through to the windowed path.
        Logger.Debug("Located command line argument: " + args[0]);
        try
        {
          BackgroundSync.SyncFile(args[0]);
        }
        catch(Exception e)
        {
          Logger.DebugException("Unable to sync file: ", e);
        }
        Logger.Fatal("BackgroundSync.SyncFile() should have exited the application entirely.");

        // Reached only if SyncFile returned or threw; QbConnection.CloseConnection in the finally
        // below is not run on this path.
        Environment.Exit(50);
      }

      // Is this the latest version of DorraNex?
      Logger.Trace("Checking for most recent version");
      VersionCheck.CallUpdatedLocalVersion();
      Logger.Trace("Already running most recent version");

      Logger.Trace("Checking if already running another instance");
      // When Start returns false, another instance already exists; its RootWindow shows the form
      // on receiving the show message.
      if(!SingleInstance.Start())
      {
        Logger.Trace("Found another instance, displaying that form");
        SingleInstance.ShowFirstInstance();
      }
      else
      {
        // Check if old scheduled tasks need to be deleted
        Logger.Trace("Checking if old scheduled tasks need to be deleted");
        // The saved flag makes the old-task cleanup a one-time step per user settings.
        if(!Properties.Settings.Default.DeletedOldTasks)
        {
          Logger.Trace("Deleting old scheduled tasks");
          WindowsTaskSchedule.DeleteOldTasks();

          Properties.Settings.Default.DeletedOldTasks = true;
          Properties.Settings.Default.Save();
        }

        try
        {
          Logger.Debug("Running main context");

          Application.EnableVisualStyles();
          // The style library is loaded before Run so that forms created by the context use it.
          using(
            var stream =
              typeof(Program).Assembly.GetManifestResourceStream(
                "DormeRa.SyncClient.Styles.Metro-Weltebex.isl"))
          {
            StyleManager.Load(stream);
          }
          Application.SetCompatibleTextRenderingDefault(false);
          // Blocks until the context ends the message loop.
          Application.Run(SyncClientContext.Instance);
        }
        catch(Exception ex)
        {
          Logger.ErrorException("Main exception", ex);
        }
        finally
        {
          // Runs after a normal exit or an exception from the message loop, but not on the
          // background-sync or second-instance paths.
          QbConnection.CloseConnection();
        }
      }
    }
  }
}
