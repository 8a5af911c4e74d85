/*
 * Exposes the session tracking values (eight campaign fields, the link and its type) as string
 * settings properties obtained from ApplicationSettingsProvider; SessionTrackingService reads and
 * overwrites them.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Shared.Analytics {
    public class SessionTrackingParameters {
        public readonly SettingProperty<string> Ch;
        public readonly SettingProperty<string> Src;
        public readonly SettingProperty<string> Cmp;
        public readonly SettingProperty<string> Afp;
        public readonly SettingProperty<string> Crt;
        public readonly SettingProperty<string> P1;
        public readonly SettingProperty<string> P2;
        public readonly SettingProperty<string> P3;
        public readonly SettingProperty<string> Link;
        public readonly SettingProperty<string> LinkType;

        /// <summary>
        /// Each property key is prefixed, so "ch" is stored as "SessionTracking_ch" and "linkType"
        /// as "SessionTracking_linkType".
        /// </summary>
        public SessionTrackingParameters(ApplicationSettingsProvider provider) {
            Ch = provider.GetProperty<string>(AddPrefix("ch"));
            Src = provider.GetProperty<string>(AddPrefix("src"));
            Cmp = provider.GetProperty<string>(AddPrefix("cmp"));
            Afp = provider.GetProperty<string>(AddPrefix("afp"));
            Crt = provider.GetProperty<string>(AddPrefix("crt"));
            P1 = provider.GetProperty<string>(AddPrefix("p1"));
            P2 = provider.GetProperty<string>(AddPrefix("p2"));
            P3 = provider.GetProperty<string>(AddPrefix("p3"));
            Link = provider.GetProperty<string>(AddPrefix("link"));
            LinkType = provider.GetProperty<string>(AddPrefix("linkType"));
        }

        /// <summary>
        /// True only when all eight campaign fields are null or empty. Link and LinkType are not
        /// checked, so a stored link alone still counts as empty.
        /// </summary>
        public bool IsAllEmpty() {
            return string.IsNullOrEmpty(Ch.Value)
                   && string.IsNullOrEmpty(Src.Value)
                   && string.IsNullOrEmpty(Cmp)
                   && string.IsNullOrEmpty(Afp)
                   && string.IsNullOrEmpty(Crt)
                   && string.IsNullOrEmpty(P1)
                   && string.IsNullOrEmpty(P2)
                   && string.IsNullOrEmpty(P3);
        }

        private string AddPrefix(string key) {
            return string.Format("{0}_{1}", "SessionTracking", key);
        }
    }
}
