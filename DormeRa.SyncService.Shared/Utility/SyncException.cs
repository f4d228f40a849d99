using System;

namespace DormeRa.SyncService.Shared.Utility
{
    /// <summary>
    /// Defaults are Rollback and AttemptFullSync. A plain throw therefore undoes database changes
    /// and retries with a full sync instead of failing.
    /// </summary>
    public class SyncException : Exception
    {
        /// <summary>
        ///     When set to 'AttemptFullSync', sync will attempt a full sync on failure
        /// </summary>
        public Sync SyncAction { get; private set; }

        /// <summary>
        ///     Rollback will only rollback the database changes
        ///     Commit will only rollback the diagnostic
        /// </summary>
        public Transaction TransactionPreference { get; private set; }

        /// <summary>
        ///     When set to 'Abort', the exception will kill the sync and mark it as 'Failed'
        ///     Other, all exceptions will are taken as non-critical and will attempt to recover
        /// </summary>
        public SyncException(string message,
                                    Transaction transaction = Transaction.Rollback,
                                    Sync syncAction = Sync.AttemptFullSync)
            : base(message)
        {
            TransactionPreference = transaction;
            SyncAction = syncAction;
        }

        #region Nested type: Sync

        public enum Sync
        {
            AttemptFullSync,

            /// <summary>
            ///     Abort
            /// </summary>
            Abort,
        }

        #endregion

        #region Nested type: Transaction

        public enum Transaction
        {
            Commit,
            Rollback,
        }

        #endregion
    }
}
