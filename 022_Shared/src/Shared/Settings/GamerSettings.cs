/*
 * Binds the player's persistent preferences and counters to keys of a UserSettingsProvider, each
 * with a default, and keeps a few session-only values as plain fields. Each SettingProperty field
 * writes through to storage whenever its Value changes, while the plain fields start fresh with
 * every instance and are not stored by this class. Because the provider caches properties by key,
 * two instances built over one provider share the same property objects.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Settings
{
	public class GamerSettings
	{
		private readonly SettingProperty<long> _firstRunDateProperty;
		public readonly SettingProperty<bool> SoundsEnabled;
		public readonly SettingProperty<int> LastOpenGame;
		public readonly SettingProperty<int> LastOpenGameClassicRoom;
		public readonly SettingProperty<bool> HasSeenWelcomeScreen;
		public readonly SettingProperty<bool> HasExplicitlyClosedLucyIntro;
		public readonly SettingProperty<bool> ScreenLockDuringAutospin;
		public readonly SettingProperty<bool> HasSeenScreenLockInfo;
		public readonly SettingProperty<bool> HasSeen3hrPowerTooltip;
		public readonly SettingProperty<int> TimesSeenPiggyBankInfoTooltip;
		public readonly SettingProperty<int> TimesSeenPiggyBankCapTooltip;
		public readonly SettingProperty<int> LaunchCount;
		public readonly SettingProperty<int> TimesSeenLottoPromo;
		public readonly SettingProperty<int> TimesSeenCollectAllTooltip;
		public readonly SettingProperty<int> CountOfWallSharingsMade;
		public readonly SettingProperty<int> LastLaunchWithFriendsPermission;
		public readonly SettingProperty<int> LastLaunchWithEmailPermission;
		public readonly SettingProperty<int> LastLaunchWithPublishPermission;
		public readonly SettingProperty<int> CollectedLucyBonuses;
		public readonly SettingProperty<int> CollectedFacebookCoupons;
		public readonly SettingProperty<int> PiggyBankIsFullReminder;
		public readonly SettingProperty<bool> DeleteGamesAutomaticallyEnabled;
		/// <summary>
		/// Not readonly, unlike the properties above, so assigning this field swaps the bound
		/// object instead of changing the stored value.
		/// </summary>
		public SettingProperty<bool> HasSeenXpTooltipInSlot;
		/// <summary>
		/// Session-only state from here down: held in memory and lost with the instance.
		/// </summary>
		public HashSet<long> SeenUserMessages;
		public bool IsTournamaniaPanelOpen;
		public long LastTournamaniaHistoryCheck;
		public bool MadePurchaseInSlot;
		public double LastKnownBalance;
		public bool SeenPiggyBankInfoTooltipInThisSession;
		public bool SeenPiggyBankCapTooltipInThisSession;

		/// <summary>
		/// Rebuilds the date from stored ticks; new DateTime(long) yields Kind Unspecified even
		/// though the ticks came from local DateTime.Now.
		/// </summary>
		public DateTime FirstRunDate {
			get {
				return new DateTime(_firstRunDateProperty.Value);
			}
		}

		public GamerSettings(UserSettingsProvider provider) {
			// With nothing stored, the provider assigns this default, which writes the current
			// ticks to storage at once, so later launches read back the first launch's time rather
			// than their own.
			_firstRunDateProperty = provider.GetProperty("FirstRunDate", DateTime.Now.Ticks);
			SoundsEnabled = provider.GetProperty("SoundsEnabled", true);
			// A stored or cached value wins over these defaults; a default is used and written
			// only when the key is neither cached nor stored.
			LastOpenGame = provider.GetProperty("LastOpenGame", -1);
			LastOpenGameClassicRoom = provider.GetProperty("LastOpenGameClassicRoom", -1);
			HasSeenWelcomeScreen = provider.GetProperty("HasSeenWelcomeScreen", false);
			HasExplicitlyClosedLucyIntro = provider.GetProperty("HasExplicitlyClosedLucyIntro", false);
			ScreenLockDuringAutospin = provider.GetProperty("ScreenLockDuringAutospin", false);
			HasSeenScreenLockInfo = provider.GetProperty("HasSeenScreenLockInfo", false);
			HasSeen3hrPowerTooltip = provider.GetProperty("HasSeen3hrPowerTooltip", false);
			TimesSeenPiggyBankInfoTooltip = provider.GetProperty("TimesSeenPiggyBankInfoTooltip", 0);
			TimesSeenPiggyBankCapTooltip = provider.GetProperty("TimesSeenPiggyBankCapTooltip", 0);
			LaunchCount = provider.GetProperty("LaunchCount", 0);
			CountOfWallSharingsMade = provider.GetProperty("CountOfWallSharingsMade", 0);
			TimesSeenLottoPromo = provider.GetProperty("TimesSeenLottoPromo", 0);
			TimesSeenCollectAllTooltip = provider.GetProperty("TimesSeenCollectAllTooltip", 0);
			CollectedLucyBonuses = provider.GetProperty("CollectedLucyBonuses", 0);
			CollectedFacebookCoupons = provider.GetProperty("CollectedFacebookCoupons", 0);
			LastLaunchWithFriendsPermission = provider.GetProperty("LastLaunchWithFriendsPermission", 0);
			LastLaunchWithEmailPermission = provider.GetProperty("LastLaunchWithEmailPermission", 0);
			LastLaunchWithPublishPermission = provider.GetProperty("LastLaunchWithPublishPermission", 0);
			PiggyBankIsFullReminder = provider.GetProperty("PiggyBankIsFullReminder", 0);
			HasSeenXpTooltipInSlot = provider.GetProperty("HasSeenXpTooltipInSlot", false);
			DeleteGamesAutomaticallyEnabled = provider.GetProperty("DeleteGamesAutomaticallyEnabled", true);
			SeenUserMessages = new HashSet<long>();
			// Plain fields are reset on each construction: the panel starts open and the history
			// check time at zero.
			IsTournamaniaPanelOpen = true;
			LastTournamaniaHistoryCheck = 0L;
		}
	}
}
