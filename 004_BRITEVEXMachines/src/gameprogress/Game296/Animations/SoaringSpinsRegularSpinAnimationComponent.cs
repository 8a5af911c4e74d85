/*
 * Sets the regular-spin start and stop animations to Soaring Spins respin plans. Leaving idle
 * builds a start plan with the regular config, sound and anticipation, excluding reels computed
 * from the current response. Stopping builds a stop plan from the response's win lines, view reels
 * and respin count, excluding reels from the previous response. The move from stop back to regular
 * spin plays the line animation only when RespinUtils reports a respin.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Sound;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game296.Animations
{
    internal class SoaringSpinsRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SoaringSpinsActionPlanBuilder>();
            // Excluded reels are computed when the transition runs, so they reflect the response
            // held at that moment.
            sm.IdleToMakeRequest.SetLazyAnimation(
                () =>
                {
                    return sapb.BuildStartBonusRespinPlan(GetRegularSpinConfig(), GetRegularSoundModel(),
                        GameEnvironment.GameConfig.AnticipationConfig,
                        SoaringSpinsUtils.GetExcludedReels(sm.MakeRequest.CurrentResponse, Params.SlotColumns));
                });
            sm.StopToRegularSpin.SetLazyAnimation(
                (SpinResponseEx r) =>
                {
                    // Without a respin the transition gets an EmptyAction instead of a line
                    // animation.
                    return RespinUtils.IsRespin(r) 
                        ? sapb.BuildFreeSpinsLineAnimation(r.WinLines, r.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel()) 
                        : new EmptyAction();
                });
        }

        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SoaringSpinsActionPlanBuilder>();
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(
                (SpinResponseEx r) =>
                {
                    // The respin count and the previous response's excluded reels are both passed,
                    // the same as in the bonus and free-spin stop plans.
                    return sapb.BuildStopBonusRespinPlan(r.WinLines, r.ViewReels,
                        GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel(), r.RespinCount, SoaringSpinsUtils.GetExcludedReels
                        (sm.MakeRequest.PreviousResponse, Params.SlotColumns));
                });
        }
    }
}
