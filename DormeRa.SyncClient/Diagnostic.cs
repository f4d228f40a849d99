namespace DormeRa.SyncClient
{
    internal static class Diagnostic
    {
        public static bool InDebug()
        {
#if  DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
