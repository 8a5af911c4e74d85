/*
 * Fills user placeholders in an absolute URI with session, profile, level and loyalty data.
 * IsSupported accepts any string that parses as an absolute URI. Resolve replaces each bracketed
 * token with its encoded value.
 */
using System.Text;
using Core.Http;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Contracts.UserInfo;

namespace BRITEVEX.Shared.InApp
{
	public class UserInfoUriResolver : IInAppUriResolver
	{
		private readonly IUserInfoProvider _userInfoProvider;
		private readonly IGameSession _gameSession;
		private readonly ILoyaltyService _loyaltyService;
		private readonly ISocialNetworkProfileProvider _profileProvider;

		public UserInfoUriResolver(IUserInfoProvider userInfoProvider, IGameSession gameSession, ILoyaltyService loyaltyService, ISocialNetworkProfileProvider profileProvider)
		{
			_userInfoProvider = userInfoProvider;
			_gameSession = gameSession;
			_loyaltyService = loyaltyService;
			_profileProvider = profileProvider;
		}

		public bool IsSupported(string uri)
		{
			System.Uri url;
			return System.Uri.TryCreate(uri, System.UriKind.Absolute, out url);
		}

		public string Resolve(string uri)
		{
			var profile = _profileProvider.NetworkProfile;
			// The flag is true when the profile is null; the email and name tokens then become SA.
			// With a profile, a null email becomes No Permission and null names become empty.
			var hasFacebookProfile = profile == null;

			var replacements = new System.Collections.Generic.Dictionary<string, string>
            {
                {"[user_id]", _gameSession.UserId},
                {"[user_id_value]", "id" + _gameSession.UserId},
				{"[email_value]", !hasFacebookProfile ? profile.Email ?? "No Permission": "SA"},
				{"[level_value]", _userInfoProvider.UserLevel.ToString()},
				{"[tier_value]", ((int) _loyaltyService.SocialStatus).ToString()},
                {"[first_name_value]", !hasFacebookProfile ? profile.FirstName ?? string.Empty : "SA"},
                {"[last_name_value]", !hasFacebookProfile ? profile.LastName ?? string.Empty : "SA"},
                {"[session_id]", _gameSession.SessionId}
            };

			var newUri = new StringBuilder(uri);
			// For example, with user 42, [user_id] becomes 42 and [user_id_value] becomes id42.
			// [user_id] has a closing bracket, so it is not a substring of [user_id_value]. Each
			// value is encoded before it is inserted.
			foreach (var key in replacements.Keys)
			{
				newUri.Replace(key, UriUtil.Encode(replacements[key], forUrl: false));
			}

			return newUri.ToString();
		}
	}
}
