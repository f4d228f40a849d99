using System.Runtime.Serialization;

namespace DormeRa.SyncService.Shared.Quickbooks.Models
{
    /// <summary>
    /// A QuickBooks class. FullName holds the tiers separated by ':', for example "East:Store 1".
    /// </summary>
    [DataContract]
    public class ClassModel
    {
        private const char TierSeparator = ':';

        [DataMember(Order = 1)]
        public string ListId { get; set; }

        [DataMember(Order = 2)]
        public string FullName { get; set; }

        [DataMember(Order = 3)]
        public int FileId { get; set; }

        [DataMember(Order = 4)]
        public int LocationId { get; set; }

        [DataMember(Order = 5)]
        public AddressModel Address { get; set; }

        /// <summary>
        /// 0 for a top-level class, 1 for its children, and so on.
        /// </summary>
        public int TierDepth()
        {
            return FullName.Split(TierSeparator).Length - 1;
        }

        /// <summary>
        /// The last tier of FullName.
        /// </summary>
        public string StrippedName()
        {
            return FullName.Substring(FullName.LastIndexOf(TierSeparator) + 1);
        }

        /// <summary>
        /// FullName without its last tier; null for a top-level class.
        /// </summary>
        public string ParentName()
        {
            var index = FullName.LastIndexOf(TierSeparator);
            return index < 0 ? null : FullName.Substring(0, index);
        }
    }
}
