using System.Runtime.InteropServices;
using System.Text;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class UncPath
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// A path on a mapped drive ("Z:\dir\file") becomes its share path ("\\server\share\dir\file");
        /// any other path is returned unchanged.
        /// </summary>
        public static string Get(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
                return path;

            var remoteName = new StringBuilder(512);
            var length = remoteName.Capacity;
            if (WNetGetConnection(path.Substring(0, 2), remoteName, ref length) != 0)
                return path;

            return remoteName + path.Substring(2);
        }
    }
}
