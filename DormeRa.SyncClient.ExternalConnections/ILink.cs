/*
 * Names a data source and hands out an IConnection to it.
 */
namespace DormeRa.SyncClient.ExternalConnections
{
    public interface ILink
    {
        string DataSource { get; }

        IConnection GetConnection();
    }
}
