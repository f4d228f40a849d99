using System.IO;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// Top-level entries of a folder as full paths, taken as a snapshot so callers may delete while
    /// looping; a missing folder has none.
    /// </summary>
    public static class DirectoryScan
    {
        public static string[] GetFiles(string path) => Directory.Exists(path) ? Directory.GetFiles(path) : new string[0];

        public static string[] GetDirectories(string path) => Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];
    }
}
