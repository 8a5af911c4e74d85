/*
 * Decides whether the gift-after-purchase feature, its coupons and its tutorial are available. The
 * friend minimum and the tutorial level are read from dynamic config once, in the constructor.
 * IsFeatureOn, IsAvailableInSettings and SettingsCooldownInSeconds are public fields written from
 * outside this class. The properties recombine them with login mode, permissions, friend count and
 * user level on every read.
 */
using System.Linq;
using DynamicConfig;
using BRITEVEX.Contracts.Session;
using SocialNetwork.Permissions;

namespace BRITEVEX.Shared.Settings
{
    public class GiftAfterPurchaseSettings
    {
        /// <summary>
        /// The tutorial level used when the config key is missing, so the tutorial check fails for
        /// any user below level 999.
        /// </summary>
        public const int DisabledUntilServerConfirmation = 999;

        private readonly IPermissionsManager _permissionsManager;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly BRITEVEX.Contracts.SocialNetwork.ISocialNetworkProfileProvider _profileProvider;
        private readonly int _minFriendForCoupons;
        private readonly BRITEVEX.Contracts.UserInfo.IUserInfoProvider _userInfoProvider;
        private readonly int _tutorialMinLevel;

        public bool IsAvailableInSettings;
        public int SettingsCooldownInSeconds;
        public bool IsFeatureOn;

        public GiftAfterPurchaseSettings(IPermissionsManager permissionsManager, IDynamicConfig dynamicConfig, ILoginModeProvider loginModeProvider, BRITEVEX.Contracts.SocialNetwork.ISocialNetworkProfileProvider profileProvider,
            BRITEVEX.Contracts.UserInfo.IUserInfoProvider userInfoProvider)
        {
            _permissionsManager = permissionsManager;
            _loginModeProvider = loginModeProvider;
            _profileProvider = profileProvider;
            _minFriendForCoupons = dynamicConfig.Get<int>("gift_after_purchase:minimum_friends_to_show_cards");
            _userInfoProvider = userInfoProvider;
            _tutorialMinLevel = dynamicConfig.TryGet("gift_after_purchase:tutorial_min_level", out int tutorialMinLevel) ? tutorialMinLevel : DisabledUntilServerConfirmation;
        }

        public bool IsFeatureAvailable
        {
            // Adds the settings toggle on top of the base checks. IsCouponsEnabled uses the base
            // checks without that toggle.
            get { return IsFeatureAvailableWithoutSettings && IsAvailableInSettings; }
        }

        public bool IsFeatureAvailableWithoutSettings
        {
            get
            {
                var hasRequiredPermissions = true;
                // Permissions are checked only for login modes that require them; other modes pass
                // this check.
                if (_loginModeProvider.Current.RequiresPermissions)
                    hasRequiredPermissions = _permissionsManager.GetGrantedPermissions().Contains(Permission.GiftToFriendsPicture);
                return IsFeatureOn && hasRequiredPermissions;
            }
        }

        public bool IsCouponsEnabled
        {
            get { return IsFeatureAvailableWithoutSettings && IsEnoughFriendsForCoupon; }
        }

        public bool IsEnoughFriendsForCoupon
        {
            // Login modes without friend invites always pass. Otherwise, with a minimum of 3, two
            // friends in the app fail and three pass.
            get { return !_loginModeProvider.Current.SupportsFriendInvites || _profileProvider.NetworkProfile.FriendsInAppCount >= _minFriendForCoupons; }
        }

        public bool IsLevelHightEnoughtForTutorial
        {
            get { return _userInfoProvider.UserLevel >= _tutorialMinLevel; }
        }

        public bool CanBeEnabledInSettings
        {
            // True only while the feature is off in settings and the cooldown is zero or below.
            get { return !IsAvailableInSettings && SettingsCooldownInSeconds <= 0; }
        }
    }
}
