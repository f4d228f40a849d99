/*
 * Contract for processing a Qbxml request and returning the result as an XDocument.
 */
using System.Xml.Linq;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;

namespace DormeRa.SyncService.Shared.Quickbooks.Utility
{
    public interface IQbSession
    {
        XDocument ProcessRequest(Qbxml qbxml);
    }
}
