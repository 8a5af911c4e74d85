/*
 * Login provider that the user picked in the login popup, one value for each provider.
 */
namespace BRITEVEX.Arena.Login.UI
{
    public enum LoginPopupResult
    {
        LoginToStandalone,
        LoginToFacebook,
        LoginToOneConnect,
        LoginToMailru,
        LoginToOdnoklassniki,
        LoginToVkontakte,
        LoginToAppleSignIn
    }
}
