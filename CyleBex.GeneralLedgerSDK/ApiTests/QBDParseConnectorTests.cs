/*
 * Runs the sync sequence against the configured ledger API: start, send one empty GL package, then
 * finish, all under one fresh file history id.
 */
using System;
using System.IO;
using System.Text;
using CyleBex.GeneralLedgerSDK.Connectors;
using NUnit.Framework;

namespace CyleBex.GeneralLedgerSDK.ApiTests {
	[TestFixture]
	public class QBDParseConnectorTests {
		private string exampleXML;

		public QBDParseConnectorTests() {
			// The relative path is resolved from the process working directory, so the fixture's
			// constructor throws if the file is not found there.
			exampleXML = File.ReadAllText(@"..\..\apitests\QB_GL_Response.xml", Encoding.ASCII);
		}

		[Test][Ignore("")]
		public void TestSync() {
			var fileHistoryId = Guid.NewGuid();
			var qbdConnector = new QBDParseConnector();
			qbdConnector.StartSync("11122211-1", fileHistoryId);
			qbdConnector.SendGLReports("11122211-1", fileHistoryId, new QBDParseConnector.GLPackage());
			qbdConnector.FinishSync(fileHistoryId);
			}
	}
}
