using System.Security;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.MYOB.Models
{
    /// <summary>
    /// A MYOB company file linked to a location, with the driver and login that open it.
    /// </summary>
    public class MyobLink
    {
        public FileId FileId { get; set; }
        public int LocationId { get; set; }
        public string FilePath { get; set; }
        public string Driver { get; set; }
        public string MyobUsername { get; set; }
        public SecureString MyobPassword { get; set; }
    }
}
