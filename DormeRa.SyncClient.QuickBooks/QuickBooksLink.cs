/*
 * Keeps a company file path as its data source and passes it to a new QbIConnection on each
 * GetConnection call.
 */
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.QuickBooks
{
    public class QuickBooksLink : ILink
    {
        public string DataSource { get; private set; }

        public QuickBooksLink(string filePath)
        {
            DataSource = filePath;
        }

        public IConnection GetConnection()
        {
            return new QbIConnection(DataSource);
        }
    }
}
