/*
 * Extends the stop-free-spins animation so the sticky-wild activation for the current reels plays
 * first and the base stop animation plays after it, in sequence.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game317
{
	internal class WitchyWinsFreespinAnimationComponent : FreespinAnimationComponent
	{
		private readonly WitchyWinsStickyWildComponent _stickyWildComponent;
		public WitchyWinsFreespinAnimationComponent(WitchyWinsStickyWildComponent stickyWildComponent)
		{
			_stickyWildComponent = stickyWildComponent;
		}

		protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
		{
			// StickyWildActivator is only set in the sticky wild component's OnInitialize, so that
			// component must be initialized before this transition is built.
			return new SequenceAction(
				_stickyWildComponent.StickyWildActivator.ActivateWildAnimation(current.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig),
				base.MakeRequestToStopFreeSpinsAnimation(apb, current, previous)
				);
		}
	}
}
