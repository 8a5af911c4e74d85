/*
 * Sends the fields of the social-network profile to the user info API. It returns early when there
 * is no network profile or no user info result. An AppException from the API call is logged as a
 * warning and swallowed, while other exceptions propagate out of Execute.
 */
using System.Linq;
using System.Threading.Tasks;
using Core;
using DynamicConfig;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Login.API.Extender;
using BRITEVEX.Shared.API;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class UpdateUserInfoExtender : TaskResultNodeBase, IUpdateUserInfoExtender
	{
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UpdateUserInfoExtender));
        
		private readonly IUpdateUserInfoApi _updateUserInfoApi;
		private readonly IDynamicConfig _dynamicConfig;
		private readonly ISocialNetworkProfileProvider _profileProvider;

		public UpdateUserInfoExtender(IUpdateUserInfoApi updateUserInfoApi, 
			                          IDynamicConfig dynamicConfig,
			                          ISocialNetworkProfileProvider profileProvider)
		{
			_updateUserInfoApi = updateUserInfoApi;
			_dynamicConfig = dynamicConfig;
			_profileProvider = profileProvider;
		}

		public override async Task Execute()
		{
			var userInfo = GetResult(RepositoryNames.UserInfo) as IUserInfoProvider;
			await UpdateUserInfo(userInfo);
		}

		private async Task UpdateUserInfo(IUserInfoProvider userInfoProvider)
		{
			var networkProfile = _profileProvider.NetworkProfile;

			// The network profile is checked first and outside the try block, so a missing profile
			// returns before any logging.
			if (networkProfile == null)
			{
				return;
			}
			
			try
			{
                // userInfoProvider is only used as a gate here; none of its values are sent.
                if (userInfoProvider == null)
                {
                    return;
                }

                Log.Debug(LogCategory.Application | LogCategory.Api | LogCategory.Update, "Updating user info.");

                // The liked flag is true when LikedPages contains the page id read from the config
                // key "social:facebook_page". Gender is sent as its integer value.
                // ConfigureAwait(false) means the rest of the method may continue on another
                // thread, and nothing after it depends on the context.
                await _updateUserInfoApi.UpdateUserInfo(networkProfile.FirstName, networkProfile.LastName,
					networkProfile.City, networkProfile.Country, networkProfile.FriendsInAppCount,
					networkProfile.LikedPages.Contains(_dynamicConfig.Get<string>("social:facebook_page")), networkProfile.Email, (int)networkProfile.Gender)
					.ConfigureAwait(false);
			}
			catch (AppException ex)
			{
				Log.Warn(LogCategory.Application, "Failed to update user info.", ex);
			}
		}
	}
}
