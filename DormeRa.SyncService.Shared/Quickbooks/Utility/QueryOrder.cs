/*
 * Keeps an ordered list of Query types for each FileType and creates those queries one after
 * another during a sync. The static constructor first gives every FileType an empty list, then
 * registers queries group by group. Each type is appended to the list of every file type in its
 * ValidFileTypes, so the order of the Add calls sets the run order, and the finalization group
 * always comes last. GetFirst starts with a file type's first entry. GetNext moves on from the
 * current query's runtime type and copies its file, timestamps, history id and classes into the
 * new query.
 */
using MediatR;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DormeRa.SyncService.Shared.MYOB.Queries;
using DormeRa.SyncService.Shared.Excel.Queries;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.QBO.Queries;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Xero.Queries;

namespace DormeRa.SyncService.Shared.Quickbooks.Utility
{
    public static class QueryOrder
    {
        static readonly IDictionary<FileType, IList<Type>> QueryTypes;

        static QueryOrder()
        {
            // Each FileType gets a list up front so the indexers below find a key even when no
            // query names that file type; a file type whose list stays empty still makes GetFirst
            // throw from First().
            QueryTypes = new Dictionary<FileType, IList<Type>>();
            foreach (var type in Enumeration.GetAll<FileType>())
            {
                QueryTypes.Add(type, new List<Type>() );
            }

            AddQuickbooksQueries();
            AddMyobQueries();
            AddExcelQueries();
            AddXeroQueries();
            AddQBOQueries();
            AddFinalizationQueries();
        }

        static void AddQuickbooksQueries()
        {
            AddQueryToOrder<InitialQuery>();
            AddQueryToOrder<JEAddQuery>();
            AddQueryToOrder<AddressQuery>();
            AddQueryToOrder<ClosingDateQuery>();
            AddQueryToOrder<ClassQuery>();
            // Qualified because both QuickbooksQueries and MYOB.Queries define an AccountQuery.
            AddQueryToOrder<QuickbooksQueries.AccountQuery>();
            AddQueryToOrder<EntityQuery>();
            AddQueryToOrder<AgingReportQuery>();
            AddQueryToOrder<FinancialReportQuery>();
            AddQueryToOrder<RetainedEarningsQuery>();
            AddQueryToOrder<ClassesQuery>();
            AddQueryToOrder<GeneralLedgerReportQuery>();
        }

        static void AddMyobQueries()
        {
            AddQueryToOrder<DataFileInformationQuery>();
            AddQueryToOrder<MYOB.Queries.AccountQuery>();
            AddQueryToOrder<AccountActivityQuery>();
        }

        static void AddExcelQueries()
        {
            AddQueryToOrder<DataQuery>();
        }

        static void AddXeroQueries()
        {
            AddQueryToOrder<XeroFileInformationQuery>();
            AddQueryToOrder<XeroAccountQuery>();
            AddQueryToOrder<XeroFinancialDataQuery>();
            AddQueryToOrder<XeroAgingQuery>();
        }
        static void AddQBOQueries()
        {
            AddQueryToOrder<QBOJournalEntryAdd>();           
            AddQueryToOrder<QBOFileInformationQuery>();
            AddQueryToOrder<QBOAccountQuery>();
            AddQueryToOrder<QBOEntityQuery>();
            AddQueryToOrder<QBOFinancialDataQuery>();
            AddQueryToOrder<QBOAgingQuery>();
            AddQueryToOrder<QBOGeneralLedgerQuery>();
        }

        static void AddFinalizationQueries()
        {
            AddQueryToOrder<AccountInReportCacheQuery>();
            AddQueryToOrder<ScoaMapAccountsQuery>();
            AddQueryToOrder<CashFlowMonthlyCacheQuery>();
            AddQueryToOrder<AlertCachingQuery>();
            AddQueryToOrder<SetSyncFinishedQuery>();
        }

        /// <summary>
        /// Creates a temporary instance only to read ValidFileTypes. A type registered twice for
        /// one file type throws ArgumentException; because this runs inside the static constructor,
        /// the first use of QueryOrder then fails with a TypeInitializationException.
        /// </summary>
        static void AddQueryToOrder<T>() where T : Query, new()
        {
            var type = typeof(T);
            foreach (var fileType in new T().ValidFileTypes)
            {
                if (QueryTypes[fileType].Contains(type))
                    throw new ArgumentException("Unable to add type to order, because it already exists: " + type);

                QueryTypes[fileType].Add(type);
            }
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes alters the order seen by
        /// later GetFirst and GetNext calls.
        /// </summary>
        public static IList<Type> GetFullOrder(FileType fileType)
        {
            return QueryTypes[fileType];
        }

        //Create a query object based on file type
        public static Query GetFirst(FileType fileType, FileIdModel fileIdModel, DateTimeOffset currentSyncTimestamp, 
            Guid fileHistoryId, DateTimeOffset? lastSyncStart, IList<ClassModel> classModels)
        {
            return Create(QueryTypes[fileType].First(), fileIdModel, fileType, currentSyncTimestamp, fileHistoryId, lastSyncStart, classModels);
        }

        public static Query GetNext<T>(T query) where T : Query
        {
            // Uses the runtime type rather than T, so a query passed as its base type still finds
            // its own position.
            var type = query.GetType();

            var fileType = query.SyncingFileType;

            var queryList = QueryTypes[fileType];

            var index = queryList.IndexOf(type);

            if (index < 0)
                throw new ArgumentOutOfRangeException("Unable to locate type in queue to find next type.  Current type: " + type);

            // With five types, indexes 0 to 3 produce the next type, and index 4, the last,
            // returns null.
            if (index < (queryList.Count() - 1))
            {
                return Create(queryList[index + 1], 
                       query.FileIdModel, 
                       query.SyncingFileType, 
                       query.CurrentSyncTimestamp, 
                       query.FileHistoryId, 
                       query.LastSyncStart, 
                       query.Classes);
            }
            else
                return null;
        }

        //Create an instance of a Query type
        static Query Create(Type type, FileIdModel fileId, FileType fileType, 
                            DateTimeOffset currentSyncTimestamp, Guid fileHistoryId, 
                            DateTimeOffset? lastSyncStart, IList<ClassModel> classModels)
        {
            // Needs a public parameterless constructor, which the new() constraint on
            // AddQueryToOrder already requires of every registered type.
            var query = (Query)Activator.CreateInstance(type);
            query.FileIdModel = fileId;
            query.SyncingFileType = fileType;
            query.CurrentSyncTimestamp = currentSyncTimestamp;
            query.FileHistoryId = fileHistoryId;
            query.LastSyncStart = lastSyncStart;
            query.Classes = classModels;
            // Subtracting the non-ServerOnlyQuery types from the total leaves the number of
            // ServerOnlyQuery types. For example, 10 types with 3 deriving from ServerOnlyQuery
            // gives 10 - 7 = 3. The value depends only on the file type, so every query in one
            // sync gets the same number.
            query.RemainingQueries = QueryTypes[fileType].Count - (QueryTypes[fileType].Count(x => !typeof(ServerOnlyQuery).IsAssignableFrom(x)));
            return query;
        }
    }
}
