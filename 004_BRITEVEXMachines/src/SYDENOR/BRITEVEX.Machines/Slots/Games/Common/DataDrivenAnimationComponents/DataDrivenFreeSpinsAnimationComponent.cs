/*
 * Connects the free-spin and gift parts of the game state machine to animation builders. During
 * initialization it sets enter actions on the BeginFreeSpins and EndOfFreeSpins states and
 * registers a builder delegate on each free-spin transition. The builders are passed as method
 * references, not built here. Each builder chains, in a fixed order, feature hooks from the base
 * class, the reel start or stop animation from ReelsAnimationBuilderComponent, sounds, and
 * win-line animations that FeaturesEventDto finds by name. Three transitions go to the optional
 * art engine and fall back to an empty action when no engine was given.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Common;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Events.MachineEvents;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenFreeSpinsAnimationComponent : DataDrivenAnimationComponentBase
    {
        public DataDrivenFreeSpinsAnimationComponent(MachinesEventAggregator machinesEventAggregator, ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, ArtEngineComponent artMainEngine = null)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
        }

        protected override void OnInitialize()
        {
            // Base initialization runs before any free-spin hook is assigned on the state machine.
            base.OnInitialize();

            var stateMachine = GameEnvironment.GameStateMachine;

            // Entering BeginFreeSpins only calls stateMachine.Resume through a FuncIntervalAction,
            // so this state has no animation of its own.
            stateMachine.BeginFreeSpins.EnterAction = new FuncIntervalAction(stateMachine.Resume, true);
            // GetClearLineAction is passed as a delegate to GCFriendlyLazyAction, so the
            // clear-lines action for the end of free spins is not created during initialization.
            stateMachine.EndOfFreeSpins.EnterAction = new GCFriendlyLazyAction(GetClearLineAction);

            stateMachine.MakeRequestToStopBeginFreeSpin.SetLazyAnimation(BuildMakeRequestToStopBeginFreeSpinAnimation);
            stateMachine.FreeSpinToMakeRequest.SetLazyAnimation(BuildStartSpinAnimation);
            stateMachine.MakeRequestToStopFreeSpin.SetLazyAnimation(BuildRequestToStopFreeSpinsAnimation);
            // Both gift transitions share one builder, which stops the reels without feature
            // hooks.
            stateMachine.MakeRequestToStopBeginGift.SetLazyAnimation(BuildMakeRequestToStopBeginGift);
            stateMachine.MakeRequestToStopGift.SetLazyAnimation(BuildMakeRequestToStopBeginGift);
            // These three transitions all leave the stopped reels the same way, so win lines look
            // the same whether the next state is another free spin, the end of free spins or a
            // gift spin.
            stateMachine.StopToFreeSpin.SetLazyAnimation(BuildFreeSpinAnimation);
            stateMachine.StopToEndFreeSpin.SetLazyAnimation(BuildFreeSpinAnimation);
            stateMachine.StopToBeginGiftSpin.SetLazyAnimation(BuildFreeSpinAnimation);
            stateMachine.BeginFreeSpinToFreeSpin.SetLazyAnimation(BuildBeginFreeSpinToFreeSpin);
            stateMachine.InitToFreeSpinRecovery.SetLazyAnimation(BuildInitToFreeSpinRecovery);
            stateMachine.EndFreeSpinToIdle.SetLazyAnimation(BuildEndFreeSpinToIdle);
        }

        /// <summary>
        /// The reels stop between the before-stop and after-stop hooks. The start-spin sound is
        /// stopped with the regular sound model, which is the model the regular-spin component uses
        /// to start it.
        /// </summary>
        protected virtual AbstractIntervalAction BuildMakeRequestToStopBeginFreeSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        /// <summary>
        /// The previous win lines are cleared before anything else, and the free-spin sound model
        /// is used for the start sound. Unlike a regular spin, a before-start hook runs before the
        /// reel start animation, which then plays in parallel with the during-start hook.
        /// </summary>
        protected virtual AbstractIntervalAction BuildStartSpinAnimation()
        {
            return new SeriesAction(
                GetClearLineAction(),
                PlayStartSpinSound(GameEnvironment.FreeSpinSoundModel),
                GetFeatureAnimationBeforeReelsStart(),
                new ParallelInterval(
                    GetFeatureAnimationDuringReelsStart(),
                    ReelsAnimationBuilderComponent.BuildReelsStartAnimation(ReelsStartAnimationDto)
                )
            );
        }

        protected virtual AbstractIntervalAction BuildRequestToStopFreeSpinsAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // Picks which sound model to stop. When FreeSpinWasNotInterrupted is true for this
            // pair of responses, the free-spin model is used; otherwise the regular model is used.
            var reelSound = FreeSpinWasNotInterrupted(currentResponse, previousResponse)
                ? GameEnvironment.FreeSpinSoundModel
                : GetRegularSoundModel();

            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(reelSound),
                GetFeatureAnimationAfterReelsStop());
        }

        /// <summary>
        /// Gift stops play only the reel stop and the sound stop, with no feature hooks around
        /// them.
        /// </summary>
        protected virtual AbstractIntervalAction BuildMakeRequestToStopBeginGift(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()));
        }

        protected virtual AbstractIntervalAction BuildFreeSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // The "Win Lines" feature info decides the path. When it is available, the general
            // win-lines block plays; when it is not, a delay takes its place.
            var winLineFeatureBuilderInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");

            var actions = new List<AbstractIntervalAction>();
            // The before-win-lines and after-win-lines hooks are added in both cases, so they wrap
            // either the win-line block or the delay.
            actions.Add(GetFeatureAnimationBeforeWinLines());

            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                // The emotion sound for the response's win amount, the "General win lines Set"
                // animation and the during-general hook all run in parallel.
                actions.Add(new ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "General win lines Set"),
                    GetFeatureAnimationDuringGeneralWinLines()));
                actions.Add(GetFeatureAnimationAfterGeneralWinLines());
            }
            else
            {
                // Without win lines, the delay keeps a pause in the sequence where the win-line
                // block would be. No per-line animations are added in free spins.
                actions.Add(GetNoWinLinesDelayAction());
            }

            actions.Add(GetFeatureAnimationAfterWinLines());

            // The list is turned into one series action that keeps the order in which the actions
            // were added.
            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        protected virtual AbstractIntervalAction BuildBeginFreeSpinToFreeSpin()
        {
            // ArtMainEngine is null unless one was passed to the constructor. The string given to
            // BuildAnimation matches this method's name, and an EmptyIntervalAction gives the
            // transition something to run when there is no engine.
            return ArtMainEngine != null
                ? ArtMainEngine.BuildAnimation("BuildBeginFreeSpinToFreeSpin")
                : new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction BuildInitToFreeSpinRecovery()
        {
            return ArtMainEngine != null
                ? ArtMainEngine.BuildAnimation("BuildInitToFreeSpinRecovery")
                : new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction BuildEndFreeSpinToIdle()
        {
            return ArtMainEngine != null
                ? ArtMainEngine.BuildAnimation("BuildEndFreeSpinToIdle")
                : new EmptyIntervalAction();
        }
    }
}
