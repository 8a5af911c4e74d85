/*
 * Connects the free-spin and gift-spin transitions of the game state machine to reel plans from
 * SecretUnicornActionPlanBuilder. It also wraps the base free-spin win animations. OnInitialize
 * registers lazy factories, so each plan is built only when its transition runs and reads the
 * responses held at that moment. Start plans use the current response for the respin count and the
 * excluded reels. Stop plans take excluded reels and added icons from the previous response. A
 * respin response replaces the win animation with a respin line animation; otherwise wins are
 * wrapped in the sound component's LowSound and HighSound calls.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Reel;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game304.Animations
{
    class SecretUnicornFreeSpinAnimationComponent : FreespinAnimationComponent
    {
		/// <summary>
		/// Comes in through the constructor and is used only by BuildBaseFreeSpinAnimAction to
		/// bracket win animations.
		/// </summary>
		readonly SecretUnicornFreeSpinsSoundComponent _soundComponent;

        public SecretUnicornFreeSpinAnimationComponent(SecretUnicornFreeSpinsSoundComponent soundComponent)
        {
			_soundComponent = soundComponent;
		}

        protected override void OnInitialize()
        {
            base.OnInitialize();

            var stateMachine = GameEnvironment.GameStateMachine;

            // Free and gift starts share one builder and differ only in the spin config passed in.
            stateMachine.FreeSpinToMakeRequest.SetLazyAnimation(() => BuildStartSpinPlan(GameEnvironment.GameConfig.FreeSpinConfig));
            stateMachine.GiftSpinToMakeRequest.SetLazyAnimation(() => BuildStartSpinPlan(GameEnvironment.GameConfig.GiftSpinConfig));

            // When FreeSpinWasNotInterrupted returns false, the stop uses the regular spin config
            // and sound model instead of the free-spin ones.
            stateMachine.MakeRequestToStopFreeSpin.SetLazyAnimation(
                (c, p) => FreeSpinWasNotInterrupted(c, p)
                              ? BuildStopSpinPlan(c, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel)
                              : BuildStopSpinPlan(c, GetRegularSpinConfig(), GetRegularSoundModel()));

            // The stop that begins free spins still lands with regular settings.
            stateMachine.MakeRequestToStopBeginFreeSpin.SetLazyAnimation(r => BuildStopSpinPlan(r, GetRegularSpinConfig(), GetRegularSoundModel()));

            // Gift stops pair the gift config with the free-spin sound model.
            stateMachine.MakeRequestToStopGift.SetLazyAnimation(r => BuildStopSpinPlan(r, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel));
        }

        /// <summary>
        /// The sound model is the free-spin one for both the free and gift configs; excluded reels
        /// are computed from the current response and the grid size.
        /// </summary>
        AbstractIntervalAction BuildStartSpinPlan(ISpinConfig spinConfig)
        {
            var stateMachine = GameEnvironment.GameStateMachine;
            var stackedPlanBuilder = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();

            return stackedPlanBuilder.BuildStartSpinPlan(
                spinConfig,
                GameEnvironment.FreeSpinSoundModel,
                GameEnvironment.GameConfig.AnticipationConfig,
                stateMachine.MakeRequest.CurrentResponse.RespinCount,
                SecretUnicornUtils.GetExcludedReels(stateMachine.MakeRequest.CurrentResponse, Params.SlotColumns, Params.SlotRows));
        }

        /// <summary>
        /// The reels land on r.ViewReels. Excluded reels and added icons are computed against the
        /// previous response, and added icons are requested with the flag false, while the respin
        /// animations pass true.
        /// </summary>
        AbstractIntervalAction BuildStopSpinPlan(SpinResponseEx r, ISpinConfig spinConfig, ReelsEngine.IReelSoundModel soundModel)
        {
            var stackedPlanBuilder = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();
            return stackedPlanBuilder.BuildStopSpinPlan(
                r.ViewReels,
                GameEnvironment.GameConfig.AnticipationConfig,
                spinConfig,
                soundModel,
                SecretUnicornUtils.GetExcludedReels(GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns, Params.SlotRows),
                SecretUnicornUtils.GetAddedIconsParams(r, GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns, false),
                r.IsRespin());
        }

        /// <summary>
        /// Routes the base win animation through CreateRespinAnimation.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return CreateRespinAnimation(response, base.CreateFreeSpinAnimation(apb, response));
        }

        /// <summary>
        /// Gift free spins follow the same respin routing as ordinary free spins.
        /// </summary>
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return CreateRespinAnimation(response, base.CreateGiftFreeSpinAnimation(apb, response));
        }

        /// <summary>
        /// When the response is a respin, baseAnim is dropped and the respin line animation is
        /// returned in its place.
        /// </summary>
        AbstractIntervalAction CreateRespinAnimation(SpinResponseEx response, AbstractIntervalAction baseAnim)
        {
            var stackedPlanBuilder = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();

            if (!response.IsRespin())
                return BuildBaseFreeSpinAnimAction(response, baseAnim);
            
            return stackedPlanBuilder.RespinAnimator.BuildRespinLineAnimation(
                                            response.ViewReels,
                                            response.RestoredIconsIndexes,
                                            SecretUnicornUtils.GetAddedIconsParams(response, GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse, Params.SlotColumns, true),
                                            Params.SlotRows);
        }

        AbstractIntervalAction BuildBaseFreeSpinAnimAction(SpinResponseEx response, AbstractIntervalAction baseAnim)
        {
            // If there are no win lines, the base animation is returned as it is and no sound
            // calls are added.
            if (response.WinLines.Count == 0)
                return baseAnim;

            // The order is LowSound, then the base win animation, then HighSound.
            return new SequenceAction(
                new FuncAction(() => _soundComponent.LowSound(), true),
                baseAnim,
                new FuncAction(() => _soundComponent.HighSound(), true)
            );
        }
    }
}
