/*
 * Closed enumeration of ten source file kinds, with values 0 to 9. Each value is a singleton of a
 * private nested subclass that must say whether the file provides an address. FinancialBased is
 * true unless a subclass overrides it. Implicit conversions go both ways between a FileType and
 * its int value, so either can be passed where the other is expected.
 */
using System;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.Reporting
{
    [Serializable]
    public abstract class FileType : Enumeration.Enumeration
    {
        /// <summary>
        /// The constructor is private, so only the nested classes can add values.
        /// </summary>
        private FileType(int value, string displayName)
            : base(value, displayName)
        {
        }

        /// <summary>
        /// Only Quickbooks, QBO, Xero and QBOByClass report FileProvidesAddress as true. Every
        /// other value reports false.
        /// </summary>
        public static readonly FileType Quickbooks = new QuickbooksFile(0, "QuickBooks");
        public static readonly FileType ManualEntry = new ManualEntryFile(1, "Manual Entry");
        public static readonly FileType AccountRight = new AccountRightFile(2, "AccountRight");
        public static readonly FileType Excel = new ExcelFile(3, "Excel");
        public static readonly FileType QuickBooksByClass = new QuickbooksByClassFile(4, "QuickBooks (By Class)");
        public static readonly FileType Xero = new XeroFile(5, "Xero");
        public static readonly FileType QBO = new QBOFile(6, "QuickBooks Online");
        public static readonly FileType QBOByClass = new QBOByClassFile(7, "QuickBooks Online (By Class)");
        public static readonly FileType NonFinancial = new NonFinancialFile(8, "NonFinancial");
        public static readonly FileType WeltebexBudget = new WeltebexBudgetFile(9, "Weltebex Budget");

        /// <summary>
        /// This is abstract, so every nested subclass must give its own answer. There is no
        /// default.
        /// </summary>
        public abstract bool FileProvidesAddress
        {
            get;
        }

        /// <summary>
        /// Only NonFinancial and WeltebexBudget report false.
        /// </summary>
        public virtual bool FinancialBased => true;

        /// <summary>
        /// This returns Value, so Excel converts to 3. A null FileType throws here.
        /// </summary>
        public static implicit operator int(FileType fileType)
        {
            return fileType.Value;
        }

        /// <summary>
        /// The int is looked up as an instance value, so 5 converts to Xero without a cast.
        /// </summary>
        public static implicit operator FileType(int value)
        {
            return Enumeration.Enumeration.FromValue<FileType>(value);
        }

        [Serializable]
        class QuickbooksFile : FileType
        {
            internal QuickbooksFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => true;
        }

        [Serializable]
        class QuickbooksByClassFile : FileType
        {
            /// <summary>
            /// This by-class variant reports no address, while QBOByClassFile reports one.
            /// </summary>
            public QuickbooksByClassFile(int value, string displayName) : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
        }

        [Serializable]
        class QBOFile : FileType
        {
            internal QBOFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => true;
        }

        [Serializable]
        class ManualEntryFile : FileType
        {
            internal ManualEntryFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
        }

        [Serializable]
        class AccountRightFile : FileType
        {
            internal AccountRightFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
        }

        [Serializable]
        class ExcelFile : FileType
        {
            internal ExcelFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
        }

        [Serializable]
        class XeroFile : FileType
        {
            internal XeroFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => true;
        }

        [Serializable]
        class QBOByClassFile : FileType
        {
            internal QBOByClassFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            /// <summary>
            /// This is the one by-class variant that reports an address.
            /// </summary>
            public override bool FileProvidesAddress => true;
        }

        [Serializable]
        class NonFinancialFile : FileType
        {
            internal NonFinancialFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
            /// <summary>
            /// This also turns off the FinancialBased default.
            /// </summary>
            public override bool FinancialBased => false;
        }

        [Serializable]
        class WeltebexBudgetFile : FileType
        {
            internal WeltebexBudgetFile(int value, string displayName)
                : base(value, displayName)
            {
            }

            public override bool FileProvidesAddress => false;
            /// <summary>
            /// WeltebexBudget matches NonFinancial in both flags.
            /// </summary>
            public override bool FinancialBased => false;
        }
    }
}
