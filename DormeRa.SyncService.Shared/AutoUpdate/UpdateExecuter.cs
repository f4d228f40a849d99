/*
 * Starts a versioned copy of DorraNex.exe kept under CommonApplicationData\Weltebex, passes it the
 * filtered and quoted arguments, and then ends the current process. Execute resolves the path with
 * GetExecutable, builds the argument line through FilterArguments and QuoteArgument, and starts
 * the child through GetProcess, which sends the child's output and error lines to the trace log.
 * The static WaitForProcessExit flag is shared by all instances and decides whether the exit code
 * passed on is the child's or 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using NLog;

namespace DormeRa.SyncService.Shared.AutoUpdate
{
    public class UpdateExecuter
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static bool WaitForProcessExit { get; set; }

        /// <summary>
        /// Creates the folder when it is missing, so callers get a directory that exists.
        /// </summary>
        protected virtual string BaseLocalAppDir
        {
            get
            {
                string basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                               "Weltebex");
                if (!Directory.Exists(basePath))
                {
                    Directory.CreateDirectory(basePath);
                }

                return basePath;
            }
        }

        protected virtual string GetExecutable(Version version)
        {
            if (version.Build == -1)
            {
                version = new Version(version.Major, version.Minor, 0, 0);
            }
            else if (version.Revision == -1)
            {
                version = new Version(version.Major, version.Minor, version.Build, 0);
            }

            string file = Path.Combine(BaseLocalAppDir, version.ToString(4), "DorraNex.exe");
            Logger.Trace($"GetExecutable({version}): file={file}");
            return file;
        }

        /// <summary>
        /// This is a lazy iterator. A null list yields nothing, and blank entries and any entry
        /// containing DorraNexThin.exe in any letter case are dropped. A list of
        /// C:\app\DorraNexThin.exe, an empty string and -sync yields only -sync.
        /// </summary>
        protected virtual IEnumerable<string> FilterArguments(IList<string> args)
        {
            if (args == null)
            {
                Logger.Trace("FilterArguments(), args is null");
                yield break;
            }

            for (int i = 0; i < args.Count; i++)
            {
                string arg = args[i];
                Logger.Trace($"FilterArguments(): {i}={arg}");
                if (string.IsNullOrWhiteSpace(arg))
                {
                    continue;
                }

                if (arg.IndexOf("DorraNexThin.exe", 0, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    continue;
                }

                yield return arg;
            }
        }

        /// <summary>
        /// When nothing survives filtering, the result is null rather than an empty string, so the
        /// child starts with no arguments.
        /// </summary>
        protected virtual string GetArgumentLineFrom(IList<string> args)
        {
            var filtered = FilterArguments(args);
            string argumentLine = string.Join(" ", filtered.Select(QuoteArgument));

            if (string.IsNullOrWhiteSpace(argumentLine))
            {
                argumentLine = null;
            }

            Logger.Trace($"GetArgumentLineFrom(): argument={argumentLine}");
            return argumentLine;
        }

        protected virtual string QuoteArgument(string arg)
        {
            // Spaces, tabs and quotes trigger quoting. Each quote, and the backslashes before it or
            // before the closing quote, are escaped so the child parses the argument back whole.
            bool hasSpace = arg.IndexOfAny(new[] { ' ', '\t', '"' }) >= 0;
            if (!hasSpace)
            {
                return arg;
            }

            // Example: C:\my dir\ becomes "C:\my dir\\", so the closing quote is not read as
            // escaped, and say "hi" becomes "say \"hi\"". Arguments with no space, tab or quote
            // are returned unchanged.
            string quoted = "\"" + Regex.Replace(Regex.Replace(arg, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";
            return quoted;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null version and FileNotFoundException when the
        /// executable is missing, before any process starts. Otherwise ExitWithCode ends the
        /// current process with 0, or with the child's exit code when WaitForProcessExit is set.
        /// </summary>
        public virtual void Execute([NotNull] Version version, params string[] args)
        {
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }

            string exec = GetExecutable(version);
            if (!File.Exists(exec))
            {
                Logger.Trace("Unable to find executable: " + exec);
                throw new FileNotFoundException("Unable to locate Weltebex", exec);
            }
            var startInfo = new ProcessStartInfo
            {
                WorkingDirectory = Path.GetDirectoryName(exec),
                FileName = exec,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                UseShellExecute = false,
                Arguments = GetArgumentLineFrom(args)
            };

            using (var proc = GetProcess(startInfo))
            {
                int code = 0;
                if (WaitForProcessExit)
                {
                    WaitForExit(proc);
                    code = proc.ExitCode;
                }

                ExitWithCode(code);
            }
        }

        protected virtual void WaitForExit(Process proc)
        {
            proc.WaitForExit();
        }

        protected virtual void ExitWithCode(int code)
        {
            Environment.Exit(code);
        }

        /// <summary>
        /// The handlers are attached before the asynchronous reads begin, so lines sent from the
        /// start reach a handler. These reads depend on the output redirection set in Execute.
        /// </summary>
        protected virtual Process GetProcess(ProcessStartInfo info)
        {
            var proc = Process.Start(info);
            proc.OutputDataReceived += LogProcessData;
            proc.ErrorDataReceived += LogProcessData;
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();
            return proc;
        }

        /// <summary>
        /// Data is null when a stream closes, and empty lines are skipped as well.
        /// </summary>
        private static void LogProcessData(object sender, DataReceivedEventArgs e)
        {
            if (e == null || string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            Logger.Trace(e.Data);
        }
    }
}
