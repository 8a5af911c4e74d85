/*
 * Lists features whose enablement comes from dynamic config; each named member up to AppleSignIn
 * carries a String attribute with its config key constant.
 */
using Core.Utils;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Contracts.Segments
{
    public enum FeaturesFromDynamicConfig
    { 
        /// <summary>
        /// Implicit values run from None 0 through AppleSignIn 8.
        /// </summary>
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
        /// <summary>
        /// These aliases equal AppleSignIn 8 and carry no String attribute of their own.
        /// </summary>
        LoginScreenNetworksUseAppleId = AppleSignIn,
        SAAppleSignIn = AppleSignIn,
        // value chosen
        SocialAuthorizationMigration = 9,
        // values chosen
        NewConnectionScreenAndController = 10,
        /// <summary>
        /// The members numbered 9 to 11 have no String attribute, unlike None through AppleSignIn.
        /// </summary>
        UserInfoListItem = 11
    }
}
