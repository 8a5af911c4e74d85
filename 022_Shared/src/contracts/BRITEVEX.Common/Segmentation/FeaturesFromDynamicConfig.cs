using Core.Utils;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Contracts.Segments
{
    public enum FeaturesFromDynamicConfig
    { 
        [String(Const.Undefined)]
        None,
        [String(SharedConsts.App.AppKeys.UserServiceForAuth)]
        UserServiceForAuth,
        [String(SharedConsts.App.AppKeys.UserServiceWithFullImplementation)]
        UserServiceWithFullImplementation,
        [String(SharedConsts.App.AppKeys.Facebook)]
        Facebook,
        [String(SharedConsts.App.AppKeys.OneConnect)]
        OneConnect,
        [String(SharedConsts.App.AppKeys.Mailru)]
        Mailru,
        [String(SharedConsts.App.AppKeys.Odnoklassniki)]
        Odnoklassniki,
        [String(SharedConsts.App.AppKeys.Vkontakte)]
        Vkontakte,
        [String(SharedConsts.App.AppKeys.AppleSignIn)]
        AppleSignIn,
        // the name LoginScreenWithOneConnect gives the Apple sign-in key (whether the login screen offers it)
        LoginScreenNetworksUseAppleId = AppleSignIn,
        // the name the settings' OneConnect list item gives it (Apple sign-in of the social authorization)
        SAAppleSignIn = AppleSignIn,
        // the settings' OneConnect list item shows its own login buttons when the social authorization migration is on,
        // else the social buttons view. value chosen: no file of the sources gives it (nor a config key: the provider
        // never switches it on)
        SocialAuthorizationMigration = 9,
        // the settings' user info list item: the newer connection screen and controller, and with it the Facebook plus
        // Apple connect buttons. values chosen: no file of the sources gives them (nor a config key: the provider
        // never switches them on)
        NewConnectionScreenAndController = 10,
        UserInfoListItem = 11
    }
}
