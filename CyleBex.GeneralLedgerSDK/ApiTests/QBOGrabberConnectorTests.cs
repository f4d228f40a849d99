/*
 * Runs one QBO ledger sync with fixed ids; the assertion always passes, so the test fails only if
 * SyncGL throws, which it does on any non-OK status.
 */
using CyleBex.GeneralLedgerSDK.Connectors;
using NUnit.Framework;


namespace CyleBex.GeneralLedgerSDK.ApiTests
{
	[TestFixture]
	public class QBOGrabberConnectorTests
	{
		[Test][Ignore("Basic integration test- This is setup to work with a single account on stage, do not use without securing proper tokens")]
		public void InitiateGrabber()
		{
			var qboconn = new QBOGrabberConnector();
			qboconn.SyncGL("11222112313", "193514592124859", "<OAUTH_TOKEN>", "<OAUTH_TOKEN_SECRET>", "Accrual", 3731728);
			Assert.That(true);
		}
	}
}
