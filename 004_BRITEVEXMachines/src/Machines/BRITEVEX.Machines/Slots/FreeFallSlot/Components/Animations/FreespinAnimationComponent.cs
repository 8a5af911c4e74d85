/*
 * Sets up the animations of a free-fall slot's free spin and gift spin flow, and turns the cheat
 * area on and off around free spins. At initialisation, each transition between free or gift spins
 * and respins gets a lazy animation built from the response when the transition fires. A respin
 * exit plays a bang animation that compares the previous respin response with the new view reels.
 * The event subscriptions made in OnStart are removed in OnStop.
 */
using Evtero;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations
{
    internal class FreespinAnimationComponent : Slots.Components.Animations.FreespinAnimationComponent
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;

        public FreespinAnimationComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // StateMachine must be a FreeFallGameStateMachine<SpinResponseEx>. Otherwise jsm is
            // null and the next line throws.
            var jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            var japb = GameEnvironment.GetActionPlanBuilder<FreeFallActionPlanBuilder>();
            jsm.FreeSpinToRespin.SetLazyAnimation(r =>
                japb.BuildFreeSpinsLineAnimation(r.WinLines, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig,  GameEnvironment.RegularSpinSoundModel));
            // The previous respin response is read when the animation is built, so it must hold
            // the respin result that led to this transition.
            jsm.RespinToFreeSpin.SetLazyAnimation(r =>
                japb.BuildBangAnimation(jsm.Respin.PreviousResponse.WinLines, jsm.Respin.PreviousResponse.ViewReels, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.RegularSpinSoundModel));

            jsm.RespinToStop.SetLazyAnimation(r =>
                japb.BuildBangAnimation(jsm.Respin.PreviousResponse.WinLines, jsm.Respin.PreviousResponse.ViewReels, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.RegularSpinSoundModel));

            // The gift spin transitions use FreeSpinSoundModel, while the free spin transitions
            // above use RegularSpinSoundModel.
            jsm.GiftSpinToRespin.SetLazyAnimation(r =>
                japb.BuildFreeSpinsLineAnimation(r.WinLines, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel));
            jsm.RespinToGiftSpin.SetLazyAnimation(r =>
                japb.BuildBangAnimation(jsm.Respin.PreviousResponse.WinLines, jsm.Respin.PreviousResponse.ViewReels, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel));
        }

        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.BeforeStopFreeSpins += OnEndFreeSpins;
        }

        protected override void OnStop()
        {
            base.OnStop();

            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.BeforeStopFreeSpins -= OnEndFreeSpins;
        }

        /// <summary>
        /// A winning spin adds no extra action here. A spin with no win waits for NoWinDelay from
        /// the free spin config.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return response.WinLines.Count != 0
                ? new EmptyAction()
                : ActionPlans.Delay(GameEnvironment.GameConfig.FreeSpinConfig.NoWinDelay);
        }

        /// <summary>
        /// Gift spins get exactly the same animation as regular free spins.
        /// </summary>
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return CreateFreeSpinAnimation(apb, response);
        }

        private void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        private void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }
    }
}
