/*
 * Adapts a Facebook client to the app's social network interface. Login and app-request failures
 * become SocialNetworkException, with user cancellation mapped to SocialErrorType.Cancelled and
 * any other FacebookException mapped to NoAuth. Friend and profile models are converted into the
 * app's own types. Wall and PostOg posts use dialogs when forced to, or when the publish
 * permission is missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Facebook.Common;
using Facebook.Common.Exceptions;
using Facebook.Common.Model;
using XLog;
using FbPermissions = global::Facebook.Common.Permissions;

namespace SYDENOR.Common.SocialNetwork
{
	public class FacebookSocialNetwork : ISocialNetwork
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("FacebookSocialNetwork");

		/// <summary>
		/// Permissions requested on every AuthenticateAsync call: friends, email and public
		/// profile.
		/// </summary>
		private static readonly string[] LoginPermissions = { FbPermissions.Friends, FbPermissions.Email, FbPermissions.PublicProfile };

		private readonly IFacebook _facebook;

		public FacebookSocialNetwork(IFacebook facebook)
		{
			_facebook = facebook;
		}

		/// <summary>
		/// Builds avatar URLs with the Api value after the v in the path, the user id next, and
		/// width and height as query parameters; Api is read each time the delegate runs.
		/// </summary>
		public UserAvatarUriDelegate GetUserAvatarUriDelegate
		{
			get { return (id, width, height) => string.Format("https://graph.facebook.com/v{0}/{1}/picture?width={2}&height={3}", Api, id, width, height); }
		}

		public string[] GrantedPermissions
		{
			get { return _facebook.GrantedPermissions; }
		}

		public string Api
		{
			get { return _facebook.Api; }
		}

		/// <summary>
		/// Exceptions other than FacebookException propagate unchanged.
		/// </summary>
		public async Task AuthenticateAsync()
		{
			try
			{
				await _facebook.Authenticate(LoginPermissions);
			}
			catch (FacebookUserCancelledException ex)
			{
				throw new SocialNetworkException("Facebook login cancelled", ex, SocialErrorType.Cancelled);
			}
			catch (FacebookException ex)
			{
				throw new SocialNetworkException("Facebook login failed", ex, SocialErrorType.NoAuth);
			}
		}

		public Task LogoutAsync()
		{
			return _facebook.Logout();
		}

		public async Task<IReadOnlyList<SocialNetworkFriend>> GetFriends(SocialNetworkFriend.Kind kind)
		{
			// InGame maps to in-app friends; any other kind maps to invitable friends.
			var friends = await _facebook.GetFriends(kind == SocialNetworkFriend.Kind.InGame ? FriendCategory.InApp : FriendCategory.Invitable);
			return friends.Select(f => new SocialNetworkFriend
			{
				Id = f.Id,
				FullName = f.FullName,
				FirstName = f.FirstName,
				LastName = f.LastName,
				IsAppUser = f.IsAppUser,
				PictureUrl = f.PictureUrl
			}).ToList();
		}

		public async Task<SocialNetworkUserInfo> GetMe()
		{
			var me = await _facebook.GetMe();
			// The user info receives this network's avatar URL builder; Male and Female map
			// directly, and any other Facebook gender becomes Other.
			return new SocialNetworkUserInfo(GetUserAvatarUriDelegate)
			{
				Id = me.Id,
				FirstName = me.FirstName,
				LastName = me.LastName,
				Email = me.Email,
				AccessToken = me.AccessToken,
				Country = me.Country,
				City = me.City,
				GameFriendsCount = me.FriendsCount,
				LikedPages = me.LikedPages,
				Gender = me.Gender == global::Facebook.Common.Model.Gender.Male ? Gender.Male
					: me.Gender == global::Facebook.Common.Model.Gender.Female ? Gender.Female : Gender.Other
			};
		}

		public async Task<int> InviteFriendsAsync(string message, IEnumerable<string> requestTokens)
		{
			try
			{
				// Returns the count from SendAppRequest, mapping cancellation and Facebook errors
				// as AuthenticateAsync does.
				return await _facebook.SendAppRequest(message, requestTokens);
			}
			catch (FacebookUserCancelledException ex)
			{
				throw new SocialNetworkException("Facebook request cancelled", ex, SocialErrorType.Cancelled);
			}
			catch (FacebookException ex)
			{
				throw new SocialNetworkException("Facebook request failed", ex, SocialErrorType.NoAuth);
			}
		}

		public async Task PostToWall(PostToWallMessage message, bool forcePermissionlessMode)
		{
			// With forcePermissionlessMode set, HasPermission is never called; otherwise a missing
			// publish permission also leads to the dialog, which takes the user id.
			if (forcePermissionlessMode || !await _facebook.HasPermission(FbPermissions.Publish))
			{
				await _facebook.PostToWallViaDialog(message.UserId, message.Title, message.Caption, message.Description, message.PictureUrl, message.LinkUrl, message.Action);
				return;
			}
			await _facebook.PostToWall(message.Title, message.Caption, message.Description, message.PictureUrl, message.LinkUrl, message.Action);
		}

		public async Task<bool> PostOg(string ogAction, Dictionary<string, string> ogObject, string previewParam, bool forcePermissionlessMode)
		{
			if (forcePermissionlessMode || !await _facebook.HasPermission(FbPermissions.Publish))
			{
				return await _facebook.PostOgViaDialog(ogAction, ogObject, previewParam);
			}
			await _facebook.PostOg(ogAction, ogObject, previewParam);
			return true;
		}

		public async Task<bool> AquirePermission(string source, params SocialNetworkPermission[] permission)
		{
			// Example: wanting Email and Friends with only Email granted gives missing [Friends],
			// and only Friends is requested.
			var wanted = permission.Select(ToFacebook).ToList();
			var missing = wanted.Where(p => !_facebook.GrantedPermissions.Contains(p)).ToList();
			if (missing.Count == 0)
			{
				// When every wanted permission is already granted, this returns true without
				// making any request.
				return true;
			}
			try
			{
				var granted = await _facebook.RequestNewPermissions(missing);
				// Success needs every wanted permission, including ones granted earlier, in the
				// returned collection.
				return wanted.All(granted.Contains);
			}
			catch (FacebookUserCancelledException)
			{
				// Only user cancellation is caught here: it is logged with the source and the
				// missing list, then reported as false.
				Log.Info("Permission request from " + source + " cancelled: " + string.Join(",", missing));
				return false;
			}
		}

		public Task<bool> HasPermission(SocialNetworkPermission permission)
		{
			return _facebook.HasPermission(ToFacebook(permission));
		}

		/// <summary>
		/// Maps the three named permissions; any other value maps to the Facebook publish
		/// permission.
		/// </summary>
		private static string ToFacebook(SocialNetworkPermission permission)
		{
			switch (permission)
			{
				case SocialNetworkPermission.Email:
					return FbPermissions.Email;
				case SocialNetworkPermission.Friends:
					return FbPermissions.Friends;
				case SocialNetworkPermission.UserLikes:
					return FbPermissions.Likes;
				default:
					return FbPermissions.Publish;
			}
		}
	}
}
