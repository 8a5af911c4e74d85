/*
 * Puts the progress-panel animation in front of the base line animations, for both regular spins
 * and auto-spins. The sound model factory is invoked once for the progress bar while the plan is
 * built, and the base animation receives the same factory.
 */
using System;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels
{
    class PeterPanProgressBarSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly PeterPanProgressPanelComponent _progressPanelComponent;

        public PeterPanProgressBarSpinAnimationComponent(PeterPanProgressPanelComponent progressPanelComponent)
        {
            _progressPanelComponent = progressPanelComponent;
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            // The progress bar is built first, so it plays before the win lines; regular spins
            // combine the two with SeriesAction and auto-spins with SequenceAction.
            return new SeriesAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, soundModelFactory.Invoke()),
                base.CreateLineAnimation(apb, response, soundModelFactory));

        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            return new SequenceAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, soundModelFactory.Invoke()),
                base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory));
        }

       
    }
}
