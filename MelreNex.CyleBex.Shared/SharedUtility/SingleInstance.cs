using System;
using System.Reflection;
using System.Threading;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// One running instance per user session: the first holds a named mutex, a later one
    /// broadcasts WM_SHOWFIRSTINSTANCE so the first shows its window.
    /// </summary>
    public static class SingleInstance
    {
        private static readonly string Name = Assembly.GetEntryAssembly()?.GetName().Name ?? "MelreNex";

        /// <summary>
        /// The registered message id, or -1 (never a message) where user32 is missing (Mono).
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = Register("WM_SHOWFIRSTINSTANCE|" + Name);

        private static Mutex _mutex;

        /// <summary>
        /// True for the first instance, which keeps the mutex for the life of the process.
        /// </summary>
        public static bool Start()
        {
            _mutex = new Mutex(true, "Local\\" + Name, out var onlyInstance);
            return onlyInstance;
        }

        public static void ShowFirstInstance()
        {
            WinApi.PostMessage((IntPtr)WinApi.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
        }

        private static int Register(string message)
        {
            try
            {
                return WinApi.RegisterWindowMessage(message);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return -1;
            }
        }
    }
}
