/*
 * Load step for bakery special ingredients. When the segment feature flag for this is on, it sends
 * the "RequestSpecialIngredientsMachines" command to "SM.Arena" through the generic command proxy.
 * It then writes the returned machine ids onto the game session's games collection. If the flag is
 * off, or the reply is null or empty, the session is left unchanged.
 */
using System;
using System.Threading.Tasks;
using Linq.Extras;
using Evtero;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.EventBusExtensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class BakerySpecialIngredientsMachinesExtender : TaskResultNodeBase
	{
		private IFeatureProvider _featureProvider;
		private GameSession _gameSession;
		private GenericCommandProxy _commandProxy;

		public BakerySpecialIngredientsMachinesExtender(IFeatureProvider featureProvider, GameSession gameSession, GenericCommandProxy commandProxy)
		{
			_featureProvider = featureProvider;
			_gameSession = gameSession;
			_commandProxy = commandProxy;
		}

		public async override Task Execute()
		{
			await SetupSpecialMachines();
		}

		private async Task SetupSpecialMachines()
		{
			if (_featureProvider.IsSegmentIdEnabled(GameFeature.special_ingredients_for_bakery_on))
			{
				// The command takes no argument (Unit.Nothing) and returns an array of long ids.
				var specialBakeryGames = await _commandProxy.Execute<long[], Unit>("SM.Arena", "RequestSpecialIngredientsMachines", Unit.Nothing);
				if (!specialBakeryGames.IsNullOrEmpty())
				{
					_gameSession.Games.UpdateSpecialIngredientsGames(specialBakeryGames);
				}
			}
		}
	}
}
