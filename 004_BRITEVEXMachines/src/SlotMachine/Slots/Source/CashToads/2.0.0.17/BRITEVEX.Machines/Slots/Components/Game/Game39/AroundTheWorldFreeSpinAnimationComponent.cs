/*
 * Chooses the gift free-spin animation. When the response's user bet is flagged as scatter, it
 * builds the scatter win-line animation with the gift-spin and anticipation configs and the
 * free-spin sound model. Otherwise the base FreespinAnimationComponent builds it.
 */
using Evtero.Actions;
using NewMinigameEngine.Subgames.Network.SpinController.IN;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Infra.Characters;
using BRITEVEX.Machines.Slots.Components.Infra.SpinController;
using BRITEVEX.Machines.Slots.Components.Infra.States;
using BRITEVEX.Machines.Slots.Components.WorldBosses;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game39
{
	class AroundTheWorldFreeSpinAnimationComponent : Components.Animations.FreespinAnimationComponent
	{
		protected override AbstractIntervalAction CreateGiftFreeSpinAnimation( BaseActionPlanBuilder apb
		                                                                     , SpinResponseEx response )
		{
			// AsOre gives the view of the response whose user_bet holds the is_scatter flag.
			var spinResponse = response.AsOre();
			if( spinResponse.user_bet.is_scatter )
				return apb.BuildScatterLineAnimation( response.WinLines
				                                    , response.ViewReels
				                                    , GameEnvironment.GameConfig.GiftSpinConfig
				                                    , GameEnvironment.GameConfig.AnticipationConfig
				                                    , GameEnvironment.FreeSpinSoundModel );

			// Bets not flagged as scatter keep the base behaviour.
			return base.CreateGiftFreeSpinAnimation( apb, response );
		}
	}
}
