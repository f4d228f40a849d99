/*
 * Carries an oauth_token and oauth_token_secret pair as plain strings.
 */
namespace CyleBex.GeneralLedgerSDK.Models
{
    public class QboGrabberOAuthModel
    {
        public string oauth_token { get; set; }
        public string oauth_token_secret { get; set; }
    }
}
