/*
 * Wraps RestSharp so every General Ledger call goes through one retry loop. Both Execute overloads
 * hand a deferred call to TryApiCall, which accepts HTTP 200 plus any extra codes given, reissues
 * transport errors at once up to a limit, and retries unexpected status codes or exceptions after
 * a growing randomised sleep. The typed overload returns only the deserialized Data, the untyped
 * one the full response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using CyleBex.GeneralLedgerSDK.Models;
using MelreNex.CyleBex.Shared.Logging;
using MelreNex.CyleBex.Shared.SharedUtility;
using RestSharp;

namespace CyleBex.GeneralLedgerSDK
{
    internal class GeneralLedgerApiClient
    {
        private readonly RestClient _restClient;
        private const string EndPointName = "General Ledger API";

        /// <summary>
        /// Each instance wraps one RestClient for the given base URL; WeltebexSecurity.Configure
        /// runs before the client is built.
        /// </summary>
        public GeneralLedgerApiClient(string targetURL)
        {
            WeltebexSecurity.Configure();
            _restClient = new RestClient(targetURL);
            // Timeout is in milliseconds: 15 × 60 × 1000 = 900000, fifteen minutes per request.
            _restClient.Timeout = 15 * 60 * 1000;
        }

        public T Execute<T>(RestRequest request, IEnumerable<HttpStatusCode> otherAcceptableStatusCodes = null)
            where T : new()
        {
            return TryApiCall(() => _restClient.Execute<T>(request), otherAcceptableStatusCodes: otherAcceptableStatusCodes)
                .Data;
        }

        public IRestResponse Execute(RestRequest request, IEnumerable<HttpStatusCode> otherAcceptableStatusCodes = null)
        {
            return TryApiCall(() => _restClient.Execute(request), otherAcceptableStatusCodes: otherAcceptableStatusCodes);
        }

        private static T TryApiCall<T>(Func<T> func, int until = 5, int wait = 100, IEnumerable<HttpStatusCode> otherAcceptableStatusCodes = null)
        {
            var attempts = 0;
            // OK is always accepted; passing NotFound, for example, makes a 404 return normally
            // instead of being retried.
            var acceptableStatusCodes = new List<HttpStatusCode> {HttpStatusCode.OK};
            if (otherAcceptableStatusCodes != null)
                acceptableStatusCodes.AddRange(otherAcceptableStatusCodes);

            while (true)
            {
                try
                {
                    var isSecurityProtocolCached = ServicePointManager.SecurityProtocol;

                    // Invoke the function
                    var response = func.Invoke();
                    // Counted after the call, so the first response is attempt 1.
                    attempts++;

                    // Check for validity
                    if (response is IRestResponse restResponse)
                    {
                        // A transport error below the limit neither sleeps nor throws, so the loop
                        // reissues the request at once.
                        if (restResponse.ErrorException != null)
                        {
                            // With the default until of 5, the fifth transport error throws. That
                            // exception passes the catches below to the caller.
                            if (attempts >= until) // Make sure the loop isn't infinite
                            {
                                EventLogger.Log("Unable to communicate with General Ledger API at this time - Exceeded allowed retry attempts", EventLogEntryType.Error);
                                throw new ApplicationException("Unable to communicate with General Ledger API at this time - Exceeded allowed retry attempts", restResponse.ErrorException);
                            }
                        }
                        else if (!acceptableStatusCodes.Contains(restResponse.StatusCode))
                        {
                            // Thrown inside the try, so the generic catch below treats it as
                            // retryable.
                            throw new Exception("General Ledger API encountered an unexpected HTTP status code: " + restResponse.StatusCode + "|" + restResponse.Content);
                        }
                        else
                        {
                            return response;
                        }
                    }
                    else
                    {
                        // Reached when the response is null; this too goes to the retrying catch.
                        EventLogger.Log("Connection to General Ledger API has failed, Response object is null", EventLogEntryType.Error);
                        throw new Exception("Connection to General Ledger API has failed.");
                    }
                }
                catch (ApplicationException)
                {
                    // Rethrown as is so the retry-limit error escapes without further attempts.
                    throw;
                }
                catch (Exception)
                {
                    // attempts is shared with the transport-error path, and a bad status counts
                    // twice (once above, once here). Trace: first bad status gives 2 and a sleep
                    // of 2000 to 4000 ms; the sixth gives 12 and 72000 to 144000 ms; the seventh
                    // gives 14 and is rethrown. Because attempts may already exceed until, a later
                    // transport error then throws at once.
                    attempts++;
                    if (attempts > 12)
                        throw;

                    Thread.Sleep(ThreadLocalRandom.Next(attempts * attempts * 500, attempts * attempts * 1000));
                }
            }
        }
    }
}
