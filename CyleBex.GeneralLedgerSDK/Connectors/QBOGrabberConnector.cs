/*
 * Starts ledger syncs by posting tokens to the ledger API (GeneralLedgerURL) after asking a
 * separate service (QBOSyncV2URL, authenticated with the QBOSyncV2Key header) how many years to
 * sync for the file. SyncGL and SyncGLOAuth2 follow the same path and differ only in route and
 * token model: fetch the year limit, build a query with realm, accounting method, file history,
 * years and file id, post the tokens as JSON, and throw on any status other than 200.
 */
using CyleBex.GeneralLedgerSDK.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Configuration;
using System.Net;


namespace CyleBex.GeneralLedgerSDK.Connectors {

	public class QBOGrabberConnector {
		private readonly GeneralLedgerApiClient _apiClient;
		private readonly RestClient _apiSyncLimitClient;
		private readonly string targetUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];
		private readonly string syncLimitUrl = ConfigurationManager.AppSettings["QBOSyncV2URL"];
		private readonly string syncApiKey = ConfigurationManager.AppSettings["QBOSyncV2Key"];
		private string ApiEndpointRoute = "qbo/sync";
		private string ApiOAuth2EndpointRoute = "qbo/sync2";
		private string ApiSyncLimitRoute = "/api/sync/syncLimits";

		public QBOGrabberConnector() {
			_apiClient = new GeneralLedgerApiClient(targetUrl);
			_apiSyncLimitClient = new RestClient(syncLimitUrl);
		}

		/// <summary>
		/// Returns yearsToSync when the reply's status is "Success", for example
		/// {"status":"Success","yearsToSync":"5"} gives 5; a status of "Error" gives the fallback
		/// 3, while a non-numeric yearsToSync makes int.Parse throw.
		/// </summary>
		public int RequestGLSyncLimitations(int fileId) {
			string urlParameters = $"/{fileId}";
			RestRequest request = new RestRequest(ApiSyncLimitRoute + urlParameters, Method.GET);
			request.AddHeader("X-apiToken", syncApiKey);
			request.RequestFormat = DataFormat.Json;
			IRestResponse response = this._apiSyncLimitClient.Execute(request);
			// A body that is not a JSON object, for example when the request gets no response, or a
			// reply without a status takes the fallback below.
			JObject answer = null;
			try {
				answer = JObject.Parse(response.Content);
			} catch (JsonReaderException) {
			}
			if (answer?["status"]?.ToString() == "Success") {
				return int.Parse(answer["yearsToSync"].ToString());
			} else {
				return 3; // default to 3 years worth of update if something goes wrong
			}
		}

		public void SyncGL(string fileHistory, string realmId, string oauthToken, string oauthTokenSecret, string accountingMethod, int fileId) {
			var oAuthModel = new QboGrabberOAuthModel {
				oauth_token = oauthToken,
				oauth_token_secret = oauthTokenSecret
			};
			// Fetched first, so each sync makes two HTTP calls; if the limit service fails,
			// syncYears falls back to 3.
			var syncLimits = this.RequestGLSyncLimitations(fileId);
			// Values are interpolated without escaping, so they must not contain & or =
			// characters.
			string urlParameters = $"?realmId={realmId}" + $"&accountingMethod={accountingMethod}" + $"&fileHistory={fileHistory}" + $"&syncYears={syncLimits}" + $"&fileId={fileId}";
			var request = new RestRequest(ApiEndpointRoute + urlParameters, Method.POST);
			request.RequestFormat = DataFormat.Json;
			request.AddBody(oAuthModel);
			var response = _apiClient.Execute(request);
			// RestSharp fills ErrorMessage mainly for transport failures, so for an HTTP error
			// reply the thrown exception may carry no message.
			if (response.StatusCode != HttpStatusCode.OK) {
				throw new Exception(response.ErrorMessage);
			}
		}

		public void SyncGLOAuth2(string fileHistory, string realmId, string accountingMethod, string oauthToken, string refreshToken, int fileId) {
			var oAuthModel = new QboGrabberOAuth2Model {
				oauthToken = oauthToken,
				refreshToken = refreshToken
			};
			// Same limit lookup and fallback as SyncGL; only the route and body model differ.
			var syncLimits = this.RequestGLSyncLimitations(fileId);
			string urlParameters = $"?realmId={realmId}" + $"&accountingMethod={accountingMethod}" + $"&fileHistory={fileHistory}" + $"&syncYears={syncLimits}" + $"&fileId={fileId}";
			var request = new RestRequest(ApiOAuth2EndpointRoute + urlParameters, Method.POST);
			request.RequestFormat = DataFormat.Json;
			request.AddBody(oAuthModel);
			var response = _apiClient.Execute(request);
			if (response.StatusCode != HttpStatusCode.OK) {
				throw new Exception(response.ErrorMessage);
			}
		}
	}
}
