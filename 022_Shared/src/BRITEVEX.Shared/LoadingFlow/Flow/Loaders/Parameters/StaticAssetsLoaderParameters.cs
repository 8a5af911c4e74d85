/*
 * Carries a single asset tag; a null or empty tag makes the parameters empty, so
 * StaticAssetsLoader rejects them.
 */
using Linq.Extras;

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters
{
	public class StaticAssetsLoaderParameters : ILoaderParameters
	{
		public string AssetTag { get; private set; }

		public bool IsEmpty => AssetTag.IsNullOrEmpty();

		public StaticAssetsLoaderParameters WithAssetTag( string assetTag )
		{
			AssetTag = assetTag;

			return this;
		}
	}
}
