/*
 * Loads a tagged group of static remote assets. It accepts only StaticAssetsLoaderParameters with
 * a non-empty tag, requests that tag through the remote assets handler and waits for it.
 */
#region using

using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader
{
	public class StaticAssetsLoader : ILoader
	{
		#region .ctor

		private readonly IRemoteAssetsHandler _assetsHandler;

		public StaticAssetsLoader( IRemoteAssetsHandler assetsHandler )
		{
			_assetsHandler = assetsHandler;
		}

		#endregion

		public bool CanLoad( ILoaderParameters parameters )
		{
			return parameters is StaticAssetsLoaderParameters && !parameters.IsEmpty;
		}

		public async Task<bool> Load( ILoaderParameters parameters, CancellationToken token )
		{
			// The cast relies on CanLoad having accepted the parameters first.
			var concreteParams = ( StaticAssetsLoaderParameters ) parameters;

			var result = await _assetsHandler.RequestAndWait( concreteParams.AssetTag, token );
			// Success needs both a true handler result and an uncancelled token.
			return result && !token.IsCancellationRequested;
		}
	}
}
