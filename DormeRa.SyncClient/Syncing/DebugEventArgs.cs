/*
 * Sync event payload that also carries the XML request and response documents.
 */
using System.Xml.Linq;

namespace DormeRa.SyncClient.Syncing
{
	public class DebugEventArgs : SyncEventArgs
	{
		public XDocument Request { get; set; }
		public XDocument Response { get; set; }
	}
}
