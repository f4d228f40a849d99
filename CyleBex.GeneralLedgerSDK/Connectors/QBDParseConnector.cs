/*
 * Drives a three-step sync against the ledger API at the GeneralLedgerURL app setting: a caller
 * opens it with StartSync, posts GL packages with SendGLReports under the same file history id,
 * then closes it with FinishSync. Realm, file history and file id travel as query parameters,
 * while the only body is the JSON report list. Each step goes through one shared
 * GeneralLedgerApiClient created in the constructor.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Mail;

namespace CyleBex.GeneralLedgerSDK.Connectors {
	public class QBDParseConnector {
		private readonly GeneralLedgerApiClient _apiClient;

		private readonly string targetUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];
		private string ApiEndpointRoute = "qbd/sync/gl";
		private string ApiStartSync = "sync/start";
		private string ApiFinishSync = "sync/finish";

		public QBDParseConnector() {
			_apiClient = new GeneralLedgerApiClient(targetUrl);
		}

		public bool StartSync(string realmId, Guid fileHistoryId, int fileId = 0) {
			string urlParameters = $"?realmId={realmId}" + $"&fileHistoryId={fileHistoryId.ToString()}" + $"&fileId={fileId.ToString()}";
			var request = new RestRequest(ApiStartSync + urlParameters) {
				RequestFormat = DataFormat.Json,
				Method = Method.POST
			};

			// PreconditionFailed is handed to Execute as an extra status list; either way
			// StartSync returns true only for 200 OK.
			var response = _apiClient.Execute(request, new List<HttpStatusCode> { HttpStatusCode.PreconditionFailed });

			return response.StatusCode == HttpStatusCode.OK;
		}

		public bool FinishSync(Guid fileHistoryId) {
			string urlParameters = $"?fileHistoryId={fileHistoryId}";
			var request = new RestRequest(ApiFinishSync + urlParameters) {
				RequestFormat = DataFormat.Json,
				Method = Method.POST
			};

			var response = _apiClient.Execute(request);

			return response.StatusCode == HttpStatusCode.OK;
		}


		public class GLPackage {
			public string ReportXML { get; set; }
			public string AccountType { get; set; }
		};

		/// <summary>
		/// fileId defaults to 0, matching StartSync, so both calls send the same query shape.
		/// </summary>
		public void SendGLReports(string realmId, Guid fileHistoryId, GLPackage report, int fileId = 0) {
			string urlParameters = $"?realmId={realmId}" + $"&fileHistoryId={fileHistoryId.ToString()}" + $"&fileId={fileId.ToString()}";
			var request = new RestRequest(ApiEndpointRoute + urlParameters) {
                RequestFormat = DataFormat.Json,
                Method = Method.POST
            };
			// The single report is wrapped in a one-element list, so the body is a JSON array; the
			// response status is not checked.
			request.AddBody(new List<GLPackage> { report });
			_apiClient.Execute(request);
		}
	}
}
