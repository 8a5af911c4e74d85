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
