/*
 * A roulette variant of the SicBo component that changes only what happens when the automatic show
 * or close finishes. It skips any pending action and clears the reference. It re-enables the
 * button only after a regular spin.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.SicBo;

namespace BRITEVEX.Machines.Slots.Components.Roulette
{
	public class RouletteComponent : SicBoComponent
	{
		public RouletteComponent(IReelStateProvider reelStateProvider, global::EventBus.IEventBusPublisher publisher, global::EventBus.IEventBusSubscriber eventBusSubscriber) : base(reelStateProvider, publisher, eventBusSubscriber)
		{
		}

		protected override void OnAutoShowOrCloseSicBoFinished()
		{
			if (ActionSkipForAutoShowSicbo != null)
			{
				ActionSkipForAutoShowSicbo.Skip = true;
			}
			
			ActionSkipForAutoShowSicbo = null;
			
			if (CurrentResponse.Spin.WasRegularSpin)
			{
				ForceEnableButton();
			}
		}
	}
}
