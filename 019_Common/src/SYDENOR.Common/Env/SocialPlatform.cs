/*
 * Social login platforms, with NotChosenYet first so it is the default.
 */
namespace SYDENOR.Common.Env
{
    public enum SocialPlatform
    {
        NotChosenYet,
        Standalone,
        Facebook,
        OneConnect,
        AppleSignIn,
        Vkontakte,
        Odnoklassniki,
        Mailru,
        SpilGames,
        YahooJapan
    }
}
