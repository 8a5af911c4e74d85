/*
 * Chooses what to preload before this game's bonus. A restored bonus loads nothing; otherwise
 * there is one MinigameResourceLoader per configured round, taking at most the first two.
 */
using Evtero;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.Common;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game44
{
	public class TempleRushBonusPreloaderStrategy : BonusXmlPreloaderStrategy
	{
		public TempleRushBonusPreloaderStrategy(int gameId, bool isRestored, SpinResponseEx spinResponse,
			ExecutionStrategies executionStrategies,
			MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
			: base(gameId, isRestored, spinResponse, executionStrategies, machinesExecutionStrategies, resourceManager)
		{
		}

		protected override IResourceLoader[] GetComponents(bool isRestored)
		{
			if (isRestored) return new IResourceLoader[0];

			var rounds = _configuration.Rounds.Take(2).ToArray();
			// With fewer than two rounds, fewer loaders are returned; OfType only turns the
			// loaders into an IResourceLoader array.
			return rounds.Select(r => new MinigameResourceLoader(r.Scene)).OfType<IResourceLoader>().ToArray();
		}
	}
}
