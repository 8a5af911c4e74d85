/*
 * Caches one persisted boolean per bonus type that records whether sharing is on for that bonus.
 * The first time a type is read or written, a property is fetched from the user settings provider
 * under the key "BonusSharingSettings" followed by the type's name, with true as its default, and
 * it is reused after that.
 */
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.Bonuses.API.Models;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Settings
{
    using BonusType = BRITEVEX.Shared.API.Bonus.BonusType;
    public class BonusSharingSettings
    {
        private readonly UserSettingsProvider _provider;
        private readonly Dictionary<BonusType, SettingProperty<bool>> _bonusShareSettings;

        public BonusSharingSettings(UserSettingsProvider provider)
        {
            _provider = provider;
            _bonusShareSettings = new Dictionary<BonusType, SettingProperty<bool>>();
        }

        /// <summary>
        /// A property is added only when the type is not cached yet, so every get and set for that
        /// type works on the same SettingProperty.
        /// </summary>
        private void UpdateSettingProvider(BonusType bonusType)
        {
            if (!_bonusShareSettings.ContainsKey(bonusType))
            {
                _bonusShareSettings.Add(bonusType, _provider.GetProperty("BonusSharingSettings" + bonusType, true));
            }
        }

        public bool GetSharingState(BonusType bonusType)
        {
            UpdateSettingProvider(bonusType);
            return _bonusShareSettings[bonusType];
        }

        public void SetSharingState(BonusType bonusType, bool isSharingChecked)
        {
            UpdateSettingProvider(bonusType);
            _bonusShareSettings[bonusType].Value = isSharingChecked;
        }
    }
}
