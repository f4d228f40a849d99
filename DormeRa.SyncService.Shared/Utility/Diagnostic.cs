/*
 * Internal helper whose InDebug check returns false.
 */
namespace DormeRa.SyncService.Shared.Utility
{
    internal static class Diagnostic
    {
        public static bool InDebug()
        {
            return false;
        }
    }
}
