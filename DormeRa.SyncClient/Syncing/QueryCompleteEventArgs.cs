/*
 * Sync event data plus completed and total query counts for progress.
 */
namespace DormeRa.SyncClient.Syncing
{
	public class QueryCompleteEventArgs : SyncEventArgs
	{
		public int QueriesCompleted { get; set; }

		public int TotalQueries { get; set; }

		public QueryCompleteEventArgs()
		{
		}
	}
}
