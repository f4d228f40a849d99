/*
 * Carries the file id, path, message and status of one sync event.
 */
namespace DormeRa.SyncClient.Syncing
{
    public class SyncEventArgs
    {
        public int FileId { get; set; }
        public string FilePath { get; set; }
        public string Message { get; set; }
        public Status Status { get; set; }
    }
}
