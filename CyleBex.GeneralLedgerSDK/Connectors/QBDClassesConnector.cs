/*
 * Sends and reads a realm's classes through the General Ledger service. SendClasses posts the list
 * as a JSON body to qbd/sync/classes with RealmID in the query string; GetClasses reads
 * api/gl/classes and deserializes the raw content into ClassDTO objects. Both clients are built
 * from the same GeneralLedgerURL setting.
 */
using System.Collections.Generic;
using System.Configuration;
using CyleBex.GeneralLedgerSDK.Models;
using Newtonsoft.Json;
using RestSharp;

namespace CyleBex.GeneralLedgerSDK.Connectors
{
    public class QBDClassesConnector
    {
        private readonly GeneralLedgerApiClient _apiClient;
        private readonly GeneralLedgerApiClient _parserClient;

        private readonly string _targetUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];
        string GetClassesRoute = "api/gl/classes";
        private readonly string _targetSendUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];
        private string APIEndpointRoute = "qbd/sync/classes";
        public QBDClassesConnector()
        {
            _apiClient = new GeneralLedgerApiClient(_targetUrl);
            _parserClient = new GeneralLedgerApiClient(_targetSendUrl);
        }
        public void SendClasses(string fileGuid, IEnumerable<ClassDTO> classes)
        {
            var parameters = $"?RealmID={fileGuid}";

            var request = new RestRequest(APIEndpointRoute + parameters, Method.POST)
            {
                RequestFormat = DataFormat.Json,
            };

            // The body is serialized as JSON because RequestFormat is set before AddBody.
            request.AddBody(classes);

            _parserClient.Execute(request);
        }

        public List<ClassDTO> GetClasses(string realmId)
        {
            var request = new RestRequest(GetClassesRoute);
            if (realmId != null)
                request.AddParameter("RealmID", realmId);
            var response = _apiClient.Execute(request);
            // Deserializes response.Content itself, so the JsonProperty keys on ClassDTO decide
            // the mapping.
            return JsonConvert.DeserializeObject<List<ClassDTO>>(response.Content);
        }
    }

}
