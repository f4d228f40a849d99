/*
 * Configures protobuf-net's default type model once per process so that Query subclasses,
 * Enumeration types and DateTimeOffset can be serialized. Init registers the Query hierarchy in
 * two levels with fixed subtype field numbers, then walks the assembly to prove no subclass was
 * left out, and then attaches the surrogates. Bootstrap.Init calls this before it sets up
 * AutoMapper.
 */
using System;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using ProtoBuf;
using ProtoBuf.Meta;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncService.Shared.Excel.Queries;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.MYOB.Queries;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using DormeRa.SyncService.Shared.QBO.Queries;
using DormeRa.SyncService.Shared.Xero.Queries;

namespace DormeRa.SyncService.Shared.ProtoBufSurrogates {
    public static class ProtobufBootstrap {
        private static readonly object LockingObject = new object();
        private static bool _initialized = false;

        public static void Init() {
            lock (LockingObject) {
                if (_initialized) return;

                // The flag is set before the setup runs, so a later call returns at once even if
                // an earlier one threw partway.
                _initialized = true;

                var typeModel = RuntimeTypeModel.Default;
                // Types that are met during serialization but not registered here, such as the
                // nested entry classes of the queries, are added on the fly, and the next line
                // allows this for types that lack ProtoContract.
                typeModel.AutoAddMissingTypes = true;
                typeModel.AutoAddProtoContractTypesOnly = false;
                // Zero and default values count as the implicit default and are not written, so
                // they read back as the type's default.
                typeModel.UseImplicitZeroDefaults = true;

                // Passing true applies default behaviour, so Query's DataMember orders 1 to 8
                // become its fields; subtype numbers start at 30 to stay clear of them.
                var queryType = typeModel.Add(typeof(Query), true);
                // These numbers are written in place of type names, so changing or reusing one
                // changes how queries are read; both ends must register the same numbers.
                queryType.AddSubType(30, typeof(QuickbooksQuery));
                queryType.AddSubType(31, typeof(MyobQuery));
                queryType.AddSubType(32, typeof(ServerOnlyQuery));
                queryType.AddSubType(33, typeof(ExcelQuery));
                queryType.AddSubType(34, typeof(XeroQuery));
                queryType.AddSubType(35, typeof(QBOQuery));

                // Quickbooks Queries
                AddQuickbooksQueries(typeModel[typeof(QuickbooksQuery)]);
                AddMyobQueries(typeModel[typeof(MyobQuery)]);
                AddExcelQueries(typeModel[typeof(ExcelQuery)]);
                AddXeroQueries(typeModel[typeof(XeroQuery)]);
                AddServerOnlyQueries(typeModel[typeof(ServerOnlyQuery)]);
                AddQBOQueries(typeModel[typeof(QBOQuery)]);

                // This will fail if we have any query types that aren't added above (to catch queries that don't get added)
                VerifyTypes(typeof(Query), queryType, typeModel);

                AddEnumerations(typeModel);

                // Add the DateTimeOffset Surrogate
                typeModel.Add(typeof(DateTimeOffset), false).SetSurrogate(typeof(DateTimeOffsetSurrogate));
            }
        }

        private static void AddXeroQueries([NotNull] MetaType metaType) {
            // Subtype numbers belong to each base type alone, so every provider base restarts at
            // 30 without clashing with the others.
            metaType.AddSubType(30, typeof(XeroAccountQuery));
            metaType.AddSubType(31, typeof(XeroFinancialDataQuery));
            metaType.AddSubType(32, typeof(XeroAgingQuery));
            metaType.AddSubType(33, typeof(XeroFileInformationQuery));
        }

        private static void AddExcelQueries([NotNull] MetaType metaType) {
            metaType.AddSubType(30, typeof(DataQuery));
        }

        private static void AddQuickbooksQueries([NotNull] MetaType metaType) {
            metaType.AddSubType(30, typeof(InitialQuery));
            metaType.AddSubType(31, typeof(AddressQuery));
            metaType.AddSubType(32, typeof(ClassQuery));
            metaType.AddSubType(33, typeof(ClosingDateQuery));
            metaType.AddSubType(34, typeof(Quickbooks.QuickbooksQueries.AccountQuery));
            metaType.AddSubType(35, typeof(AgingReportQuery));
            metaType.AddSubType(36, typeof(EntityQuery));
            metaType.AddSubType(37, typeof(FinancialReportQuery));
            metaType.AddSubType(38, typeof(RetainedEarningsQuery));
            metaType.AddSubType(39, typeof(GeneralLedgerReportQuery));
            metaType.AddSubType(40, typeof(JEAddQuery));
            metaType.AddSubType(41, typeof(ClassesQuery));
        }

        private static void AddMyobQueries([NotNull] MetaType metaType) {
            metaType.AddSubType(30, typeof(DataFileInformationQuery));
            metaType.AddSubType(31, typeof(MYOB.Queries.AccountQuery));
            metaType.AddSubType(32, typeof(AccountActivityQuery));
        }

        private static void AddServerOnlyQueries([NotNull] MetaType metaType) {
            metaType.AddSubType(30, typeof(AlertCachingQuery));
            metaType.AddSubType(31, typeof(AccountInReportCacheQuery));
            metaType.AddSubType(32, typeof(CashFlowMonthlyCacheQuery));
            metaType.AddSubType(33, typeof(ScoaMapAccountsQuery));
            metaType.AddSubType(34, typeof(SetSyncFinishedQuery));
        }

        private static void AddQBOQueries([NotNull] MetaType metaType) {
            metaType.AddSubType(30, typeof(QBOAccountQuery));
            metaType.AddSubType(31, typeof(QBOFinancialDataQuery));
            metaType.AddSubType(32, typeof(QBOFileInformationQuery));
            metaType.AddSubType(33, typeof(QBOAgingQuery));
            metaType.AddSubType(34, typeof(QBOEntityQuery));
            metaType.AddSubType(35, typeof(QBOJournalEntryAdd));
            metaType.AddSubType(36, typeof(QBOGeneralLedgerQuery));
        }

        private static void VerifyTypes([NotNull] Type type, [NotNull] MetaType metaType,
            [NotNull] RuntimeTypeModel model) {
            // Every public type in Query's assembly whose direct base is the given type must
            // already be a registered subtype of it, and its own subclasses are then checked in
            // turn. For example, XeroAgingQuery, whose base is XeroQuery, passes only because
            // AddXeroQueries lists it. Only this assembly is searched, and a registered type that
            // has no subclass here is not flagged.
            var subtypes = typeof(Query).Assembly.GetExportedTypes().Where(x => x.BaseType == type);
            foreach (var subType in subtypes) {
                if (metaType.GetSubtypes().Any(x => x.DerivedType.Type == subType) == false)
                    throw new Exception($"Unable to locate subtype: {type.FullName} -> {subType.FullName}");

                var subMetaType = model[subType];
                VerifyTypes(subType, subMetaType, model);
            }
        }

        private static void AddEnumerations([NotNull] RuntimeTypeModel model) {
            // Dynamic assemblies are skipped because GetExportedTypes is not supported on them.
            // Enumeration types in assemblies loaded after this call get no surrogate, and
            // Enumeration itself also passes the test.
            var enums = AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic)
                .SelectMany(x => x.GetExportedTypes()).Where(x => typeof(Enumeration).IsAssignableFrom(x));

            foreach (var enumeration in enums) {
                var type = typeof(EnumerationSurrogate<>).MakeGenericType(enumeration);
                model.Add(enumeration, false).SetSurrogate(type);
            }
        }
    }
}
