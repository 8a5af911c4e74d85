/*
 * Picks the game that unlocks at the next user level and passes it, with the IDs of the
 * non-embedded games still locked at the current level, to the remote resource manager for bundle
 * processing. Execute is async void, so callers cannot await its completion.
 */
using System.Linq;
using BRITEVEX.Games.API.Games;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Machines.Slots.Components
{
	public class DownloadUnlockedGameCommand
	{
		private readonly IGamesProvider _gamesProvider;
		private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;

		public DownloadUnlockedGameCommand(IGamesProvider gamesProvider,
			RemoteResourceManagerStrategy remoteResourceManagerStrategy)
		{
			_gamesProvider = gamesProvider;
			_remoteResourceManagerStrategy = remoteResourceManagerStrategy;
		}

		public async void Execute(int userLevel, LoyaltyStatus loyaltyStatus)
		{
			// The candidates are non-embedded games not unlocked at userLevel. The query is lazy
			// and runs again each time lockedGameIds is enumerated.
			var possiblyAvailableGames = _gamesProvider.GamesRepository.All.Where(g => !g.IsEmbedded && !g.IsUnlocked(userLevel));
			var lockedGameIds = possiblyAvailableGames.Select(r => r.GameId);
			// Only the first game unlocking at userLevel + 1 is taken, and only if it is in the
			// locked set and needs no app update. For example, at level 9 it searches the level-10
			// games.
			var game = _gamesProvider.GamesRepository.FindByUnlockLevel(userLevel + 1)
				.FirstOrDefault(g => lockedGameIds.Contains(g.GameId) && !g.AppUpdateRequired);
			if (game != null)
				await _remoteResourceManagerStrategy.ProcessNewUnlockedBundles(lockedGameIds, game);
		}
	}
}
