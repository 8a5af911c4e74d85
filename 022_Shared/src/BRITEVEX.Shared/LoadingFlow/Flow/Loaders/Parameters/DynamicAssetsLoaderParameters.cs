/*
 * Collects dynamic asset keys into two lists: one for ordinary cache updates and one for forced
 * updates, chosen by the forceUpdate flag. Keys are not deduplicated, and AddAssetKeys with a null
 * sequence throws from AddRange.
 */
#region using

using System.Collections.Generic;
using Linq.Extras;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters
{
	public class DynamicAssetsLoaderParameters : ILoaderParameters
	{
		public List< string > AssetKeys { get; }

		public List< string > AssetKeysWithForceUpdate { get; }

		/// <summary>
		/// Empty only when both lists are empty; for example, one forced key and no ordinary keys
		/// gives false.
		/// </summary>
		public bool IsEmpty => AssetKeys.IsNullOrEmpty() && AssetKeysWithForceUpdate.IsNullOrEmpty();

		#region .ctor

		public DynamicAssetsLoaderParameters()
		{
			AssetKeys = new List< string >();
			AssetKeysWithForceUpdate = new List< string >();
		}

		#endregion

		public DynamicAssetsLoaderParameters AddAssetKey( string assetKey, bool forceUpdate = false )
		{
			if ( forceUpdate )
			{
				AssetKeysWithForceUpdate.Add( assetKey );
			}
			else
			{
				AssetKeys.Add( assetKey );
			}

			return this;
		}

		public DynamicAssetsLoaderParameters AddAssetKeys( IEnumerable< string > assetKeys, bool forceUpdate = false )
		{
			if ( forceUpdate )
			{
				AssetKeysWithForceUpdate.AddRange( assetKeys );
			}
			else
			{
				AssetKeys.AddRange( assetKeys );
			}

			return this;
		}
	}
}
