using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// Removes the Windows scheduled tasks that older versions created to run this program; where
    /// there is no Task Scheduler (schtasks missing) there is nothing to remove.
    /// </summary>
    public static class WindowsTaskSchedule
    {
        public static void DeleteOldTasks()
        {
            var exe = Path.GetFileName(Assembly.GetEntryAssembly()?.Location ?? string.Empty);
            if (string.IsNullOrEmpty(exe))
                return;

            string tasks;
            try
            {
                tasks = Schtasks("/Query /FO CSV /V /NH");
            }
            catch (Win32Exception)
            {
                return;
            }

            // Columns of the verbose CSV: HostName, TaskName, ..., "Task To Run" is the ninth.
            var names = tasks.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                             .Select(line => line.Trim('"').Split(new[] { "\",\"" }, StringSplitOptions.None))
                             .Where(columns => columns.Length > 8 && columns[8].IndexOf(exe, StringComparison.OrdinalIgnoreCase) >= 0)
                             .Select(columns => columns[1])
                             .Distinct()
                             .ToList();
            foreach (var name in names)
            {
                Schtasks($"/Delete /TN \"{name}\" /F");
            }
        }

        private static string Schtasks(string arguments)
        {
            var startInfo = new ProcessStartInfo("schtasks.exe", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (var process = Process.Start(startInfo))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
