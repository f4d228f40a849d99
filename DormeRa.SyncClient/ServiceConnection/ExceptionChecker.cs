using System;
using System.Net;
using System.ServiceModel.Security;

namespace DormeRa.SyncClient.ServiceConnection
{
    public static class ExceptionChecker
    {
        /// <summary>
        /// True when the service refused the user's name or password: an HTTP 401 anywhere in the
        /// exception chain.
        /// </summary>
        public static bool IsInvalidCredentailsException(this Exception exception)
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex is MessageSecurityException)
                {
                    return true;
                }

                var response = (ex as WebException)?.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
