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

        ChosenAppleIdLogin
    }
}
