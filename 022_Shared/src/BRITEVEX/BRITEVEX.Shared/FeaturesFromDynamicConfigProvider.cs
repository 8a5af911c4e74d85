/*
 * Decides once, at construction, which features are on, using two feature filters and boolean
 * dynamic config keys. Later queries are answered from that fixed set, so config changes after
 * construction are not seen.
 */
using System.Collections.Generic;
using DynamicConfig;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.OneConnect.Service;
using BRITEVEX.Shared.UserService.Service;

namespace BRITEVEX.Shared
{
	public class FeaturesFromDynamicConfigProvider : IFeaturesFromDynamicConfigProvider
	{
		private readonly HashSet<FeaturesFromDynamicConfig> _featureSet = new HashSet<FeaturesFromDynamicConfig>();

		public FeaturesFromDynamicConfigProvider(OneConnectFeatureFilter oneConnectFeatureFilter, UserServiceFeatureFilter userServiceFeatureFilter, IDynamicConfig dynamicConfig)
		{
			if (oneConnectFeatureFilter.IsFeatureEnabled)
			{
				_featureSet.Add(FeaturesFromDynamicConfig.OneConnect);
			}

			// The full-implementation and auth-only user service variants exclude each other, and
			// Apple sign-in is checked only under the user service filter; with that filter off,
			// none of the three is added.
			if (userServiceFeatureFilter.IsFeatureEnabled)
			{
				if (dynamicConfig.Get<bool>("user_service:full_implementation_enabled"))
				{
					_featureSet.Add(FeaturesFromDynamicConfig.UserServiceWithFullImplementation);
				}
				else
				{
					_featureSet.Add(FeaturesFromDynamicConfig.UserServiceForAuth);
				}


				if (dynamicConfig.Get<bool>("social_networks:applesignin_enabled"))
				{
					_featureSet.Add(FeaturesFromDynamicConfig.AppleSignIn);
				}
			}

			// Each social network flag is read independently of both filters; for example,
			// facebook_enabled set to true with the user service filter off still enables
			// Facebook.
			if (dynamicConfig.Get<bool>("social_networks:facebook_enabled"))
			{
				_featureSet.Add(FeaturesFromDynamicConfig.Facebook);
			}

			if (dynamicConfig.Get<bool>("social_networks:mailru_enabled"))
			{
				_featureSet.Add(FeaturesFromDynamicConfig.Mailru);
			}

			if (dynamicConfig.Get<bool>("social_networks:odnaklassniki_enabled"))
			{
				_featureSet.Add(FeaturesFromDynamicConfig.Odnoklassniki);
			}

			if (dynamicConfig.Get<bool>("social_networks:vkontakte_enabled"))
			{
				_featureSet.Add(FeaturesFromDynamicConfig.Vkontakte);
			}
		}

		public bool IsFeatureEnabled(FeaturesFromDynamicConfig featuresFromDynamicConfig)
		{
			return _featureSet.Contains(featuresFromDynamicConfig);
		}
	}
}
