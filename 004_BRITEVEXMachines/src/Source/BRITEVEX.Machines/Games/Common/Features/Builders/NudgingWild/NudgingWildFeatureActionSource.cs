/*
 * Animates wild icons that nudge up or down along their reels, then hands the reels back to the
 * reel engine in their final form. OnInitialize finds the holder node and stores the reel engine
 * and symbols, and both animation sets depend on these. "Start Set" attaches the nudging resource
 * to the holder, positions each nudging reel's item, plays the up/down animations alongside an
 * overridable sound, and then switches the items to a static state. "End Set" rewrites the icons
 * on each nudging reel and runs a correction command, then disposes the resource. Both sets return
 * an empty action when the dto reports no expanding icons.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Nudging;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NudgingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NudgingWild
{
    public class NudgingWildFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Resource path resolved through the view info in both sets, so both obtain the resource
        /// from the same path.
        /// </summary>
        protected readonly string NudgingWildPath;
        /// <summary>
        /// Format pattern that receives the reel index as argument 0 to name each reel's child
        /// item, so a pattern "wild_{0}" and reel 2 give "wild_2".
        /// </summary>
        protected readonly string NudgingWildItemPattern;
        protected ContainerNode FeatureHolder;
        protected ReelEngine _reelEngine;
        protected List<Symbol> _symbols;

        public NudgingWildFeatureActionSource(string nudgingWildPath, string nudgingWildItemPattern)
        {
            NudgingWildPath = nudgingWildPath;
            NudgingWildItemPattern = nudgingWildItemPattern;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            var context = (FeatureInitializeContext)featureInitializeContext;
            // Searches the root scene breadth-first for the node named "holder_nudging", and Start
            // Set attaches the resource under it.
            FeatureHolder = context.RootScene.BfSearch<ContainerNode>("holder_nudging");
            _reelEngine = context.ReelEngine;
            _symbols = context.SlotParams.Symbols;
        }
        
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>()
            {
                { "Start Set", StartSetFunc },
                { "End Set", EndSetFunc }
            };
        }

        /// <summary>
        /// The series runs in order: attach, position, then animation and sound in parallel, then
        /// the static switch, so items are placed before they animate and turn static only after
        /// that step.
        /// </summary>
        protected virtual AbstractIntervalAction StartSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var currentDto = (NudgingWildFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            if (!currentDto.SlotHasAnyExpandingIcons)
            {
                return new EmptyIntervalAction();
            }
            var nudgingResource = featureBuilderViewInfo.GetResourceReferenceByPath(NudgingWildPath);

            var positionActions = CollectPositionActions(featureContext, currentDto, nudgingResource);
            var animActions = CollectAnimActions(currentDto, nudgingResource);
            var staticActions = CollectStaticActions(currentDto, nudgingResource);

            return new SeriesAction
            (
                new AddChildToHolderAction(FeatureHolder, nudgingResource.Instance, true),
                positionActions,
                new ParallelInterval(animActions, PlayNudgingWildSound(nudgingResource.Instance)),
                staticActions
            );
        }

        /// <summary>
        /// Hook for subclasses to supply a sound action that runs in parallel with the animations;
        /// here it plays nothing.
        /// </summary>
        protected virtual AbstractIntervalAction PlayNudgingWildSound(AbstractNode sceneObject)
        {
            return new EmptyIntervalAction();
        }

        private AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var currentDto = (NudgingWildFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            if (!currentDto.SlotHasAnyExpandingIcons)
            {
                return new EmptyIntervalAction();
            }

            // One slot is reserved per reel info, although only nudging reels add an action.
            var count = currentDto.ReelInfos.Length;
            var actions = new List<AbstractIntervalAction>(count);
            
            for (var i = 0; i < count; i++)
            {
                // A reel whose state is None is skipped, so its icons stay exactly as the reel
                // engine holds them.
                if (currentDto.ReelInfos[i].ReelAnimData.NudgingState == NudgingState.None)
                {
                    continue;
                }
                var reelIndex = currentDto.ReelInfos[i].ReelData.ReelIndex;
                var iconId = currentDto.ReelInfos[i].ReelData.IconId;

                // Добавляем корректирующий экшн только для расширяющихся
                actions.Add(GetHideReelIconsAction(reelIndex, iconId));
            }

            // The resource is disposed only after all the reel-correction actions in the parallel
            // step.
            var nudgingResource = featureBuilderViewInfo.GetResourceReferenceByPath(NudgingWildPath);
            return new SeriesAction
            (
                new ParallelInterval(actions),
                new DisposeResourceAction(nudgingResource)
            );
        }

        /// <summary>
        /// Only reels with a nudging state are included, and each item named by the pattern is
        /// switched to "static".
        /// </summary>
        protected AbstractIntervalAction CollectStaticActions(NudgingWildFeatureDto currentDto, ResourceReference nudgingResource)
        {
            return AbstractIntervalActionUtils.CollectChangeStateActions(currentDto.ReelInfos, ParallelActionBuilder.CreateActionBuilder(), (ContainerNode)nudgingResource.Instance
                , info => string.Format(NudgingWildItemPattern, info.ReelData.ReelIndex), info => "static",
                (i, info) => info.ReelAnimData.NudgingState != NudgingState.None,
                true);
        }
        
        /// <summary>
        /// Each nudging reel's item waits on the state name built by GetNudgingAnimStateName, and
        /// non-nudging reels are filtered out.
        /// </summary>
        protected AbstractIntervalAction CollectAnimActions(NudgingWildFeatureDto currentDto, ResourceReference nudgingResource)
        {
            return AbstractIntervalActionUtils.CollectWaitStateActions(currentDto.ReelInfos, ParallelActionBuilder.CreateActionBuilder(), (ContainerNode)nudgingResource.Instance
                , info => string.Format(NudgingWildItemPattern, info.ReelData.ReelIndex), GetNudgingAnimStateName,
                (i, info) => info.ReelAnimData.NudgingState != NudgingState.None);
        }

        /// <summary>
        /// Every nudging item is positioned on its reel index using the position dto returned by
        /// GetPositionOnReelsEngineDto(0), with the item node supplied through the lambda.
        /// </summary>
        protected AbstractIntervalAction CollectPositionActions(IActionFeatureContext featureContext, NudgingWildFeatureDto currentDto, ResourceReference nudgingResource)
        {
            return AbstractIntervalActionUtils.CollectActions(currentDto.ReelInfos, ParallelActionBuilder.CreateActionBuilder(), (ContainerNode)nudgingResource.Instance
                , info => string.Format(NudgingWildItemPattern, info.ReelData.ReelIndex), (info, o) =>
                {
                    return new ChangePositionOnReelAction(featureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(0), info.ReelData.ReelIndex, 0, () => o, true);
                },(i, info) => info.ReelAnimData.NudgingState != NudgingState.None);
        }

        /// <summary>
        /// Runs in series: row 0 gets iconIndex as its draw id, rows 1 to lineCount-1 get -1, and
        /// then the correction command runs. For example, lineCount 3, reel 2 and icon 7 give row 0
        /// = 7, rows 1 and 2 = -1, then the command.
        /// </summary>
        protected AbstractIntervalAction GetHideReelIconsAction(int reelNumber, int iconIndex)
        {
            var lineCount = _reelEngine.ReelConfig.LineCount;

            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            AddSetTallIconHeadAction(reelNumber, iconIndex, actionBuilder);
            AddSetTallIconTailAction(reelNumber, lineCount, actionBuilder);

            actionBuilder.Add(new RunCommandAction(new CorrectReelAfterNudgingCommand(reelNumber, iconIndex, _symbols, _reelEngine)));
            
            return actionBuilder.Build();
        }

        /// <summary>
        /// NudgingUp with anim index 2 gives "anim_up_2" and NudgingDown gives "anim_down_2"; None
        /// leaves an empty string.
        /// </summary>
        protected string GetNudgingAnimStateName(NudgingWildReelInfo reelInfo)
        {
            var animStateName = string.Empty;

            if (reelInfo.ReelAnimData.NudgingState == NudgingState.NudgingUp)
            {
                animStateName = $"anim_up_{reelInfo.ReelAnimData.NudgingAnimIndex}";
            }
            else if (reelInfo.ReelAnimData.NudgingState == NudgingState.NudgingDown)
            {
                animStateName = $"anim_down_{reelInfo.ReelAnimData.NudgingAnimIndex}";
            }

            return animStateName;
        }

        protected void AddSetTallIconHeadAction(int reelNumber, int iconIndex, IActionBuilder actionBuilder)
        {
            actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine, iconIndex, reelNumber, 0));
        }

        protected void AddSetTallIconTailAction(int reelNumber, int lineCount, IActionBuilder actionBuilder)
        {
            // The loop starts at 1 because row 0 holds the head icon, and a lineCount of 1 adds no
            // tail actions.
            for (var i = 1; i < lineCount; i++)
            {
                actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine, -1, reelNumber, i));
            }
        }
    }
}
