/*
 * Produces avatar image URIs through the social network's avatar feature, falling back to a stub
 * that returns an empty string when the feature is absent. The Size overloads forward width and
 * height, and current-user calls take the id from the profile provider.
 */
using Evtero;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Contracts.SocialNetwork;
using SocialNetwork;
using ISocialNetwork = SocialNetwork.ISocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.Common
{
	public class UserAvatarProvider : IUserAvatarProvider
	{
		private readonly ISocialNetwork _socialNetwork;
		private readonly ISocialNetworkProfileProvider _snProvider;

		public UserAvatarProvider( ISocialNetwork socialNetwork, ISocialNetworkProfileProvider snProvider )
		{
			_socialNetwork = socialNetwork;
			_snProvider = snProvider;
		}

		public string GetUserAvatarUri( string userId, Size size )
		{
			return GetUserAvatarUri( userId, size.Width, size.Height );
		}

		public string GetUserAvatarUri( string userId, int width, int height )
		{
			// The feature is looked up again on every call, so its availability is never cached.
			return GetUserAvatarUriDelegateOrStub().Invoke( userId, width, height );
		}

		public string GetCurrentUserAvatarUri( int width, int height )
		{
			// Without a profile this returns an empty string instead of doing a lookup.
			if( _snProvider.NetworkProfile == null )
				return string.Empty;
			
			string id = _snProvider.NetworkProfile.Id;
			return GetUserAvatarUri( id, width, height );
		}

		public string GetCurrentUserAvatarUri( Size size )
		{
			return GetCurrentUserAvatarUri( size.Width, size.Height );
		}

		public UserAvatarUriDelegate GetUserAvatarUriDelegateOrStub()
		{
			IUserAvatarFeature feature;
			if( _socialNetwork.TryGetFeature( out feature ) )
				return feature.GetUserAvatarUriDelegate;

			return StubDelegate;
		}

		private static string StubDelegate( string id, int width, int height )
		{
			return string.Empty;
		}
	}
}
