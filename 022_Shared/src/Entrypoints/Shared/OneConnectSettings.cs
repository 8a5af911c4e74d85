/*
 * Stores the last OneConnect token in application settings under OneConnect.LastToken, with an
 * empty string as the default.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.Settings
{
    public class OneConnectSettings
    {
        public readonly SettingProperty<string> LastToken;

        public OneConnectSettings(ApplicationSettingsProvider provider)
        {
            LastToken = provider.GetProperty(Setting.LastToken, string.Empty);
        }

        public bool HasSavedCredentials
        {
            // An empty, whitespace or null token counts as no saved credentials.
            get { return !string.IsNullOrWhiteSpace(LastToken.Value); }
        }

        public void Update(OneConnectUserInfo oneConnectUserInfo)
        {
            // A null user info leaves the stored token unchanged.
            if (oneConnectUserInfo == null) return;
            LastToken.Value = oneConnectUserInfo.Token;
        }

        public static class Setting
        {
            public const string Prefix = "OneConnect.";
            public const string LastToken = Prefix + "LastToken";
        }
    }
}
