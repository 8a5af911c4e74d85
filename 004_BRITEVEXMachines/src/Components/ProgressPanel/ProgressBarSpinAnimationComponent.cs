/*
 * Puts a progress-bar animation in front of the normal line-win animation, for both regular and
 * auto spins. The bar animation comes from the progress panel component passed to the constructor.
 * The sound model factory is called once here for the bar, and the same factory is also passed on
 * to the base animation.
 */
using System;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal class ProgressBarSpinAnimationComponent : RegularSpinAnimationComponent
	{
		private readonly ProgressPanelComponent _progressPanelComponent;

		public ProgressBarSpinAnimationComponent(ProgressPanelComponent progressPanelComponent)
		{
			_progressPanelComponent = progressPanelComponent;
		}

		protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
		{
			// The progress bar animation is the first child of a SeriesAction, and the base line
			// animation is the second.
			return new SeriesAction(
				_progressPanelComponent.CreateProgressBarAnimation(response, soundModelFactory()),
				base.CreateLineAnimation(apb, response, soundModelFactory));
		}

		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
		{
			// The auto-spin path uses SequenceAction instead of SeriesAction, with the same two
			// children in the same order.
			return new SequenceAction(
				_progressPanelComponent.CreateProgressBarAnimation(response, soundModelFactory()),
				base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory));
		}
	}
}
