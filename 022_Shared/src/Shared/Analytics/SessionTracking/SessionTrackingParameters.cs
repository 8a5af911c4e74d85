/*
 * Exposes the eight session tracking values as string settings properties taken from the
 * application settings provider, one per key, so every read and write goes through those
 * properties.
 */
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.Analytics.SessionTracking
{
    public class SessionTrackingParameters
    {
        public readonly SettingProperty<string> Ch;
        public readonly SettingProperty<string> Src;
        public readonly SettingProperty<string> Cmp;
        public readonly SettingProperty<string> Afp;
        public readonly SettingProperty<string> Crt;
        public readonly SettingProperty<string> P1;
        public readonly SettingProperty<string> P2;
        public readonly SettingProperty<string> P3;

        public SessionTrackingParameters(ApplicationSettingsProvider provider)
        {
            // Each property is fetched once, at construction; later reads and writes of Value all
            // use that same property object.
            Ch = provider.GetProperty<string>(AddPrefix(Keys.ChKey));
            Src = provider.GetProperty<string>(AddPrefix(Keys.SrcKey));
            Cmp = provider.GetProperty<string>(AddPrefix(Keys.CmpKey));
            Afp = provider.GetProperty<string>(AddPrefix(Keys.AfpKey));
            Crt = provider.GetProperty<string>(AddPrefix(Keys.CrtKey));
            P1 = provider.GetProperty<string>(AddPrefix(Keys.P1Key));
            P2 = provider.GetProperty<string>(AddPrefix(Keys.P2Key));
            P3 = provider.GetProperty<string>(AddPrefix(Keys.P3Key));
        }

        /// <summary>
        /// Joins the shared prefix and the short key with an underscore, so ChKey "ch" becomes
        /// "SessionTracking_ch" and P3Key becomes "SessionTracking_p3".
        /// </summary>
        private string AddPrefix(string key)
        {
            return string.Format("{0}_{1}", Keys.SessionTrackingKey, key);
        }
    }
}
