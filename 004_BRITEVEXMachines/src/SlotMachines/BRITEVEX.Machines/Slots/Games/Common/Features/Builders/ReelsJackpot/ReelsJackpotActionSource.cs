/*
 * Turns a ReelsJackpotModelDto into scene actions that update the jackpot value texts.
 * FillAnimationSets maps five set names to builder methods, and each of these goes through
 * CollectJackpotActions. That method walks the DTO's jackpot infos, skips filtered and hidden
 * ones, finds each text node by resource name and combines the actions with the given builder.
 * OnInitialize must run first, because actions use the scene root and event dispatcher it stores.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using System;
    using System.Collections.Generic;
    using Common.Actions;
    using Common.Actions.Builders;
    using Common.Features.Abstract;
    using Common.Features.Dto.ReelsJackpot;
    using Common.ShowPopupComponent;
    using Common.Features.FeatureEvent;

    using JetBrains.Annotations;

    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Ext;
    using Evtero.Scene.V3;

    using BRITEVEX.SlotEventDispatcher;

    [UsedImplicitly]
    public class ReelsJackpotActionSource : FeatureActionSourceBase
    {
        protected ContainerNode RootScene;
        protected ISlotEventDispatcher SlotEventDispatcher;

        /// <summary>
        /// Duration passed to each count-up animation of a jackpot text.
        /// </summary>
        protected readonly float _animationDuration;

        public ReelsJackpotActionSource(float animationDuration)
        {
            _animationDuration = animationDuration;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws if the context is not a FeatureInitializeContext.
            var context = (FeatureInitializeContext)featureInitializeContext;
            RootScene = context.RootScene;
            SlotEventDispatcher = context.EventDispatcher;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>()
            {
                { "Start Set", SetTextFunc },
                { "Update Set", UpdateTextFunc },
                { "Show Set", ShowPopupFunc },
                { "Reset Set", ResetFunc },
                { "Anim Set", AnimTextFunc }
            };
        }

        /// <summary>
        /// Writes the current prize pool into each visible jackpot text, with no count-up.
        /// </summary>
        protected virtual AbstractIntervalAction SetTextFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            return CollectJackpotActions(featureBuilderViewInfo, GetSetTextAction, ParallelActionBuilder.CreateActionBuilder(), null);
        }

        protected virtual AbstractIntervalAction AnimTextFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Counts each visible text up from the previous prize pool to the current one. A
            // SeriesAction then places after it a second group that sets the current value.
            return new SeriesAction(
                CollectJackpotActions(featureBuilderViewInfo, GetAnimateTextAction, ParallelActionBuilder.CreateActionBuilder(), null),
                CollectJackpotActions(featureBuilderViewInfo, GetSetTextAction, ParallelActionBuilder.CreateActionBuilder(), null));
        }

        /// <summary>
        /// The optional filter runs before the visibility check; null keeps every jackpot.
        /// </summary>
        protected AbstractIntervalAction CollectJackpotActions(IFeatureBuilderViewInfo featureBuilderViewInfo,
            Func<AbstractNode, ReelsJackpotModelDto, int, AbstractIntervalAction> createActionFunc,
            IActionBuilder wrapJackpotActionsfunc,
            Func<ReelsJackpotModelInfo, bool> conditionalFunc = null)
        {
            var dto = (ReelsJackpotModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            AbstractIntervalAction jackpotActions;
            var actions = new List<AbstractIntervalAction>(dto.JackPotInfos.Count);
            // The loop index is used as the jackpot index, so each action refers to the info at
            // the same position in JackPotInfos even when earlier infos are skipped.
            for (var i = 0; i < dto.JackPotInfos.Count; i++)
            {
                if (conditionalFunc != null && !conditionalFunc(dto.JackPotInfos[i])) continue;

                if (!dto.JackPotInfos[i].IsVisible) continue;

                int index = i;
                // Searched from the scene root by the info's resource name. Hidden infos never
                // reach this line, and their resource name is null.
                AbstractNode txtJackpotValue = RootScene.BfSearch(dto.JackPotInfos[index].ResourceId);
                actions.Add(createActionFunc.Invoke(txtJackpotValue, dto, index));
            }

            // When nothing matched, an EmptyIntervalAction is returned, so callers always receive
            // an action.
            if (actions.Count > 0) jackpotActions = wrapJackpotActionsfunc.Build(actions);
            else jackpotActions = new EmptyIntervalAction();

            return jackpotActions;
        }

        protected AbstractIntervalAction WrapParallelAction(List<AbstractIntervalAction> actions)
        {
            return new ParallelInterval(actions);
        }

        protected AbstractIntervalAction WrapSeriesAction(List<AbstractIntervalAction> actions)
        {
            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction GetAnimateTextAction(AbstractNode jackpotTxt, ReelsJackpotModelDto dto, int jackpotIndex)
        {
            // The text action is created inside a lambda handed to GCFriendlyLazyAction, so the
            // prize pool values are read when that lambda runs, not when the set is built.
            return new BRITEVEX.AnimationActions.GCFriendlyLazyAction(() => new BRITEVEX.AnimationActions.Text.AnimateTextProgressAction(jackpotTxt, dto.JackPotInfos[jackpotIndex].PreviousPrizePool, dto.GetCurrentPrizePool(jackpotIndex), _animationDuration));
        }

        protected virtual AbstractIntervalAction GetSetTextAction(AbstractNode jackpotTxt, ReelsJackpotModelDto dto, int jackpotIndex)
        {            
            return new BRITEVEX.AnimationActions.GCFriendlyLazyAction(() => new BRITEVEX.AnimationActions.Text.ChangeTextAction(dto.GetCurrentPrizePool(jackpotIndex).ToCommaSeparatedString(), () => jackpotTxt));
        }

        protected virtual AbstractIntervalAction GetSetResetedTextAction(AbstractNode jackpotTxt, ReelsJackpotModelDto dto, int jackpotIndex)
        {
            return new BRITEVEX.AnimationActions.GCFriendlyLazyAction(() => new BRITEVEX.AnimationActions.Text.ChangeTextAction(dto.GetResetedPrizePool(jackpotIndex).ToCommaSeparatedString(), () => jackpotTxt));
        }

        protected virtual AbstractIntervalAction GetUpdateTextAction(AbstractNode jackpotTxt, ReelsJackpotModelDto dto, int jackpotIndex)
        {
            string prizePoolValue;
            // A collected jackpot shows its reset value and the others show their current value.
            // This action is built directly, so the text is fixed when the set is built.
            if (dto.JackPotInfos[jackpotIndex].ShouldCollectPrizePool) prizePoolValue = dto.GetResetedPrizePool(jackpotIndex).ToCommaSeparatedString();
            else prizePoolValue = dto.GetCurrentPrizePool(jackpotIndex).ToCommaSeparatedString();

            return new BRITEVEX.AnimationActions.Text.ChangeTextAction(prizePoolValue, () => jackpotTxt);
        }

        protected virtual AbstractIntervalAction GetShowPopupActions(AbstractNode jackpotTxt, ReelsJackpotModelDto dto, int jackpotIndex)
        {
            // Raises ReelsJackpotShowPopupEvent through the dispatcher, carrying the jackpot's
            // position and its current prize pool.
            return new ShowPopupAction("ReelsJackpotShowPopupEvent", SlotEventDispatcher, new ReelsJackpotShowPopupEventInfo(jackpotIndex, dto.GetCurrentPrizePool(jackpotIndex)));
        }

        protected virtual AbstractIntervalAction UpdateTextFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            return CollectJackpotActions(featureBuilderViewInfo, GetUpdateTextAction, ParallelActionBuilder.CreateActionBuilder(), null);
        }

        protected virtual AbstractIntervalAction ShowPopupFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {            
            // Only collected jackpots get popups, and they are combined by the series builder
            // rather than the parallel one.
            return CollectJackpotActions(featureBuilderViewInfo, GetShowPopupActions, SeriesActionBuilder.CreateActionBuilder(), info => info.ShouldCollectPrizePool);            
        }

        protected virtual AbstractIntervalAction ResetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Resets only the collected jackpots' texts to their reset prize pool, combined
            // through the parallel builder.
            return CollectJackpotActions(featureBuilderViewInfo, GetSetResetedTextAction, ParallelActionBuilder.CreateActionBuilder(), info => info.ShouldCollectPrizePool);            
        }
    }
}
