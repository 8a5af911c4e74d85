/*
 * Wires the standard respin flow into a RespinsGameStateMachine by giving each transition a lazily
 * built animation from an overridable builder. Each stop transition runs four steps: the pre-stop
 * feature hook, the reel stop animation, stopping the start-spin sound and the after-stop hook. A
 * stop-to-respins transition then plays win lines, and RespinsToMakeRequest clears the lines and
 * starts the reels again. The two hook overrides disable the bottom panel before win lines and
 * enable it before reels stop, so the builders here that call those hooks also switch the panel.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenRespinAnimationComponentBaseOld : DataDrivenAnimationComponentBase
    {
        #region Constructor

        public DataDrivenRespinAnimationComponentBaseOld(
            MachinesEventAggregator machinesEventAggregator,
            BRITEVEX.Machines.Slots.Games.Common.ReelActions.ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            Machines.SlotEngine.ArtEngine.Core.ArtEngineComponent artEngineComponent = null)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, artEngineComponent)
        {
        }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            // The cast throws if the game's state machine is not a RespinsGameStateMachine over
            // SpinResponseEx.
            var stateMachine =
                           (BRITEVEX.Machines.Slots.RespinsSlot.RespinsGameStateMachine<Networking.Model.SpinResponseEx>) GameEnvironment.GameStateMachine;

            stateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation(BuildMakeRequestToStopBeginRespinsAnimation);
            stateMachine.StopToBeginRespins.SetLazyAnimation(BuildStopToBeginRespinsAnimation);
            stateMachine.MakeRequestToStopRespins.SetLazyAnimation(BuildMakeRequestToStopRespinsAnimation);
            stateMachine.StopToRespins.SetLazyAnimation(BuildStopToRespinsAnimation);
            stateMachine.RespinsToMakeRequest.SetLazyAnimation(BuildRespinsToMakeRequestAnimation);
            stateMachine.MakeRequestToEndRespins.SetLazyAnimation(BuildMakeRequestToEndRespinsAnimation);
            stateMachine.StopToEndRespins.SetLazyAnimation(BuildStopToEndRespinsAnimation);
            stateMachine.InitToRespinsRecovery.SetLazyAnimation(BuildInitToRespinsRecoveryAnimation);
            stateMachine.FreeSpinRecoveryToRespinsRecovery.SetLazyAnimation(BuildFreeSpinRecoveryToRespinsRecoveryAnimation);
            // Only this class wires the gift-spin recovery transition, because the subclass's
            // OnInitialize does not call this method.
            stateMachine.GiftSpinRecoveryToRespinsRecovery.SetLazyAnimation(BuildGiftSpinRecoveryToRespinsRecoveryAnimation);
            stateMachine.EndFreeSpinToRespinRecovery.SetLazyAnimation(BuildEndFreeSpinToRespinRecoveryAnimation);

            // Shares the regular spin's idle action object as read at this moment.
            stateMachine.EndRespinsToIdle.Action = stateMachine.RegularSpinToIdle.Action;
            // These three states only resume the state machine on entry, so no animation plays
            // there.
            stateMachine.BeginRespins.EnterAction = new Evtero.Actions.Interval.FuncIntervalAction(stateMachine.Resume);
            stateMachine.EndOfRespins.EnterAction = new Evtero.Actions.Interval.FuncIntervalAction(stateMachine.Resume);
            stateMachine.RespinsRecovery.EnterAction = new Evtero.Actions.Interval.FuncIntervalAction(stateMachine.Resume);
        }

        /// <summary>
        /// Disables the bottom panel before whatever the base class plays ahead of win lines.
        /// </summary>
        protected override Evtero.Actions.AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            return new Evtero.Actions.SeriesAction(
                GetDisableBottomPanelAction(),
                base.GetFeatureAnimationBeforeWinLines());
        }

        /// <summary>
        /// Re-enables the bottom panel ahead of the base pre-stop animation. Together with the
        /// override above, the panel is off from the start of win lines until the next reel stop.
        /// </summary>
        protected override Evtero.Actions.AbstractIntervalAction GetFeatureAnimationBeforeReelsStop()
        {
            return new Evtero.Actions.SeriesAction(
                GetEnableBottomPanelAction(),
                base.GetFeatureAnimationBeforeReelsStop());
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Stop sequence for the spin that triggers respins. Both responses are ignored, and the
        /// steps match the other two MakeRequestTo builders.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildMakeRequestToStopBeginRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse,
            Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        /// <summary>
        /// Win lines for the triggering spin go through the same builder as every later respin.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildStopToBeginRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return BuildRespinsLineAnimation(currentResponse, previousResponse);
        }

        /// <summary>
        /// Clears the shown win lines and starts the spin sound first. The during-start feature
        /// animation then runs alongside the reel start animation rather than before it.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildRespinsToMakeRequestAnimation()
        {
            return new Evtero.Actions.SeriesAction(
                GetClearLineAction(), 
                PlayStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationBeforeReelsStart(),
                new Evtero.Actions.Interval.ParallelInterval(
                    GetFeatureAnimationDuringReelsStart(),
                    ReelsAnimationBuilderComponent.BuildReelsStartAnimation(ReelsStartAnimationDto)));
        }

        /// <summary>
        /// Same steps as BuildMakeRequestToStopBeginRespinsAnimation, but overriding one does not
        /// change the other.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildMakeRequestToStopRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse,
            Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        protected virtual Evtero.Actions.AbstractIntervalAction BuildStopToRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return BuildRespinsLineAnimation(currentResponse, previousResponse);
        }

        /// <summary>
        /// Stop sequence for the last respin, using the same four steps.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildMakeRequestToEndRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }


        /// <summary>
        /// By default nothing plays between the last respin's stop and the end of respins.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildStopToEndRespinsAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }

        /// <summary>
        /// The before-win-lines hook always runs first and the after-win-lines hook last. Between
        /// them come either the win lines or a no-win delay.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildRespinsLineAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            // The feature is found by name, but its Id, not the name, is what GetAnimationById
            // receives below.
            var respinsLineFeature = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");
            var actions = new List<Evtero.Actions.AbstractIntervalAction> {GetFeatureAnimationBeforeWinLines()};

            // If the feature is unavailable, the series is: before-hook, no-win delay, after-hook.
            if (respinsLineFeature.IsAvailable)
            {
                // Three things start together: the emotion sound chosen from
                // currentResponse.WinAmount, the general win-lines set and the during-lines hook.
                actions.Add(new Evtero.Actions.Interval.ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    FeaturesEventDto.GetAnimationById(respinsLineFeature.Id, "General win lines Set"),
                    GetFeatureAnimationDuringGeneralWinLines()));

                // Per-line playback follows the general set, and it is empty unless a subclass
                // overrides PlayAnimationPerLineAction.
                actions.Add(PlayAnimationPerLineAction());    
            }
            else
            {
                actions.Add(GetNoWinLinesDelayAction());
            }

            actions.Add(GetFeatureAnimationAfterWinLines());

            // The list holds four actions when the feature is available and three otherwise.
            return BRITEVEX.Machines.Slots.Games.Common.Actions.Builders.SeriesActionBuilder.CreateActionBuilder()
                .Build(actions);
        }

        /// <summary>
        /// Hook for per-line animations, empty by default.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction PlayAnimationPerLineAction()
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }

        /// <summary>
        /// This and the following recovery builders return empty actions, so recovering into
        /// respins plays no transition animation unless a subclass overrides them.
        /// </summary>
        protected virtual Evtero.Actions.AbstractIntervalAction BuildEndFreeSpinToRespinRecoveryAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }

        protected virtual Evtero.Actions.AbstractIntervalAction BuildGiftSpinRecoveryToRespinsRecoveryAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }


        protected virtual Evtero.Actions.AbstractIntervalAction BuildFreeSpinRecoveryToRespinsRecoveryAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }

        protected virtual Evtero.Actions.AbstractIntervalAction BuildInitToRespinsRecoveryAnimation(
            Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new Evtero.Actions.Interval.EmptyIntervalAction();
        }

        #endregion
    }
}
