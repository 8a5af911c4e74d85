/*
 * Keeps per-user timestamps of the last invite-friends and send-gifts triggers, stored as DateTime
 * ticks through UserSettingsProvider. Their cooldowns are read once from dynamic config as whole
 * hours. Until a timestamp is written it reads as DateTime.MinValue, so an elapsed-time check
 * against the cooldown passes the first time.
 */
using System;
using DynamicConfig;
using JetBrains.Annotations;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.Gifts
{
	public class FriendsAndGiftsTriggerSettings
	{

		private readonly SettingProperty<long> _inviteFriendsLastTimestampProperty;
		private readonly SettingProperty<long> _sendGiftsLastTimestampProperty;

		public readonly TimeSpan SendGiftsCooldown;
		public readonly TimeSpan InviteFriendsCooldown;

		public FriendsAndGiftsTriggerSettings([NotNull] UserSettingsProvider provider,
			[NotNull] IDynamicConfig dynamicConfig)
		{
			_inviteFriendsLastTimestampProperty = provider.GetProperty("InviteFriendsLastTimestamp", DateTime.MinValue.Ticks);
			_sendGiftsLastTimestampProperty = provider.GetProperty("SendGiftsLastTimestamp", DateTime.MinValue.Ticks);

			InviteFriendsCooldown =
				TimeSpan.FromHours(dynamicConfig.Get<int>("invite_friends_send_gifts:invite_friends_trigger_cooldown"));
			SendGiftsCooldown =
				TimeSpan.FromHours(dynamicConfig.Get<int>("invite_friends_send_gifts:send_gifts_trigger_cooldown"));
		}

		public DateTime InviteFriendsLastTimestamp
		{
			// Only the ticks are stored, so the returned DateTime has Unspecified kind whatever
			// kind was assigned.
			get { return new DateTime(_inviteFriendsLastTimestampProperty.Value);}
			set { _inviteFriendsLastTimestampProperty.Value = value.Ticks; }
		}

		public DateTime SendGiftsLastTimestamp
		{
			get { return new DateTime(_sendGiftsLastTimestampProperty.Value);}
			set { _sendGiftsLastTimestampProperty.Value = value.Ticks; }
		}
	}
}
