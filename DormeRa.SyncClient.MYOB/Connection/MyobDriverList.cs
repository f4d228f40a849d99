using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using DormeRa.SyncClient.MYOB.DriverEnumeration;

namespace DormeRa.SyncClient.MYOB.Connection
{
    /// <summary>
    /// Names of the installed ODBC drivers that are AccountRight drivers (MYO, country code and
    /// four version digits, e.g. MYOAU1001), read from Windows' driver list in the registry and
    /// from unixODBC's odbcinst.ini.
    /// </summary>
    public class MyobDriverList : IEnumerable<string>
    {
        private static readonly Regex AccountRightDriver = new Regex(@"^MYO(?<country>[A-Z]{2})(?<version>\d{4})$", RegexOptions.IgnoreCase);

        private readonly IList<string> _drivers;

        private MyobDriverList(IList<string> drivers)
        {
            _drivers = drivers;
        }

        public int Count => _drivers.Count;

        public static MyobDriverList Get()
        {
            return new MyobDriverList(FromRegistry()
                .Concat(FromOdbcinstIni())
                .Where(x => AccountRightDriver.IsMatch(x))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
                .ToList());
        }

        /// <summary>
        /// The AccountRight software a driver opens files of; nothing for a driver that is not an
        /// AccountRight driver.
        /// </summary>
        public static IEnumerable<Software> GetAccountRightVersions(string driver)
        {
            var match = AccountRightDriver.Match(driver ?? "");
            if (!match.Success)
            {
                yield break;
            }

            yield return new Software
            {
                Value = int.Parse(match.Groups["version"].Value),
                DisplayName = $"MYOB AccountRight {match.Groups["country"].Value.ToUpperInvariant()} ({driver})",
                Driver = driver
            };
        }

        /// <summary>
        /// Windows lists installed drivers as values of ODBCINST.INI\ODBC Drivers; the AccountRight
        /// drivers are 32-bit, so the 32-bit view is read. Elsewhere the key is missing or the
        /// registry fails, which gives nothing.
        /// </summary>
        private static IEnumerable<string> FromRegistry()
        {
            try
            {
                using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (var drivers = localMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers"))
                {
                    return drivers == null ? new string[0] : drivers.GetValueNames();
                }
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// unixODBC keeps one section per driver in odbcinst.ini; odbcinst -j names that file.
        /// </summary>
        private static IEnumerable<string> FromOdbcinstIni()
        {
            var file = GetOdbcinstIni();
            if (!File.Exists(file))
            {
                return new string[0];
            }

            return File.ReadAllLines(file)
                .Select(x => x.Trim())
                .Where(x => x.StartsWith("[") && x.EndsWith("]"))
                .Select(x => x.Substring(1, x.Length - 2).Trim())
                .ToArray();
        }

        private static string GetOdbcinstIni()
        {
            try
            {
                var startInfo = new ProcessStartInfo("odbcinst", "-j")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(startInfo))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    // "DRIVERS............: /etc/odbcinst.ini"
                    var line = output.Split('\n').FirstOrDefault(x => x.StartsWith("DRIVERS"));
                    if (line != null)
                    {
                        return line.Substring(line.IndexOf(':') + 1).Trim();
                    }
                }
            }
            catch (Exception)
            {
                // No unixODBC tools (as on Windows): fall back to the usual place.
            }

            return "/etc/odbcinst.ini";
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _drivers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
