/*
 * Carries an OAuth 2 access token and refresh token as plain strings.
 */
namespace CyleBex.GeneralLedgerSDK.Models
{
    public class QboGrabberOAuth2Model
    {
        public string oauthToken { get; set; }
        public string refreshToken { get; set; }
    }
}
