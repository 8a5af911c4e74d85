/*
 * Serves first name, user name and avatar URL from the last social-network profile passed to
 * UpdateProfile. It falls back to the stored settings when no profile is set or the profile lacks
 * a first name. The profile is shared by the provider and mutator roles of one instance.
 */
using BRITEVEX.Contracts.Settings;
using SocialNetwork.Features;

namespace BRITEVEX.Social.User
{
	public class SocialNetworkProfileProvider : BRITEVEX.Contracts.SocialNetwork.ISocialNetworkProfileProvider, ISocialNetworkProfileMutator
	{
		private readonly ISocialNetworkSettings _settings;
		private SocialNetworkUser	 _networkProfile;

		public SocialNetworkProfileProvider(ISocialNetworkSettings settings)
		{
			_settings = settings;
		}

		public SocialNetworkUser NetworkProfile
		{
			get { return _networkProfile; }
		}

		public string FirstName
		{
			get
			{
				if (NetworkProfile == null)
				{
					return (string) _settings.FirstName;
				}

				// The settings value is used when the profile exists but its FirstName is null.
				return NetworkProfile.FirstName ?? (string) _settings.FirstName;
			}
		}

		public string UserName
		{
			get
			{
				if (NetworkProfile == null)
				{
					return (string) _settings.FirstName;
				}

				return NetworkProfile.FirstName ?? (string) _settings.FirstName;
			}
		}

		public string AvatarUrl
		{
			// Empty string when no profile is set; with a profile, its AvatarUrl is returned
			// as-is, even if null.
			get { return NetworkProfile == null ? string.Empty : NetworkProfile.AvatarUrl; }
		}

		public void UpdateProfile(SocialNetworkUser networkProfile)
		{
			// Replaces the stored profile, and passing null restores the settings fallbacks.
			_networkProfile = networkProfile;
		}
	}
}
