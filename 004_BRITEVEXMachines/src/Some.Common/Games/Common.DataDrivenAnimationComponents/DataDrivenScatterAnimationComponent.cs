/*
 * Attaches scatter animations to the base GameStateMachine with two builders. One builds the stop
 * sequence of a scatter spin, using the same four stop steps as the respin builders. The other
 * builds win lines and is shared by the stop-to-scatter and stop-to-free-spins transitions.
 * Win-line playback is added only when the "Win Lines" feature is available.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.CompositeUtils;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;
using Evtero.Actions;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenScatterAnimationComponent : DataDrivenAnimationComponentBase
    {
        #region Constructor        

        public DataDrivenScatterAnimationComponent(MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            SlotEngine.ArtEngine.Core.ArtEngineComponent artMainEngine = null) : base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
        }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            GameStateMachine<Networking.Model.SpinResponseEx> stateMachine = GameEnvironment.GameStateMachine;

            stateMachine.MakeRequestToStopScatter.SetLazyAnimation(BuildMakeRequesToStopScatter);
            // Both StopToScatter and StopToBeginFreeSpin use this method group, so changing
            // BuildScatterLineAnimation changes both transitions.
            stateMachine.StopToScatter.SetLazyAnimation(BuildScatterLineAnimation);
            stateMachine.StopToBeginFreeSpin.SetLazyAnimation(BuildScatterLineAnimation);
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Both responses are unused, and the reel stop takes ReelsStopAnimationDto from the base
        /// class.
        /// </summary>
        protected virtual AbstractIntervalAction BuildMakeRequesToStopScatter(Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        /// <summary>
        /// Unlike the respin builder, an unavailable feature adds no delay: the series is then just
        /// the before-win-lines and after-win-lines hooks.
        /// </summary>
        protected virtual AbstractIntervalAction BuildScatterLineAnimation(Networking.Model.SpinResponseEx currentResponse, Networking.Model.SpinResponseEx previousResponse)
        {
            var generalWinLinesFeatureInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");
            var actions = new List<AbstractIntervalAction> { GetFeatureAnimationBeforeWinLines()};

            if (generalWinLinesFeatureInfo.IsAvailable)
            {
                actions.Add(GetFeatureAnimationBeforeGeneralWinLines());

                // The emotion sound, the during-lines hook and the win-line animation start
                // together, between the before and after general win-line hooks.
                actions.Add(new ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    GetFeatureAnimationDuringGeneralWinLines(),
                    GetWinLineFeatureAnimation(currentResponse)));

                actions.Add(GetFeatureAnimationAfterGeneralWinLines());
            }

            actions.Add(GetFeatureAnimationAfterWinLines());

            return SeriesActionBuilder.CreateActionBuilder()
                                               .Build(actions);
        }

        /// <summary>
        /// Plays the general win-lines set and then the special-icons set. Both are looked up by
        /// the name "Win Lines" rather than by a feature Id, and currentResponse is not read.
        /// </summary>
        protected virtual AbstractIntervalAction GetWinLineFeatureAnimation(Networking.Model.SpinResponseEx currentResponse)
        {
            return new SeriesAction(FeaturesEventDto.GetAnimationById("Win Lines",
                                                                        "General win lines Set"),
                                     FeaturesEventDto.GetAnimationById("Win Lines",
                                                                        "Special icons win line animation Set"));
        }
        #endregion
    }
}
