/*
 * Builds the fly-icon animation for a feature that frames the flight with a "pre" glow on one
 * resource and a "post" animation on another. FlyAnimSetFunc reads the current FlyIconModelDto and
 * creates three GameFieldPresenter instances: pre, post and the main fly presenter. It then chains
 * a "stop" on the before-fly sound state machine, the pre glow, the flights and the post playback,
 * all inside one animation channel. The presenters and the DTO are kept in fields, so
 * DisposeActionsSetFunc and the extra "Glow Set" entry rely on FlyAnimSetFunc having run first on
 * the same instance.
 */
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using System;
using System.Collections.Generic;
using XLog;
using FlyIcon = System.Func<BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo, BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext, Evtero.Actions.AbstractIntervalAction>;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources.FlyReferenceRenderObject
{
    using GameFieldPresenter = BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.GameFieldPresenter;

    internal class FlyIconsPrePostAnimationActionSource : FlyRenderReferenceObjectActionSource
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("FlyIconsPrePostAnimationActionSource");

        /// <summary>
        /// Set by FlyAnimSetFunc. DisposeActionsSetFunc calls methods on both presenters without
        /// null checks, so it needs FlyAnimSetFunc to have run before it.
        /// </summary>
        private GameFieldPresenter _gamePreFieldPresenter;
        private GameFieldPresenter _gamePostFieldPresenter;

        private readonly string _flyingIconsPreResourcePath;
        private readonly string _flyingIconsPostResourcePath;
        private readonly string _preState;
        private readonly string _postState;

        /// <summary>
        /// DTO of the last fly run, kept so CancelGlowAnimation can reset the same icons.
        /// CancelGlowAnimation sets it back to null.
        /// </summary>
        private FlyIconModelDto _dto;

        /// <summary>
        /// flyingIconsResourcePath and replaceFlyIconId go to the base class. The pre and post
        /// paths and their state names are used only in this class.
        /// </summary>
        public FlyIconsPrePostAnimationActionSource(string flyingIconsPreResourcePath,
            string flyingIconsPostResourcePath,
            string flyingIconsResourcePath,
            string preState,
            string postState,
            int replaceFlyIconId = -1)
            : base(flyingIconsResourcePath, replaceFlyIconId)
        {
            _flyingIconsPreResourcePath = flyingIconsPreResourcePath;
            _flyingIconsPostResourcePath = flyingIconsPostResourcePath;
            _preState = preState;
            _postState = postState;
        }

        protected override AbstractIntervalAction FlyAnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // The cast throws InvalidCastException if the current view DTO is not a
            // FlyIconModelDto.
            _dto = (FlyIconModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            _gamePreFieldPresenter = InitGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext, _dto, _flyingIconsPreResourcePath);
            _gamePostFieldPresenter = InitGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext, _dto, _flyingIconsPostResourcePath);
            // The main presenter comes from the base class's two-argument overload. The pre and
            // post presenters use the private overload below with their own resource paths.
            GameFieldPresenter = InitGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext);

            IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();
            // The outer series first switches the before-fly sound state machine to "stop", then
            // runs the inner series. Inside it, the pre glow (state _preState) finishes before the
            // flights start, and the post animation plays only after the flights.
            seriesBuilder.Add(new ChangeStateAction("stop", () => AnimBeforeFlySoundSo.StateMachine));

            IActionBuilder builder = SeriesActionBuilder.CreateActionBuilder();
            builder.Add(AddAnimation(_dto, _gamePreFieldPresenter, _preState, "glow_key"));
            builder.Add(AddFlyAnimations(featureBuilderViewInfo, _dto, GameFieldPresenter));
            builder.Add(_gamePostFieldPresenter.PlayAndWaitAll("fly_key", _postState));

            seriesBuilder.Add(builder.Build());

            // The whole sequence runs as one PlayInChannelAction on channel "FlyChanellId" through
            // the context's animation player.
            return new PlayInChannelAction("FlyChanellId", seriesBuilder.Build(), actionFeatureContext.AnimationPlayer, true);
        }

        /// <summary>
        /// Resolves the resource at the given path, wraps its instance in a
        /// ReferenceResourceProvider and builds a presenter over the reel positions and
        /// FeatureHolder. Init is called before returning, so callers get a presenter that is ready
        /// to use.
        /// </summary>
        private GameFieldPresenter InitGameFieldPresenter(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext
            , FlyIconModelDto dto, string flyingIconsResourcePath)
        {
            ResourceReference gameFlyIconsResReference = featureBuilderViewInfo.GetResourceReferenceByPath(flyingIconsResourcePath);
            GameFieldPresenter gameFieldPresenter =
                   new GameFieldPresenter(
                       actionFeatureContext.PositionOnReelsDto,
                       FeatureHolder,
                       new ReferenceResourceProvider(gameFlyIconsResReference.Instance));
            gameFieldPresenter.Init();

            return gameFieldPresenter;
        }

        /// <summary>
        /// Runs one Show per icon under key in parallel with a single PlayAndWaitAll(key, state).
        /// For example, 3 entries in FlyIconInfos give 4 parallel branches, and an empty list
        /// leaves only the PlayAndWaitAll. Each Show sits in its own one-item series.
        /// </summary>
        private AbstractIntervalAction AddAnimation(FlyIconModelDto dto, GameFieldPresenter gameFieldPresenter, string state, string key)
        {
            IActionBuilder parBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var icon in dto.FlyIconInfos)
            {
                IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

                seriesBuilder.Add(gameFieldPresenter.Show(key, icon));

                parBuilder.Add(seriesBuilder.Build());
            }

            parBuilder.Add(gameFieldPresenter.PlayAndWaitAll(key, state));

            return parBuilder.Build();
        }

        /// <summary>
        /// Tears down in a fixed order. The main presenter is hidden, then disposed, and its
        /// resource is released. The pre and post presenters follow, then every resource reference
        /// found under the pre and post paths, which may be several per path. QuickSeriesAction
        /// keeps this list order.
        /// </summary>
        protected override AbstractIntervalAction DisposeActionsSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            ResourceReference flyingIconsResReference = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath);
            var flyingPreIconsResReferences = featureBuilderViewInfo.GetAllResourceReferencesByPath(_flyingIconsPreResourcePath);
            var flyingPostIconsResReferences = featureBuilderViewInfo.GetAllResourceReferencesByPath(_flyingIconsPostResourcePath);

            List<AbstractIntervalAction> actionBuilder = new List<AbstractIntervalAction>();
            actionBuilder.Add(GameFieldPresenter.HideAll());
            actionBuilder.Add(GameFieldPresenter.Dispose());
            actionBuilder.Add(new DisposeResourceAction(flyingIconsResReference));
            actionBuilder.Add(_gamePreFieldPresenter.HideAll());
            actionBuilder.Add(_gamePreFieldPresenter.Dispose());
            actionBuilder.Add(_gamePostFieldPresenter.HideAll());
            actionBuilder.Add(_gamePostFieldPresenter.Dispose());

            foreach (var path in flyingPreIconsResReferences)
            {
                actionBuilder.Add(new DisposeResourceAction(path));
            }

            foreach (var path in flyingPostIconsResReferences)
            {
                actionBuilder.Add(new DisposeResourceAction(path));
            }

            return new QuickSeriesAction(actionBuilder);
        }

        /// <summary>
        /// Exposed as "Glow Set". It returns the pre presenter's glow icons to state "default", but
        /// only when a stored DTO has at least one icon. Clearing _dto afterwards makes any further
        /// call build an empty series until FlyAnimSetFunc runs again.
        /// </summary>
        protected AbstractIntervalAction CancelGlowAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

            if (_gamePreFieldPresenter == null) Log.Info("FlyIconsPrePostAnimationActionSource -> CancelGlowAnimation -> _gamePreFieldPresenter is null");

            if (_dto != null && _dto.FlyIconInfos.Count > 0)
            {
                seriesBuilder.Add(AddAnimation(_dto, _gamePreFieldPresenter, "default", "glow_key"));
            }

            _dto = null;
            return seriesBuilder.Build();
        }

        protected override Dictionary<string, FlyIcon> FillAnimationSets()
        {
            Dictionary<string, FlyIcon> dictionary = base.FillAnimationSets();

            // Dictionary.Add throws ArgumentException if the base sets already contain "Glow Set".
            dictionary.Add("Glow Set", CancelGlowAnimation);

            return dictionary;
        }

    }
}
