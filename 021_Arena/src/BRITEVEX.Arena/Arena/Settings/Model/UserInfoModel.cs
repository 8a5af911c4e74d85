/*
 * Settings-list entry for the social user, with SocialNetworkUser left null when nobody is signed
 * in. Login and Logout are raised only through the internal FireLogin and FireLogout methods;
 * UserInfoListItem calls FireLogout from its sign-out buttons.
 */
using System;
using JetBrains.Annotations;
using SocialNetwork.Features;

namespace BRITEVEX.Arena.Arena.Settings.Model
{

    public class UserInfoModel : ISettingsModel
    {

        public readonly SocialNetworkUser SocialNetworkUser;

        /// <summary>
        /// Type has a protected setter so subclasses such as OneConnectUserInfoModel can replace
        /// UserInfo after this constructor runs.
        /// </summary>
        public SettingsType Type { get; protected set; }
        public string Title { get; protected set; }
        /// <summary>
        /// Both events start with an empty handler, so firing them with no subscribers does not
        /// throw.
        /// </summary>
        public event Action Login = () => { };
        public event Action Logout = () => { };

        /// <summary> Создание модели информации о пользователе </summary>
        /// <param name="socialNetworkUser">Информация о пользователе</param>
        public UserInfoModel(SocialNetworkUser socialNetworkUser)
        {
            SocialNetworkUser = socialNetworkUser;

            Type = SettingsType.UserInfo;
            Title = string.Empty;
        }

        internal void FireLogin()
        {
            Login();
        }

        internal void FireLogout()
        {
            Logout();
        }
    }

}
