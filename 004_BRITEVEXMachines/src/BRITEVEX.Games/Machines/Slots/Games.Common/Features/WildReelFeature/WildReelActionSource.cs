/*
 * Plays reel-wide wild animations and keeps static wilds on the reels of one engine. OnInitialize
 * finds scene holders named after the engine index. "Anim Set" builds a throwaway presenter, shows
 * and animates a wild on each wild reel location, then hides and releases everything. "Stick On
 * Set" builds a presenter kept in fields and shows static wilds. "End Set" later hides and
 * releases that same presenter and resource, so Stick On Set must run before End Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WildReel;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildReelFeature
{
    internal class WildReelActionSource : FeatureActionSourceBase
    {
        // Fields...
        private const string WildAnimReelHolderIdPattern = "wild_reel_animation_holder_{0}";
        private const string WildIconReelHolderIdPattern = "wild_reel_icons_holder_{0}";

        /// <summary>
        /// Key under which every wild is shown and animated in both presenters.
        /// </summary>
        private const string WildId = "wild";

        private readonly string _wildAnimationResourcePath;

        private readonly string _wildStaticResourcePath;

        private readonly int _engineIndex;

        private ContainerNode _wildReelAnimationHolder;

        private ContainerNode _wildReelIconsHolder;

        /// <summary>
        /// Together with _stickyWildResource, created by StickOnSetFunc and disposed by EndSetFunc;
        /// this is the state the two sets share between calls.
        /// </summary>
        private GameFieldPresenter.GameFieldPresenter _stickyWildReelPresenter;

        private ResourceReference _stickyWildResource;

        /// <summary>
        /// wildStaticResourcePath defaults to empty, and then OnInitialize leaves
        /// _wildReelIconsHolder unset.
        /// </summary>
        public WildReelActionSource(int engineIndex, string wildAnimationResourcePath, string wildStaticResourcePath = "")
        {
            _engineIndex = engineIndex;
            _wildAnimationResourcePath = wildAnimationResourcePath;
            _wildStaticResourcePath = wildStaticResourcePath;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimSetFunc},
                {"Stick On Set", StickOnSetFunc},
                {"End Set", EndSetFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // Holders are found in the root scene by an id built from the engine index; for engine
            // index 1 the id is "wild_reel_animation_holder_1".
            _wildReelAnimationHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>(string.Format(WildAnimReelHolderIdPattern, _engineIndex));
            if(_wildStaticResourcePath != string.Empty)
            {
                _wildReelIconsHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>(string.Format(WildIconReelHolderIdPattern, _engineIndex));
            }
        }

        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // The animation resource is fetched on each call and released by the
            // DisposeResourceAction at the end of the sequence.
            ResourceReference wildResource = featureBuilderViewInfo.GetResourceReferenceByPath(_wildAnimationResourcePath);
            GameFieldPresenter.GameFieldPresenter wildReelPresenter = new GameFieldPresenter.GameFieldPresenter(actionFeatureContext.PositionOnReelsDto
                , _wildReelAnimationHolder
                , new ReferenceResourceProvider(wildResource.Instance));
            wildReelPresenter.Init();
            WildReelFeatureDto wildReelDto = (WildReelFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // ToArray builds one Show action per wild reel location up front, so they can be
            // wrapped in a ParallelInterval.
            var wildReelsActions = wildReelDto.WildReelsLocations.Select(location =>
            {
                return wildReelPresenter.Show(WildId, location);
            }).ToArray();

            // With no wild reels, an EmptyIntervalAction is returned. Otherwise the "anim"
            // playback runs in parallel with all the shows. Only after that completes are the
            // wilds hidden, the presenter disposed and the resource released, in that order.
            return wildReelDto.WildReelsLocations.Count == 0
                ? new EmptyIntervalAction() 
                : SeriesActionBuilder
                    .CreateActionBuilder()
                    .AddAction(new ParallelInterval(
                                wildReelPresenter.PlayAndWaitAll(WildId, "anim")
                                , new ParallelInterval(wildReelsActions))) //ParallelInterval
                    .AddAction(wildReelPresenter.HideAll())
                    .AddAction(wildReelPresenter.Dispose())
                    .AddAction(new DisposeResourceAction(wildResource))
                    .Build();
        }
        
        private AbstractIntervalAction StickOnSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Kept in fields rather than locals because EndSetFunc releases them later.
            _stickyWildResource = featureBuilderViewInfo.GetResourceReferenceByPath(_wildStaticResourcePath);
            _stickyWildReelPresenter = new GameFieldPresenter.GameFieldPresenter(actionFeatureContext.PositionOnReelsDto
                , _wildReelIconsHolder
                , new ReferenceResourceProvider(_stickyWildResource.Instance));
            _stickyWildReelPresenter.Init();
            WildReelFeatureDto wildReelDto = (WildReelFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var wildReelsActions = wildReelDto.WildStaticReelsLocations.Select(location =>
            {
                return _stickyWildReelPresenter.Show(WildId, location);
            }).ToArray();

            // Shows for every static location are added before PlayAll, so the wilds are placed
            // before their "show" animation plays; nothing is hidden here.
            return SeriesActionBuilder
                    .CreateActionBuilder()
                    .AddActions(wildReelsActions)
                    .AddAction(_stickyWildReelPresenter.PlayAll(WildId, "show"))
                    .Build();
        }
        
        /// <summary>
        /// Uses the presenter and resource left by the last StickOnSetFunc call, so that set must
        /// have been built first.
        /// </summary>
        private AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return SeriesActionBuilder
                .CreateActionBuilder()
                .AddAction(_stickyWildReelPresenter.HideAll())
                .AddAction(_stickyWildReelPresenter.Dispose())
                .AddAction(new DisposeResourceAction(_stickyWildResource))
                .Build();
        }
    }
}
