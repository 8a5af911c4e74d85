namespace SYDENOR.Common.Env
{
    /// <summary>The network a player signs in with (each LoginMode names its own).</summary>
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
