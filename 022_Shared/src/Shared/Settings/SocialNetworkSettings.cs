/*
 * Keeps the social network id, associated user id and names as empty-string-default properties of
 * the application settings and refreshes them from a SocialNetworkUserInfo. A change of id drops
 * the associated user id, so Update does not carry an association over to another account.
 */
using System;
using SYDENOR.Common.SocialNetwork;

namespace BRITEVEX.Shared.Settings
{
	public class SocialNetworkSettings
	{
		public readonly SettingProperty<string> Id;
		public readonly SettingProperty<string> AssociatedUserId;
		public readonly SettingProperty<string> FirstName;
		public readonly SettingProperty<string> LastName;

		public string FullName {
			get {
				// A missing last name leaves no trailing space: 'Ann' and '' give 'Ann'.
				return (FirstName.Value + " " + LastName.Value).Trim();
			}
		}

		public bool HasAssociatedUserId {
			get {
				return !string.IsNullOrWhiteSpace(AssociatedUserId.Value);
			}
		}

		public SocialNetworkSettings(ApplicationSettingsProvider provider) {
			Id = provider.GetProperty(Setting.Id, string.Empty);
			AssociatedUserId = provider.GetProperty(Setting.AssociatedUserId, string.Empty);
			FirstName = provider.GetProperty(Setting.FirstName, string.Empty);
			LastName = provider.GetProperty(Setting.LastName, string.Empty);
		}

		public bool IsAssociatedUser(string userId) {
			if (!HasAssociatedUserId) {
				return false;
			}

			// A blank id returns false; only an exact, case-sensitive match with the stored id
			// counts.
			if (string.IsNullOrWhiteSpace(userId)) {
				return false;
			}

			return AssociatedUserId.Value == userId;
		}

		public void Update(SocialNetworkUserInfo socialNetworkUser) {
			if (socialNetworkUser == null) {
				return;
			}

			// Compared before Id is overwritten below: stored 'A' with association 'X', updated to
			// 'B', clears 'X'; an update with 'A' keeps it.
			if (Id.Value != socialNetworkUser.Id) {
				AssociatedUserId.Value = string.Empty;
			}

			Id.Value = socialNetworkUser.Id;
			FirstName.Value = socialNetworkUser.FirstName;
			LastName.Value = socialNetworkUser.LastName;
		}

		public static class Setting
		{
			public const string Prefix = "SocialNetwork.";
			public const string Id = "SocialNetwork.Id";
			public const string AssociatedUserId = "SocialNetwork.AssociatedUserId";
			public const string FirstName = "SocialNetwork.FirstName";
			public const string LastName = "SocialNetwork.LastName";
		}
	}
}
