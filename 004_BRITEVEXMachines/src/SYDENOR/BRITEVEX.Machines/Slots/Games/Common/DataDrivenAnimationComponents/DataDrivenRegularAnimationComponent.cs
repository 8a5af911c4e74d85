/*
 * Connects regular spins to the game state machine through two components: the current
 * DataDrivenRegularSpinAnimationComponent and an obsolete predecessor in the "Old feature" region.
 * Both register builders on the same five transitions: idle to request, request to stop, stop to
 * regular spin, regular spin to idle, and bonus to idle. The two transitions that return to idle
 * go through CreateLineAnimation, which picks an autospin sequence or a regular sequence from
 * GameEnvironment.SlotState.IsAutospins. In the current class a PlayAnimationContext switches each
 * feature hook on or off, while the old class always plays every hook.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Common;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenRegularSpinAnimationComponent : DataDrivenAnimationComponentBase
    {
        /// <summary>
        /// This is a public field with a default of true. When it is false, the bonus-to-idle path
        /// skips the general win-lines block but still adds the per-line animations. It has an
        /// effect only in the non-autospin path, because the autospin builder never receives it.
        /// </summary>
        public bool PlayGeneralWinLinesAfterBonus;

        public DataDrivenRegularSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator, ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, ArtEngineComponent artMainEngine = null) : 
            base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
            PlayGeneralWinLinesAfterBonus = true;
        }

        /// <summary>
        /// Registers five transition builders. Unlike the free-spins component, it does not call
        /// base.OnInitialize.
        /// </summary>
        protected override void OnInitialize()
        {
            var stateMachine = GameEnvironment.GameStateMachine;

            stateMachine.IdleToMakeRequest.SetLazyAnimation(BuildIdleToMakeRequestAnimation);
            stateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation(BuildMakeRequestToStopRegularSpinAnimation);
            stateMachine.StopToRegularSpin.SetLazyAnimation(BuildStopToRegularSpinAnimation);
            stateMachine.RegularSpinToIdle.SetLazyAnimation(BuildRegularSpinToIdleAnimation);
            stateMachine.BonusToIdle.SetLazyAnimation(BuildBonusToIdleAnimation);
        }

        /// <summary>
        /// Clears the old win lines and starts the spin sound with the regular model. It then runs
        /// the reel start animation in parallel with the during-start hook; there is no
        /// before-start hook here.
        /// </summary>
        protected virtual AbstractIntervalAction BuildIdleToMakeRequestAnimation()
        {
            return new SeriesAction(
                GetClearLineAction(),
                PlayStartSpinSound(GetRegularSoundModel()),
                new ParallelInterval(
                    GetFeatureAnimationDuringReelsStart(),
                    ReelsAnimationBuilderComponent.BuildReelsStartAnimation(ReelsStartAnimationDto)
                )
            );
        }

        /// <summary>
        /// Same order as a free-spin stop: the before-stop hook, the reel stop, the start-sound
        /// stop with the regular model, and the after-stop hook.
        /// </summary>
        protected virtual AbstractIntervalAction BuildMakeRequestToStopRegularSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        protected virtual AbstractIntervalAction BuildStopToRegularSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // Nothing plays between the stop and the regular-spin state. The win animation is
            // built later, on RegularSpinToIdle.
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction BuildRegularSpinToIdleAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // All four context flags are true, so every feature hook plays around a normal spin's
            // win lines, and the general win-lines block is included.
            return CreateLineAnimation(currentResponse, previousResponse, new PlayAnimationContext(true, true, true, true), true);
            
        }

        protected virtual AbstractIntervalAction BuildBonusToIdleAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // After a bonus, all four flags are false. In regular mode this leaves the parallel
            // general block (only if PlayGeneralWinLinesAfterBonus is set), the per-line animation
            // and the repeated animation. In autospin mode it leaves only the general block or the
            // no-win-lines delay.
            return CreateLineAnimation(currentResponse, previousResponse, new PlayAnimationContext(false, false, false, false), PlayGeneralWinLinesAfterBonus);
        }

        /// <summary>
        /// The playGeneralWinAfterBonus flag is forwarded only when autospins are off.
        /// </summary>
        protected AbstractIntervalAction CreateLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse, PlayAnimationContext playAnimationContext, bool playGeneralWinAfterBonus = true)
        {
            return (!GameEnvironment.SlotState.IsAutospins) 
                ? BuildRegularLineAnimation(currentResponse, previousResponse, playAnimationContext, playGeneralWinAfterBonus) 
                : BuildAutospinsLineAnimation(currentResponse, previousResponse, playAnimationContext);
        }

        /// <summary>
        /// Builds the series in this order: the before hook, the general block, the per-line
        /// animation with sounds, the after hook, and finally the repeated silent per-line
        /// animation. When win lines are unavailable, no delay is added, so only the enabled hooks
        /// remain.
        /// </summary>
        protected virtual AbstractIntervalAction BuildRegularLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse, PlayAnimationContext playAnimationContext, bool playGeneralWinAfterBonus = true)
        {
            var winLineFeatureBuilderInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");

            var actions = new List<AbstractIntervalAction>();

            if (playAnimationContext.BeforeWinLines)
            {
                actions.Add(GetFeatureAnimationBeforeWinLines());
            }
                
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                // When this flag is false, the before-general hook, the parallel block and the
                // after-general hook are all skipped together, regardless of the context flags.
                if (playGeneralWinAfterBonus)
                {
                    if (playAnimationContext.BeforeGeneralWinLine)
                    {
                        actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                    }

                    // The emotion sound for the win amount, the "General win lines Set" animation
                    // and the during-general hook run in parallel. The during hook has no context
                    // flag, so it plays whenever this block is added.
                    actions.Add(new ParallelInterval(
                        PushEmotionSound(currentResponse.WinAmount),
                        FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "General win lines Set"),
                        GetFeatureAnimationDuringGeneralWinLines()));

                    if (playAnimationContext.AfterGeneralWinLine)
                    {
                        actions.Add(GetFeatureAnimationAfterGeneralWinLines());
                    }
                }

                // The per-line animation with sounds is added whenever Win Lines is available,
                // even if the general block was skipped.
                actions.Add(FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "Per win line animation with sounds Set"));
            }

            if (playAnimationContext.AfterWinLines)
            {
                actions.Add(GetFeatureAnimationAfterWinLines());
            }
            
            // The repeated animation goes after the after-win-lines hook, so it is the last action
            // in the series.
            AddRepeatedWinLinesAnimation(actions, winLineFeatureBuilderInfo);

            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        /// <summary>
        /// Autospins ignore the bonus flag and always play the general block when Win Lines is
        /// available. They add no per-line or repeated animations, and they use the no-win-lines
        /// delay when the feature is missing.
        /// </summary>
        protected virtual AbstractIntervalAction BuildAutospinsLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse, PlayAnimationContext playAnimationContext)
        {
            var winLineFeatureBuilderInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");

            var actions = new List<AbstractIntervalAction>();
            if (playAnimationContext.BeforeWinLines)
            {
                actions.Add(GetFeatureAnimationBeforeWinLines());
            }
                
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                if (playAnimationContext.BeforeGeneralWinLine)
                {
                    actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                }

                actions.Add(new ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "General win lines Set"),
                    GetFeatureAnimationDuringGeneralWinLines()));

                if (playAnimationContext.AfterGeneralWinLine)
                {
                    actions.Add(GetFeatureAnimationAfterGeneralWinLines());
                }
            }
            else
            {
                actions.Add(GetNoWinLinesDelayAction());
            }

            if (playAnimationContext.AfterWinLines)
            {
                actions.Add(GetFeatureAnimationAfterWinLines());
            }

            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        /// <summary>
        /// This is an overridable hook that appends the "Repeated per win line silent animation
        /// Set" to the list. It adds nothing when Win Lines is unavailable.
        /// </summary>
        protected virtual void AddRepeatedWinLinesAnimation(List<AbstractIntervalAction> actions, IFeatureBuilderGeneralInfo winLineFeatureBuilderInfo)
        {
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                actions.Add(FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "Repeated per win line silent animation Set"));
            }
        }
    }

    #region Old feature

    /// <summary>
    /// The obsolete variant always passes a null art engine to the base class. Its sequences match
    /// the current class with every PlayAnimationContext flag set to true.
    /// </summary>
    [System.Obsolete("use DataDrivenRegularSpinAnimationComponent instead")]
    public class DataDrivenRegularSpinAnimationComponentOld : DataDrivenAnimationComponentBase
    {
        /// <summary>
        /// When false, bonus-to-idle skips the general win-lines block in the non-autospin path;
        /// the default is true.
        /// </summary>
        public bool PlayGeneralWinLinesAfterBonus;

        public DataDrivenRegularSpinAnimationComponentOld(MachinesEventAggregator machinesEventAggregator, ReelsAnimationBuilderComponent reelsAnimationBuilderComponent) : base(machinesEventAggregator, reelsAnimationBuilderComponent, null)
        {
            PlayGeneralWinLinesAfterBonus = true;
        }

        /// <summary>
        /// Registers the same five transitions as the current class, also without calling
        /// base.OnInitialize.
        /// </summary>
        protected override void OnInitialize()
        {
            var stateMachine = GameEnvironment.GameStateMachine;

            stateMachine.IdleToMakeRequest.SetLazyAnimation(BuildIdleToMakeRequestAnimation);
            stateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation(BuildMakeRequestToStopRegularSpinAnimation);
            stateMachine.StopToRegularSpin.SetLazyAnimation(BuildStopToRegularSpinAnimation);
            stateMachine.RegularSpinToIdle.SetLazyAnimation(BuildRegularSpinToIdleAnimation);
            stateMachine.BonusToIdle.SetLazyAnimation(BuildBonusToIdleAnimation);
        }

        protected virtual AbstractIntervalAction BuildIdleToMakeRequestAnimation()
        {
            return new SeriesAction(
                GetClearLineAction(),
                PlayStartSpinSound(GetRegularSoundModel()),
                new ParallelInterval(
                    GetFeatureAnimationDuringReelsStart(),
                    ReelsAnimationBuilderComponent.BuildReelsStartAnimation(ReelsStartAnimationDto)
                )
            );
        }

        protected virtual AbstractIntervalAction BuildMakeRequestToStopRegularSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop());
        }

        protected virtual AbstractIntervalAction BuildStopToRegularSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction BuildRegularSpinToIdleAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // A normal spin always includes the general win-lines block.
            return CreateLineAnimation(currentResponse, previousResponse, true);
        }

        protected virtual AbstractIntervalAction BuildBonusToIdleAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // After a bonus the feature hooks still play, because this class has no context to
            // switch them off; only the general block depends on the field.
            return CreateLineAnimation(currentResponse, previousResponse, PlayGeneralWinLinesAfterBonus);
        }

        /// <summary>
        /// The bonus flag reaches only the regular path, chosen when autospins are off.
        /// </summary>
        protected AbstractIntervalAction CreateLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse, bool playGeneralWinAfterBonus = true)
        {
            return (!GameEnvironment.SlotState.IsAutospins) 
                ? BuildRegularLineAnimation(currentResponse, previousResponse, playGeneralWinAfterBonus) 
                : BuildAutospinsLineAnimation(currentResponse, previousResponse);
        }

        /// <summary>
        /// Adds the before and after hooks unconditionally. The general block is added only when
        /// the flag is set, the per-line animation whenever Win Lines is available, and the
        /// repeated animation last.
        /// </summary>
        protected virtual AbstractIntervalAction BuildRegularLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse, bool playGeneralWinAfterBonus = true)
        {
            var winLineFeatureBuilderInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");

            var actions = new List<AbstractIntervalAction>();
            actions.Add(GetFeatureAnimationBeforeWinLines());
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                if (playGeneralWinAfterBonus)
                {
                    actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                    actions.Add(new ParallelInterval(
                        PushEmotionSound(currentResponse.WinAmount),
                        FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "General win lines Set"),
                        GetFeatureAnimationDuringGeneralWinLines()));
                    actions.Add(GetFeatureAnimationAfterGeneralWinLines());
                }

                actions.Add(FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "Per win line animation with sounds Set"));
            }

            actions.Add(GetFeatureAnimationAfterWinLines());
            AddRepeatedWinLinesAnimation(actions, winLineFeatureBuilderInfo);

            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        /// <summary>
        /// Plays every hook and the general block when Win Lines is available, and the delay
        /// otherwise; no per-line animations are added.
        /// </summary>
        protected virtual AbstractIntervalAction BuildAutospinsLineAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            var winLineFeatureBuilderInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");

            var actions = new List<AbstractIntervalAction>();
            actions.Add(GetFeatureAnimationBeforeWinLines());
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                actions.Add(new ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "General win lines Set"),
                    GetFeatureAnimationDuringGeneralWinLines()));
                actions.Add(GetFeatureAnimationAfterGeneralWinLines());
            }
            else
            {
                actions.Add(GetNoWinLinesDelayAction());
            }

            actions.Add(GetFeatureAnimationAfterWinLines());

            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        /// <summary>
        /// Appends the repeated silent per-line animation only when Win Lines is available;
        /// subclasses may override this.
        /// </summary>
        protected virtual void AddRepeatedWinLinesAnimation(List<AbstractIntervalAction> actions, IFeatureBuilderGeneralInfo winLineFeatureBuilderInfo)
        {
            if (winLineFeatureBuilderInfo.IsAvailable)
            {
                actions.Add(FeaturesEventDto.GetAnimationById(winLineFeatureBuilderInfo.Id, "Repeated per win line silent animation Set"));
            }
        }
    }

    #endregion

}
