/*
 * Sets the lazy free-spin and gift-spin animations for Soaring Spins. Transitions into a request
 * build a start-respin plan, with excluded reels taken from the current response. Transitions that
 * stop free, begin-free or gift spins go through BuildRespinStopAction, with excluded reels from
 * the previous response. Free spins use the free-spin config, gift spins the gift config, and
 * begin-free stops use the regular config and sound.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game296.Animations
{
    internal class SoaringSpinsFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        protected override void OnInitialize()
        {
            // Base initialization runs before these transitions are set.
            base.OnInitialize();
            var sm = GameEnvironment.GameStateMachine;
            var sapb = GameEnvironment.GetActionPlanBuilder<SoaringSpinsActionPlanBuilder>();
            sm.FreeSpinToMakeRequest.SetLazyAnimation(
                () => 
                    sapb.BuildStartBonusRespinPlan(GameEnvironment.GameConfig.FreeSpinConfig,
                        GameEnvironment.FreeSpinSoundModel,
                        GameEnvironment.GameConfig.AnticipationConfig,
                        SoaringSpinsUtils.GetExcludedReels(sm.MakeRequest.CurrentResponse, Params.SlotColumns)));
            sm.MakeRequestToStopFreeSpin.SetLazyAnimation(
                (SpinResponseEx c, SpinResponseEx p) =>
                {
                    // FreeSpinWasNotInterrupted gets the current and previous responses; when it
                    // returns false, the stop uses the regular config and sound instead of the
                    // free-spin ones.
                    return FreeSpinWasNotInterrupted(c, p)
                        ? BuildRespinStopAction(c, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel)
                        : BuildRespinStopAction(c, GetRegularSpinConfig(), GetRegularSoundModel());
                });
            sm.MakeRequestToStopBeginFreeSpin.SetLazyAnimation(
                (SpinResponseEx r) => 
                    BuildRespinStopAction(r, GetRegularSpinConfig(), GetRegularSoundModel()));
            sm.MakeRequestToStopGift.SetLazyAnimation(
                (SpinResponseEx r) =>
                    BuildRespinStopAction(r, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel));
            // Gift spins start with the gift config but the free-spin sound model, the same
            // pairing as the gift stop.
            sm.GiftSpinToMakeRequest.SetLazyAnimation(
                () =>
                    sapb.BuildStartBonusRespinPlan(GameEnvironment.GameConfig.GiftSpinConfig,
                        GameEnvironment.FreeSpinSoundModel,
                        GameEnvironment.GameConfig.AnticipationConfig,
                        SoaringSpinsUtils.GetExcludedReels(sm.MakeRequest.CurrentResponse, Params.SlotColumns)));
        }

        /// <summary>
        /// Shared by all three stop transitions, which differ only in config and sound model. The
        /// action plan builder is fetched on each call, and the excluded reels come from the state
        /// machine's previous response at build time.
        /// </summary>
        private AbstractIntervalAction BuildRespinStopAction(SpinResponseEx r, ISpinConfig spinConfig,
            IReelSoundModel soundModel)
        {
            var sapb = GameEnvironment.GetActionPlanBuilder<SoaringSpinsActionPlanBuilder>();
            return sapb.BuildStopBonusRespinPlan(r.WinLines, r.ViewReels,
                GameEnvironment.GameConfig.AnticipationConfig, spinConfig, soundModel,
                r.RespinCount, SoaringSpinsUtils.GetExcludedReels(GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns));
        }
    }
}
