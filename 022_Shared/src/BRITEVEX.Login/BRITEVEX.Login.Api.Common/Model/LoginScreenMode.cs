/*
 * Login screen modes. The first thirteen members count 0 to 12, from Normal to ChosenAppleIdLogin,
 * and every member after them is an alias that shares one of those values.
 */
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

        /// <summary>
        /// ChosenAppleIdLogin, 12, has no short alias below.
        /// </summary>
        ChosenAppleIdLogin,
        /// <summary>
        /// Aliases add no new values, so an alias and its target cannot both be switch cases, and
        /// Enum.ToString may return either name.
        /// </summary>
        FirstPage = LetUserChoose,

        Standalone = ChosenStandaloneLogin,

        Facebook = ChosenFacebookLogin,

        OneConnect = ChosenOneConnectLogin,

        MailRu = ChosenMailruLogin,

        Odnoklassniki = ChosenOdnoklassnikiLogin,

        Vkontakte = ChosenVkontakteLogin,

        SpilGames = ChosenSpilGamesLogin,

        YahooJapan = ChosenYahooJapanLogin,
        /// <summary>
        /// ForceSocialLogin, shouldForceSocialLogin and Facebook all equal ChosenFacebookLogin, 4.
        /// </summary>
        ForceSocialLogin = ChosenFacebookLogin,
        shouldShowLoginScreen = LetUserChoose,
        shouldShowErrorScreen = LetUserChooseAfterError,
        shouldShowConnectionErrorScreen = LetUserChooseAfterConnectionError,
        shouldForceSocialLogin = ChosenFacebookLogin,
        shouldForceOneConnectLogin = ChosenOneConnectLogin,
        shouldForceStandaloneLogin = ChosenStandaloneLogin
    }
}
