/*
 * Extends the user-info settings entry with OneConnect account data and separate OneConnect login
 * and logout events. The base constructor first sets Type to UserInfo, and this constructor then
 * replaces it with OneConnectUserInfo.
 */
using System;
using SocialNetwork.Features;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Arena.Arena.Settings.Model
{

    public class OneConnectUserInfoModel : UserInfoModel
    {

        private readonly OneConnectUserInfo _oneConnectUserInfo;
        public OneConnectUserInfo OneConnectUserInfo => _oneConnectUserInfo;

        public event Action OneConnectLogin = () => { };
        public event Action OneConnectLogout = () => { };

        /// <summary> Создание модели информации о пользователе </summary>
        /// <param name="socialNetworkUser">Информация о пользователе</param>
        public OneConnectUserInfoModel(
            SocialNetworkUser socialNetworkUser,
            OneConnectUserInfo oneConnectUserInfo) : base(socialNetworkUser)
        {
            _oneConnectUserInfo = oneConnectUserInfo;

            // This must come after the base constructor, which sets Type to UserInfo; the
            // protected setter allows the override.
            Type = SettingsType.OneConnectUserInfo;
        }

        internal void FireOneConnectLogout()
        {
            OneConnectLogout();
        }

        /// <summary>
        /// Unlike the internal logout trigger, this one is public, so code outside the assembly can
        /// raise OneConnectLogin.
        /// </summary>
        public void FireOneConnectLogin()
        {
            OneConnectLogin();
        }

    }

}
