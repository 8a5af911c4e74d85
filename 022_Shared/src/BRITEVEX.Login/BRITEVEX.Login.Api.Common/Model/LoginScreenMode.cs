namespace BRITEVEX.Login.API.Model
{
    /// <summary>
    /// Help Login manager decide, which mode to choose
    /// </summary>
    public enum LoginScreenMode
    {
        Normal,

        LetUserChoose,

        LetUserChooseAfterError,

        LetUserChooseAfterConnectionError,

        ChosenFacebookLogin,

        ChosenOneConnectLogin,

        ChosenStandaloneLogin,

        ChosenMailruLogin,

        ChosenOdnoklassnikiLogin,

        ChosenVkontakteLogin,

        ChosenSpilGamesLogin,

        ChosenYahooJapanLogin,

        ChosenAppleIdLogin,

        // AuthenticatedRootController's names: the login's first page (the user chooses how to sign in) after a
        // logout, and the network the user signed in with, to log in again on it
        FirstPage = LetUserChoose,

        Standalone = ChosenStandaloneLogin,

        Facebook = ChosenFacebookLogin,

        OneConnect = ChosenOneConnectLogin,

        MailRu = ChosenMailruLogin,

        Odnoklassniki = ChosenOdnoklassnikiLogin,

        Vkontakte = ChosenVkontakteLogin,

        SpilGames = ChosenSpilGamesLogin,

        YahooJapan = ChosenYahooJapanLogin,
        // The older arena login's name (BRITEVEX.Arena.Login's copy of this enum, with the same values).
        ForceSocialLogin = ChosenFacebookLogin,

        // LegacyLoginController's names.
        shouldShowLoginScreen = LetUserChoose,
        shouldShowErrorScreen = LetUserChooseAfterError,
        shouldShowConnectionErrorScreen = LetUserChooseAfterConnectionError,
        shouldForceSocialLogin = ChosenFacebookLogin,
        shouldForceOneConnectLogin = ChosenOneConnectLogin,
        shouldForceStandaloneLogin = ChosenStandaloneLogin
    }
}
