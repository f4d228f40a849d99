using System.Net;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class WeltebexSecurity
    {
        /// <summary>
        /// Turns TLS 1.2 on for outgoing connections, keeping the protocols already allowed;
        /// calling it again changes nothing.
        /// </summary>
        public static void Configure()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
