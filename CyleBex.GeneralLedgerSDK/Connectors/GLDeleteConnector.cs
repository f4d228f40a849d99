/*
 * Asks the General Ledger service to delete one realm's data by posting to api/gl/delete with the
 * realm as the realmID query parameter, through a client built from the GeneralLedgerURL app
 * setting.
 */
using System;
using System.Configuration;
using CyleBex.GeneralLedgerSDK.Models;
using RestSharp;

namespace CyleBex.GeneralLedgerSDK.Connectors
{
    public class GLDeleteConnector
    {
        private readonly GeneralLedgerApiClient _apiClient;
        private readonly string _targetUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];

        public GLDeleteConnector()
        {
            _apiClient = new GeneralLedgerApiClient(_targetUrl);
        }

        public void DeleteData(string fileGuid)
        {
            var parameters = String.Format("?realmID={0}", fileGuid);

            var request = new RestRequest("api/gl/delete" + parameters, Method.POST)
                          {
                              RequestFormat = DataFormat.Json,
                          };

            // Failures are retried and may throw from GeneralLedgerApiClient; the returned
            // response is discarded.
            _apiClient.Execute(request);
        }
    }
}
