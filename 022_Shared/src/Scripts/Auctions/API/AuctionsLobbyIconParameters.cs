/*
 * Immutable parameters for the auctions lobby icon: an expiration time, plus an asset id and an
 * asset key.
 */
using System;

namespace BRITEVEX.Auctions.API
{
	public class AuctionsLobbyIconParameters
	{
		public readonly DateTime Expiration;
		public readonly string AssetId;
		public readonly string AssetKey;

		public AuctionsLobbyIconParameters(DateTime expiration, string assetId, string assetKey)
		{
			Expiration = expiration;
			AssetId = assetId;
			AssetKey = assetKey;
		}
	}
}
