/*
 * Holds social profile data together with an avatar lookup. GetAvatarUri passes the stored Id and
 * the requested width and height to the delegate given at construction.
 */
using Evtero;
using Evtero.Content;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Misc;

namespace SYDENOR.Common.SocialNetwork
{
	public class SocialNetworkUserInfo
	{
		private readonly UserAvatarUriDelegate _avatarUriFunc;

		public string FirstName;
		public string LastName;
		public string Email;
		public string Id;
		public string AccessToken;
		public string Country;
		public string City;
		public int GameFriendsCount;
		public string[] LikedPages;
		public Gender Gender;

		public SocialNetworkUserInfo(UserAvatarUriDelegate avatarUriFunc)
		{
			_avatarUriFunc = avatarUriFunc;
		}

		/// <summary>
		/// Id is read when this is called, not captured in the constructor, so it must be set
		/// before the call.
		/// </summary>
		public string GetAvatarUri(Size size)
		{
			return _avatarUriFunc.Invoke(Id, size.Width, size.Height);
		}
	}
}
