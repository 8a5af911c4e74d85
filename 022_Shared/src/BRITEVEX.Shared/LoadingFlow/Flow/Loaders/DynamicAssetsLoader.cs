/*
 * Loads dynamic assets for non-empty DynamicAssetsLoaderParameters only. It starts a cache update
 * for the ordinary keys and a forced cache update for the force-update keys, and runs both at
 * once. The token is checked only after both finish, and the result is true unless it was
 * cancelled by then.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;
using Linq.Extras;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader
{
	public class DynamicAssetsLoader : ILoader
	{
		#region .ctor

		private readonly IDynamicAssetsService _dynamicAssetsService;

		public DynamicAssetsLoader( IDynamicAssetsService dynamicAssetsService )
		{
			_dynamicAssetsService = dynamicAssetsService;
		}

		#endregion

		public bool CanLoad( ILoaderParameters parameters )
		{
			return parameters is DynamicAssetsLoaderParameters && !parameters.IsEmpty;
		}

		public async Task<bool> Load( ILoaderParameters parameters, CancellationToken token )
		{
			// The cast relies on CanLoad being checked first; any other parameter type throws
			// InvalidCastException.
			var concreteParams = ( DynamicAssetsLoaderParameters ) parameters;
			var requests = new List<Task>();

			if ( !concreteParams.AssetKeys.IsNullOrEmpty() )
			{
				requests.Add( LoadAssets( concreteParams.AssetKeys, false ) );
			}

			if ( !concreteParams.AssetKeysWithForceUpdate.IsNullOrEmpty() )
			{
				requests.Add( LoadAssets( concreteParams.AssetKeysWithForceUpdate, true ) );
			}

			// A fault in either request is rethrown here rather than returned as false.
			await Task.WhenAll( requests );

			return !token.IsCancellationRequested;
		}

		private Task LoadAssets( IEnumerable<string> assetKeys, bool forceUpdate )
		{
			// ToArray snapshots the keys, so keys added to the lists after this call are not sent.
			return forceUpdate == false
				? _dynamicAssetsService.UpdateAssetsCacheIfNeeded( assetKeys.ToArray() )
				: _dynamicAssetsService.UpdateAssetsCache( assetKeys.ToArray() );
		}
	}
}
