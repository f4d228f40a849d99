using System;
using System.IO;

namespace MelreNex.CyleBex.Shared.Utility.Diagnostics
{
    /// <summary>
    /// Folder for diagnostic files: the user's local application data, which the user can write.
    /// </summary>
    public static class RootPath
    {
        public static string Get()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MelreNex");
        }
    }
}
