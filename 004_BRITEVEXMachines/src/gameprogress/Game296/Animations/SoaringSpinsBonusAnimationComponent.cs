/*
 * Registers the lazy animation for the transition from the bonus request to stopping the bonus,
 * after base initialization. When that transition fires, the lambda builds a stop-respin plan from
 * the response's win lines, view reels and respin count, using the regular spin config and sound.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game296.Animations
{
    internal class SoaringSpinsBonusAnimationComponent : BonusAnimationComponent
    {
        protected override void OnInitialize()
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SoaringSpinsActionPlanBuilder>();
            var sm = GameEnvironment.GameStateMachine;
            base.OnInitialize();
            sm.MakeRequestToStopBonus.SetLazyAnimation(
                (SpinResponseEx r) =>
                {
                    // sm.MakeRequest.PreviousResponse is read when the plan is built, not when it
                    // is registered, so the excluded reels come from the response held at
                    // transition time.
                    return sapb.BuildStopBonusRespinPlan(r.WinLines, r.ViewReels,
                        GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel(),
                        r.RespinCount, SoaringSpinsUtils.GetExcludedReels(sm.MakeRequest.PreviousResponse, Params.SlotColumns));
                });
        }
    }
}
