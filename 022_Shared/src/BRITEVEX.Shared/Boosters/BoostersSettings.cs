/*
 * Groups booster tutorial and tooltip settings. Per-user values are persisted setting properties,
 * each with a default. Two remote config values are read once, when the object is built. The "has
 * seen" flags are private and change only through the Mark methods, which write straight to the
 * stored setting.
 */
using System.Collections.Generic;
using DynamicConfig;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.Boosters
{
	public class BoostersSettings
	{
		public readonly int LevelBoomShowBoostMeStartLevel;
		public readonly IList<int> LevelBoomShowBoostMeLevelLastDigit;

		public readonly SettingProperty<BoosterTutorialStates> TutorialState;
		public readonly SettingProperty<int> LevelBoomBoostMeTooltipShownOnLevel;

		private readonly SettingProperty<bool> _hasSeenBonanzaGiveYourMoreTooltip;
		private readonly SettingProperty<bool> _hasSeenStarDiceGiveYourMoreTooltip;

		public BoostersSettings(IDynamicConfig dynamicConfig, UserSettingsProvider userSettings)
		{
			// Defaults apply until a value has been stored for the user: NotShown, level 0 and
			// false for both flags.
			TutorialState = userSettings.GetProperty("BoostersTutorialState", BoosterTutorialStates.NotShown);
			LevelBoomBoostMeTooltipShownOnLevel = userSettings.GetProperty("LevelBoomBoostMeTooltipShownOnLevel", 0);
			_hasSeenBonanzaGiveYourMoreTooltip = userSettings.GetProperty("HasSeenBonanzaGiveYourMoreTooltip", false);
			_hasSeenStarDiceGiveYourMoreTooltip = userSettings.GetProperty("HasSeenStarDiceGiveYourMoreTooltip", false);

			// Both config values are assigned only here. The readonly fields do not pick up later
			// config changes.
			dynamicConfig.TryGet("boosters:level_boom_show_boost_me_start_level", out LevelBoomShowBoostMeStartLevel);
			LevelBoomShowBoostMeLevelLastDigit = dynamicConfig.GetListOf<int>("boosters:level_boom_show_boost_me_level_last_digit");
		}

		public bool HasSeenBonanzaGiveYourMoreTooltip
		{
			// Reads the property's current value on every access, so a Mark call is visible
			// immediately.
			get { return _hasSeenBonanzaGiveYourMoreTooltip.Value; }
		}

		public bool HasSeenStarDiceGiveYourMoreTooltip
		{
			get { return _hasSeenStarDiceGiveYourMoreTooltip.Value; }
		}

		public void MarkBonanzaGiveYourMoreTooltipShown(bool shown)
		{
			// Writes through the setting property. Passing false clears the flag again.
			_hasSeenBonanzaGiveYourMoreTooltip.Value = shown;
		}

		public void MarkStarDiceGiveYourMoreTooltipShown(bool shown)
		{
			_hasSeenStarDiceGiveYourMoreTooltip.Value = shown;
		}
	}
}
