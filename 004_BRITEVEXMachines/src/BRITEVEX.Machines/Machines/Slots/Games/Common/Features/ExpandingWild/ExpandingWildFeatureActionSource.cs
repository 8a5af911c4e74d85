/*
 * Builds the animation sequence for the expanding-wild feature. OnInitialize must run first,
 * because it caches the feature holder node and the reel engine. The "Start Set" entry puts the
 * feature resource into the holder and plays each wild's expansion together with one sound. It
 * then rewrites the reel icons, and finally disposes the presenter and the resource. It reads
 * everything from the ExpandingWildModelDto that the data builder produced.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Evtero.Scene.V3;
using Evtero.Actions;
using Evtero.Actions.Interval;

using ReelsEngine;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Dtos;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Components.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild
{
    public class ExpandingWildFeatureActionSource : FeatureActionSourceBase
    {
        private readonly int _reelEngineId;
        private readonly string _resourcePath;
        /// <summary>
        /// Set in OnInitialize, not in the constructor, because the engine list is only available
        /// from the initialize context.
        /// </summary>
        private ReelEngine _reelEngine;
        /// <summary>
        /// The scene node named "holder_feature". The resource instance is attached to it, and the
        /// game field presenter draws into it.
        /// </summary>
        private ContainerNode _featureHolder;

        public ExpandingWildFeatureActionSource(string resourcePath, int reelEngineId)
        {
            _resourcePath = resourcePath;
            _reelEngineId = reelEngineId;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _featureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("holder_feature");
            _reelEngine = featureInitializeContext.ReelEngines[_reelEngineId];
        }

        /// <summary>
        /// Maps animation-set names to factories. Only "Start Set" is registered here.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            var animations = new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Start Set", StartSetFunc},
            };

            return animations;
        }

        /// <summary>
        /// Virtual so a game can reorder the sequence or add steps. The cast throws
        /// InvalidCastException if the current view DTO is not an ExpandingWildModelDto.
        /// </summary>
        protected virtual AbstractIntervalAction StartSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var resourceRef = featureBuilderViewInfo.GetResourceReferenceByPath(_resourcePath);

            // First() requires at least one SoundNode under the "sound_expandingWild" control node
            // in the resource; otherwise it throws.
            var sound = resourceRef.Instance.BfSearch<ControlNode>("sound_expandingWild").FindByType<SoundNode>().First();
            var dto = (ExpandingWildModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            var gameFieldPresenter = new GameFieldPresenter.GameFieldPresenter(featureContext.PositionOnReelsDto,
                this._featureHolder,
                new ReferenceResourceProvider(resourceRef.Instance));

            // Init is called before Show or PlayAndWaitAll actions are created from the presenter.
            gameFieldPresenter.Init();

            // The order matters: the resource must be in the holder before it animates. The reel
            // icons are swapped only after the expansion and the sound finish. The presenter is
            // disposed before the resource it draws from.
            return new SeriesAction(new AbstractIntervalAction[]
            {
                new AddChildToHolderAction(_featureHolder, resourceRef.Instance),
                new ParallelInterval(new []
                {
                    PlayExpandingAnimation(dto, gameFieldPresenter),
                    new PlaySoundOnceAction(() => sound)
                }),
                ReplaceExpandingIcons(dto),
                gameFieldPresenter.Dispose(),
                new DisposeResourceAction(resourceRef)
            });
        }

        private AbstractIntervalAction ReplaceExpandingIcons(ExpandingWildModelDto dto)
        {
            IActionBuilder actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (ExpandingWildDto expandingWildDto in dto.ExpandingWildDtos)
            {
                List<ReelLinePositionIconInfo> replacedIcons = expandingWildDto.ReplacedIconFromTo.Values.OrderBy(m => m.LineIndex).ToList();

                // Each wild needs at least one replaced icon; First() throws on an empty map.
                var replacedIcon = replacedIcons.First();

                actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine,
                    replacedIcon.IconId,
                    replacedIcon.ReelIndex,
                    replacedIcon.LineIndex,
                    true));

                // Skip(1) leaves out the cell that already got the icon id.
                foreach (ReelLinePositionIconInfo newIcon in replacedIcons.Skip(1).ToArray())
                {
                    actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine,
                        -1,
                        newIcon.ReelIndex,
                        newIcon.LineIndex,
                        true));
                }
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// Every wild adds two actions to the same parallel builder: showing its line node at the
        /// icon, and playing "play" on that line. Both therefore start together, and all wilds
        /// animate at the same time.
        /// </summary>
        private static AbstractIntervalAction PlayExpandingAnimation(ExpandingWildModelDto dto, GameFieldPresenter.GameFieldPresenter gameFieldPresenter)
        {
            IActionBuilder actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (ExpandingWildDto expandingWildDto in dto.ExpandingWildDtos)
            {
                string lineName = $"line_{expandingWildDto.ExpandingIcon.LineIndex}";
                actionBuilder.Add(gameFieldPresenter.Show(lineName, expandingWildDto.ExpandingIcon));
                actionBuilder.Add(gameFieldPresenter.PlayAndWaitAll(lineName, "play"));
            }

            return actionBuilder.Build();
        }
    }
}
