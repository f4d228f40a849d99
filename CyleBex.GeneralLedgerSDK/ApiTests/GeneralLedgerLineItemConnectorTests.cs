/*
 * Integration tests, ignored by default, that run GeneralLedgerLineItemConnector against whatever
 * ledger store it reaches, checking that a filtered line item lookup returns non-null and that a
 * realm's last modified date is not in the future.
 */
using System;
using CyleBex.GeneralLedgerSDK.ApiTests;
using CyleBex.GeneralLedgerSDK.Connectors;
using NUnit.Framework;


namespace CyleBex.GeneralLedgerSDK.ApiTests {
	[TestFixture]
	public class GeneralLedgerLineItemConnectorTests {
		[Test][Ignore("Basic integration test- This is unrestricted and will not scale well once data is in the table")]
		public void GetLineItemTest() {
			var lineitemconn = new GeneralLedgerLineItemConnector();
			// The unfiltered call's result is discarded; only the filtered lookup below is
			// asserted.
			lineitemconn.GetLineItems();
			Assert.That(lineitemconn.GetLineItems("6CE667E9-A6C8-47F1-92EE-AF67A75B181A") != null); // no entries in db so nothing can match
		}

		[Test][Ignore("Basic integration test- Unknown if the file will be in the table at the time this is called")]
		public void GetLastModDateTest() {
			var realmID = "123145833618969"; //service test file
			var lineitemconn = new GeneralLedgerLineItemConnector();
			Assert.That(lineitemconn.GetLastModifiedDateInFile(realmID) <= DateTime.Now);
		}
	}
}
