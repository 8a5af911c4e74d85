/*
 * Produces the animation actions for a roaming sticky wild feature whose wilds can carry
 * multipliers. Initialization finds a holder node in the root scene. The Init set attaches the
 * feature's resource instance to that holder, and the Dispose set releases the resource. The Show
 * set moves each current sticky wild node to its reel cell and, in parallel, animates it as either
 * a plain wild or a multiplier wild. The Hide set returns the previous sticky wilds and the shared
 * effect and sound nodes to their Default state. Wild nodes inside the resource are found by names
 * of the form reel{R}_line{L}.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingStickyWildWithMultipliers
{
    public class RoamingStickyWildWithMultipliersActionSource : FeatureActionSourceBase
    {
        private readonly string _stickyWildFeatureHolder;
        private readonly string _stickyWildResourcesPath;
        private readonly string _roamingWildStartSoundId;

        /// <summary>
        /// Maps an icon id to its multiplier. Every icon id that appears among the sticky icons
        /// must be a key here.
        /// </summary>
        private readonly Dictionary<int, int> _wildMultipliersMap;
        
        protected IFeatureInitializeContext FeatureInitializeContext;
        /// <summary>
        /// Found once during initialization. The Init set relies on it, so OnInitialize must have
        /// run before that set executes.
        /// </summary>
        protected ContainerNode FeatureHolder;

        public RoamingStickyWildWithMultipliersActionSource(
            string stickyWildFeatureHolder,
            string stickyWildResourcesPath,
            Dictionary<int, int> wildMultipliersMap,
            string roamingWildStartSoundId = "")
        {
            _stickyWildResourcesPath = stickyWildResourcesPath;
            _stickyWildFeatureHolder = stickyWildFeatureHolder;
            _roamingWildStartSoundId = roamingWildStartSoundId;
            _wildMultipliersMap = wildMultipliersMap;
        }

        /// <summary>
        /// FindById receives the holder id given to the constructor. The node it returns is kept
        /// for later Init actions.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            FeatureHolder = featureInitializeContext.RootScene.FindById<ContainerNode>(_stickyWildFeatureHolder);
        }

        /// <summary>
        /// The keys are the set ids in RoamingStickyWildWithMultipliersConstants. Each value builds
        /// a fresh action from the current view info and action context.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                { RoamingStickyWildWithMultipliersConstants.InitStickyWildFeatureSetId, InitStickyWildFeatureFunc },
                { RoamingStickyWildWithMultipliersConstants.ShowStickyWildFeatureSetId, ShowStickyWildFeatureFunc },
                { RoamingStickyWildWithMultipliersConstants.HideStickyWildFeatureSetId, HideStickyWildFeatureFunc },
                { RoamingStickyWildWithMultipliersConstants.DisposeStickyWildFeatureSetId, DisposeStickyWildFeatureFunc },
            };
        }

        /// <summary>
        /// The resource instance is attached under FeatureHolder, so FeatureHolder must already
        /// have been found.
        /// </summary>
        private AbstractIntervalAction InitStickyWildFeatureFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext featureContext)
        {
            var holder = featureBuilderViewInfo.GetResourceReferenceByPath(_stickyWildResourcesPath);

            return new AddChildToHolderAction(
                FeatureHolder,
                holder.Instance,
                true);
        }

        private AbstractIntervalAction DisposeStickyWildFeatureFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo, 
            IActionFeatureContext featureContext)
        {
            return new DisposeResourceAction(featureBuilderViewInfo.GetResourceReferenceByPath(_stickyWildResourcesPath));
        }

        /// <summary>
        /// Positioning and animation run in parallel. Each wild is therefore placed on its reel
        /// cell as its state animation starts.
        /// </summary>
        private AbstractIntervalAction ShowStickyWildFeatureFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext featureContext)
        {
            // The view DTO must be a RoamingStickyWildWithMultipliersModelDto. Any other type
            // throws an InvalidCastException here.
            var currentFeatureViewDto = (RoamingStickyWildWithMultipliersModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyWildResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(_stickyWildResourcesPath);
            
            var newStickyIcons = currentFeatureViewDto.StickyDto.StickyIcons.ToArray();

            var builder = ParallelActionBuilder.CreateActionBuilder()
                .Add(PlaceStickyIcons(newStickyIcons, featureContext.PositionOnReelsDto, stickyWildResourceReference.Instance))
                .Add(AnimFunc(featureBuilderViewInfo, featureContext));

            return builder.Build();
        }

        /// <summary>
        /// This resets last spin's sticky wilds. The static effect, multiplier effect and sound
        /// nodes are shared by all wilds, so the same four reset actions are repeated for each
        /// previous icon. With no previous icons, the result is an empty parallel action.
        /// </summary>
        private AbstractIntervalAction HideStickyWildFeatureFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext featureContext)
        {
            var currentFeatureViewDto = (RoamingStickyWildWithMultipliersModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyWildResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(_stickyWildResourcesPath);

            var stickyIcons = currentFeatureViewDto.StickyDto.PreviousStickyIcons.ToArray();
            var builder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var icon in stickyIcons)
            {
                var nodeName = $"reel{icon.ReelIndex}_line{icon.LineIndex}";
                
                var roamingWild = stickyWildResourceReference.Instance.FindById<ControlNode>(nodeName);

                var rtWildStaticEffect = (ControlNode)stickyWildResourceReference.Instance
                    .FindById<AbstractNode>(RoamingStickyWildWithMultipliersConstants.RtWildStaticEffectId)
                    .FindById("render");
                
                var rtMultiplierEffect = (ControlNode)stickyWildResourceReference.Instance
                    .FindById<AbstractNode>(RoamingStickyWildWithMultipliersConstants.RtMultiplierEffectId)
                    .FindById("render");
                
                var soundMultiplier = stickyWildResourceReference.Instance.FindById<ControlNode>(RoamingStickyWildWithMultipliersConstants.SoundMultiplier);

                builder.Add(new ParallelInterval(
                    new ChangeStateAction(
                        VisualStates.Default,
                        () => roamingWild.StateMachine,
                        false),
                    new ChangeStateAction(
                        VisualStates.Default,
                        () => rtWildStaticEffect.StateMachine,
                        false),
                    new ChangeStateAction(
                        VisualStates.Default,
                        () => rtMultiplierEffect.StateMachine,
                        false),
                    new ChangeStateAction(
                        VisualStates.Default,
                        () => soundMultiplier.StateMachine,
                        false)));
            }

            return builder.Build();
        }

        /// <summary>
        /// Each current sticky icon gets its own parallel animation.
        /// </summary>
        private AbstractIntervalAction AnimFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext featureContext)
        {
            var currentFeatureViewDto = (RoamingStickyWildWithMultipliersModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyWildResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(_stickyWildResourcesPath);

            var stickyIcons = currentFeatureViewDto.StickyDto.StickyIcons.ToArray();
            var builder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var icon in stickyIcons)
            {
                builder.Add(
                    GetWildStaticCycledAnimation(
                        currentFeatureViewDto,
                        stickyWildResourceReference.Instance,
                        icon));
            }

            // The start sound plays once per show, and only when at least one sticky wild exists.
            if (stickyIcons.Length > 0)
            {
                builder.Add(GetPlaySoundWildStart(stickyWildResourceReference.Instance));
            }

            return builder.Build();
        }

        private AbstractIntervalAction GetPlaySoundWildStart(AbstractNode root)
        {
            // An empty sound id, which is the constructor default, turns the start sound into a
            // no-op action.
            if (_roamingWildStartSoundId == string.Empty)
            {
                return new EmptyIntervalAction();
            }

            var soundShipStart = root.FindById<ControlNode>(_roamingWildStartSoundId);
            return new PlaySoundViaStatesAction(
                stateId: VisualStates.Play,
                emptyStateId: VisualStates.Default,
                soundControlNode: () => soundShipStart,
                fallInstantlyOnStatesEnd: false);
        }

        /// <summary>
        /// The wild's state depends on its multiplier. A multiplier of 1 or less gets the plain
        /// wild effect. A higher multiplier gets the show-multiplier effect if the wild's position
        /// is a merge location, and the static multiplier text and state otherwise.
        /// </summary>
        private AbstractIntervalAction GetWildStaticCycledAnimation(
            RoamingStickyWildWithMultipliersModelDto dto,
            AbstractNode root, 
            ReelLinePositionIconInfo iconInfo)
        {
            var nodeName = $"reel{iconInfo.ReelIndex}_line{iconInfo.LineIndex}";

            var roamingWild = root.FindById<ControlNode>(nodeName);

            var rtWildStaticEffect = root.FindById<RenderTargetNode>(RoamingStickyWildWithMultipliersConstants.RtWildStaticEffectId)
                .FindById<ControlNode>("render");

            var iconInfoBuilder = ParallelActionBuilder.CreateActionBuilder();

            // The dictionary indexer throws KeyNotFoundException if this icon id has no entry in
            // the multiplier map.
            var iconMultiplier = _wildMultipliersMap[iconInfo.IconId];
            if (iconMultiplier > 1)
            {
                // LocationsWithMerge holds the target positions that several moving wilds reached
                // in the same spin. Only there is the multiplier revealed with the effect and
                // sound.
                var doContainsIcon = ReelsProbe.DoArrayContainsSymbolWithIndex(dto.LocationsWithMerge, iconInfo.Position);
                if (doContainsIcon)
                {
                    iconInfoBuilder.Add(ShowMultiplierEffect(root, roamingWild, iconMultiplier));
                }
                else
                {
                    iconInfoBuilder.Add(new ChangeTextAction(iconMultiplier.ToString(), () => roamingWild));

                    iconInfoBuilder.Add(new ChangeStateAction(
                        RoamingStickyWildWithMultipliersConstants.WildIconStaticMultiplierEffectStateId,
                        () => roamingWild.StateMachine));
                }
            }
            else
            {
                iconInfoBuilder.Add(new ChangeStateAction(
                    RoamingStickyWildWithMultipliersConstants.WildIconStaticAnimationEffectStateId,
                    () => roamingWild.StateMachine));
            }

            // The shared static-effect render target is shown for every wild, whatever branch was
            // taken above.
            iconInfoBuilder.Add(new ChangeStateAction(
                VisualStates.Show,
                () => rtWildStaticEffect.StateMachine,
                false));

            return iconInfoBuilder.Build();
        }

        /// <summary>
        /// The multiplier text, the wild's show-multiplier state, a wait for the multiplier render
        /// target to reach Show, and the multiplier sound all run in parallel.
        /// </summary>
        private AbstractIntervalAction ShowMultiplierEffect(
            AbstractNode root,
            ControlNode roamingWild,
            int multiplier)
        {
            var rtMultiplierEffect= root.FindById<AbstractNode>(RoamingStickyWildWithMultipliersConstants.RtMultiplierEffectId)
                .FindById<ControlNode>("render");

            var soundMultiplier = root.FindById<ControlNode>(RoamingStickyWildWithMultipliersConstants.SoundMultiplier);

            var builder = ParallelActionBuilder.CreateActionBuilder()
                .Add(new ChangeTextAction(multiplier.ToString(), () => roamingWild))
                .Add(new ChangeStateAction(
                    RoamingStickyWildWithMultipliersConstants.WildIconShowMultiplierEffectStateId,
                    () => roamingWild.StateMachine))
                .Add(new WaitStateAction(
                    VisualStates.Show,
                    () => rtMultiplierEffect.StateMachine))
                .Add(new PlaySoundViaStatesAction(
                    stateId: VisualStates.Play,
                    emptyStateId: VisualStates.Default,
                    soundControlNode: () => soundMultiplier,
                    fallInstantlyOnStatesEnd: false));

            return builder.Build();
        }

        /// <summary>
        /// Each wild node is moved to its reel and line cell using the engine position data at
        /// index 0. The nodes are resolved by name when the method builds its actions.
        /// </summary>
        private AbstractIntervalAction PlaceStickyIcons(
            ReelLinePositionIconInfo[] icons,
            Slots.Games.Common.SlotState.Dto.PositionOnReelsDto positionOnReelsDto,
            AbstractNode root)
        {
            var builder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var icon in icons)
            {
                var nodeName = $"reel{icon.ReelIndex}_line{icon.LineIndex}";
                var wild = root.FindById<AbstractNode>(nodeName);

                builder.Add(new ChangePositionOnReelAction(
                    positionOnReelsDto.GetPositionOnReelsEngineDto(0),
                    icon.ReelIndex,
                    icon.LineIndex,
                    () => wild,
                    true));
            }

            return builder.Build();
        }
    }
}
