/*
 * Identifies a synced file by an integer id, a Guid and a sync key, and carries per-file sync
 * settings. Equality, hashing and the == and != operators use only the id, Guid and key, so the
 * settings and the QBD flag never affect comparison.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace DormeRa.SyncClient.ExternalConnections
{
    public class FileId : IEquatable<FileId>
    {
        // The date to use when you need null
        private static DateTime WELTEBEX_NULL_MIN  = new DateTime(1999, 12, 31);

        public int Id { get; private set; }
        public Guid Guid { get; private set; }
        public string SyncKey { get; private set; }

        public int MaxSyncYearsAllowed { get; set; } = 3;
        public DateTime BudgetSyncStart { get; set; } = WELTEBEX_NULL_MIN;
        public DateTime BudgetSyncEnd { get; set; } = WELTEBEX_NULL_MIN;

        /// <summary>
        /// Guid stays Guid.Empty and SyncKey stays null unless the three-argument constructor,
        /// which chains here for Id, sets them.
        /// </summary>
        public FileId(int id)
        {
            Id = id;
        }
        
        public FileId(int id, Guid guid, string key) : this(id)
        {
            Guid = guid;
            SyncKey = key;
        }

        public bool SyncReqIsQBD { get; set; }

        #region Implementation of IEquatable<FileId>

        public bool Equals(FileId other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SyncKey is compared ordinally, and two null keys count as equal.
            return Id == other.Id && Guid.Equals(other.Guid) && string.Equals(SyncKey, other.SyncKey, StringComparison.Ordinal);
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// The exact type check makes a FileId and an instance of a derived type unequal even when
        /// their id, Guid and key match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // ReSharper disable once MergeConditionalExpression
            return obj == null ? false : ReferenceEquals(this, obj) || obj.GetType() == GetType() && Equals((FileId)obj);
        }

        public override int GetHashCode()
        {
            return (Id*397 ^ Guid.GetHashCode())*397 ^ (SyncKey != null ? SyncKey.GetHashCode() : 0);
        }

        public static bool operator==(FileId left, FileId right)
        {
            // object.Equals handles null on either side before calling the overridden Equals, so
            // comparing against null with == does not throw.
            return Equals(left, right);
        }

        public static bool operator!=(FileId left, FileId right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
