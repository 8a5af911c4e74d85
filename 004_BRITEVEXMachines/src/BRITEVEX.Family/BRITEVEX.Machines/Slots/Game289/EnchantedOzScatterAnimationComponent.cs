/*
 * Replaces the stop-to-scatter transition animation with a sequence built per spin response. The
 * emerald panel's add-emeralds action runs first, then the base builder's scatter line animation,
 * which uses the response's win lines and view reels, the regular spin config, the anticipation
 * config and the regular sound model.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzScatterAnimationComponent : ScatterAnimationComponent
	{
		private readonly EnchantedOzEmeraldPanelComponent _panelComponent;

		public EnchantedOzScatterAnimationComponent(EnchantedOzEmeraldPanelComponent panelComponent)
		{
			_panelComponent = panelComponent;
		}

		protected override void OnInitialize()
		{
			// The base setup runs first, and the stop-to-scatter animation is assigned after it.
			base.OnInitialize();
			BaseActionPlanBuilder actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
			GameEnvironment.GameStateMachine.StopToScatter.SetLazyAnimation(delegate(SpinResponseEx r)
			{
				return new SequenceAction(_panelComponent.BuildAddEmeraldsAction(r), actionPlanBuilder.BuildScatterLineAnimation(r.WinLines, r.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel()));
			});
		}
	}
}
