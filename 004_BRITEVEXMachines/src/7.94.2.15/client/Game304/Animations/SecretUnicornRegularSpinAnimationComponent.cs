/*
 * Sets up regular-spin animations through SecretUnicornActionPlanBuilder: the start plan, the stop
 * plan and the animation played on the transition from stop back to regular spin. Each is
 * registered as a lazy factory, so response data is read when its transition runs. It follows the
 * free-spin component but always uses the regular spin config and sound model.
 */
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game304.Animations
{
    class SecretUnicornRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            var sapb = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();
            GameEnvironment.GameStateMachine.StopToRegularSpin.SetLazyAnimation(
                r =>
                {
                    // Non-respin results play nothing extra on this transition.
                    if (!r.IsRespin())
                        return new EmptyAction();

                    // Restored icon indexes and added icons, computed against the previous
                    // response with the flag true, drive the respin line animation.
                    return sapb.RespinAnimator.BuildRespinLineAnimation(
                        r.ViewReels,
                        r.RestoredIconsIndexes,
                        SecretUnicornUtils.GetAddedIconsParams(r, GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns, true),
                        Params.SlotRows);
                });
        }

        /// <summary>
        /// The start plan reads the respin count and the excluded reels from the current response
        /// when the idle-to-request transition fires.
        /// </summary>
        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();
            sm.IdleToMakeRequest.SetLazyAnimation(
                () => sapb.BuildStartSpinPlan(
                    GetRegularSpinConfig(),
                    GetRegularSoundModel(),
                    GameEnvironment.GameConfig.AnticipationConfig,
                    sm.MakeRequest.CurrentResponse.RespinCount,
                    SecretUnicornUtils.GetExcludedReels(sm.MakeRequest.CurrentResponse, Params.SlotColumns, Params.SlotRows)));
        }

        /// <summary>
        /// Excluded reels and added icons come from the previous response, with the flag false for
        /// added icons, and r.IsRespin() tells the builder whether this stop is a respin.
        /// </summary>
        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(
                r => sapb.BuildStopSpinPlan(
					r.ViewReels,
                    GameEnvironment.GameConfig.AnticipationConfig,
                    GetRegularSpinConfig(),
                    GetRegularSoundModel(),
                    SecretUnicornUtils.GetExcludedReels(sm.MakeRequest.PreviousResponse, Params.SlotColumns, Params.SlotRows),
                    SecretUnicornUtils.GetAddedIconsParams(r, GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns, false),
                    r.IsRespin()));
        }
    }
}
