/*
 * Adds Tinkerbell wild animations to the regular spin transitions of the game state machine, on
 * top of the inherited progress-bar line animation. When a spin stops, the wild animation plays
 * before anticipation handling. When the next spin starts, wilds left over from the previous spin
 * are hidden while the reels start. Both animations are built lazily, when the transition fires,
 * so the activator exists by then.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanRegularSpinAnimationComponent : PeterPanProgressBarSpinAnimationComponent
    {
        private readonly PeterPanTinkerbellWildsAnimationComponent _tinkerbellWildsAnimationComponent;

        public PeterPanRegularSpinAnimationComponent(PeterPanTinkerbellWildsAnimationComponent tinkerbellWildsAnimationComponent,
            PeterPanProgressPanelComponent progressPanelComponent)
            : base(progressPanelComponent)
        {
            _tinkerbellWildsAnimationComponent = tinkerbellWildsAnimationComponent;
        }

        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // C# evaluates arguments left to right, so ActivateWildAnimation runs first and can
            // replace wild ids in r.ViewReels before the anticipation check is built from those
            // same lists.
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(r =>
                new SequenceAction(_tinkerbellWildsAnimationComponent.TinkerbellWildsAnimationActivator.ActivateWildAnimation(r.ViewReels, r.WinLines),
                apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig,
                        GetRegularSpinConfig(), GetRegularSoundModel())));
        }

        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // This runs in parallel, so hiding the old sticky wilds overlaps the reel start
            // instead of delaying it.
            sm.IdleToMakeRequest.SetLazyAnimation( ()=>
                new ParallelAction(_tinkerbellWildsAnimationComponent.TinkerbellWildsAnimationActivator.StopWildAnimation(),
                    apb.BuildStartSpinPlan(GetRegularSpinConfig(), GetRegularSoundModel(), GameEnvironment.GameConfig.AnticipationConfig))
                );
        }
    }
}
