/*
 * Settings-list entry of type FacebookConnect with an empty title. Its only behaviour is raising
 * Login when code in the same assembly calls FireFacebookLogin.
 */
using System;

namespace BRITEVEX.Arena.Arena.Settings.Model
{

    public class FacebookConnectModel : ISettingsModel
    {

        public SettingsType Type { get; protected set; }
        public string Title { get; protected set; }
        public event Action Login = () => { };

        public FacebookConnectModel()
        {
            Type = SettingsType.FacebookConnect;
            Title = string.Empty;
        }

        internal void FireFacebookLogin()
        {
            Login();
        }

    }

}
