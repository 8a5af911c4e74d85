/*
 * Installs the wizard game's action plan builder into the game environment when the component
 * initializes, handing it the shared gift icon component and slot state.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
	internal class WizardOfLuckActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		private readonly WizardOfLuckGiftIconComponent _giftIconComponent;

		public WizardOfLuckActionPlanBuilderComponent(WizardOfLuckGiftIconComponent giftIconComponent)
		{
			_giftIconComponent = giftIconComponent;
		}

		protected override void OnInitialize()
		{
			// Overwrites the environment's builder, passing an empty animation name and a wild
			// enumerator sized by Params.WildSize.
			GameEnvironment.ActionPlanBuilder = new WizardOfLuckActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize), _giftIconComponent, GameEnvironment.SlotState);
		}
	}
}
