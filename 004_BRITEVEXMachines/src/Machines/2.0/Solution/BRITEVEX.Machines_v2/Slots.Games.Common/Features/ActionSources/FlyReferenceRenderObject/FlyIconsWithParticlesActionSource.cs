/*
 * Adds a particle trail to the icon fly feature. During FlyAnim, each flying icon gets a matching
 * particle instance that is shown and moved to the same pin, in parallel with the icon flight.
 * FlyAnim creates two presenters and keeps them in fields: one over the shared fly resource and
 * one over the particle resources. DisposeActions later hides, disposes and releases both, so
 * FlyAnim must run before DisposeActions. Intro and splash come unchanged from the base class.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using Evtero.Ext;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources.FlyReferenceRenderObject
{
    internal class FlyIconsWithParticlesActionSource : FlyRenderReferenceObjectActionSource
    {
        /// <summary>
        /// Assigned on each FlyAnim call and read by DisposeActions, so it stays null until FlyAnim
        /// has run once.
        /// </summary>
        private GameFieldPresenter.GameFieldPresenter _particlesGameFieldPresenter;
        private readonly string _flyingIconsParticlesResourcePath;
        
        public FlyIconsWithParticlesActionSource(string flyingIconsParticlesResourcePath, string flyingIconsResourcePath, int replaceFlyIconId = -1) : base(flyingIconsResourcePath, replaceFlyIconId)
        {
            _flyingIconsParticlesResourcePath = flyingIconsParticlesResourcePath;
        }
        

        protected override AbstractIntervalAction FlyAnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // The cast throws if the current view DTO is not a FlyIconModelDto.
            var dto = (FlyIconModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            _particlesGameFieldPresenter = InitParticlesGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext, dto);
            GameFieldPresenter = InitGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext);

            var series = SeriesActionBuilder.CreateActionBuilder();
            
            // The pre-fly state machine is stopped first; only then does the parallel block start,
            // in which icons and particles fly together.
            series.Add(new ChangeStateAction("stop", () => AnimBeforeFlySoundSo.StateMachine));
            var par = ParallelActionBuilder.CreateActionBuilder();
            par.Add(AddFlyAnimations(featureBuilderViewInfo, dto, GameFieldPresenter));
            // Must stay after AddFlyAnimations, because that call runs Create on the fly resource
            // whose instance AddParticlesFlyAnimations reads to get the duration.
            par.Add(AddParticlesFlyAnimations(featureBuilderViewInfo, dto));
            series.Add(par.Build());
            return new PlayInChannelAction("FlyChanellId", series.Build(), actionFeatureContext.AnimationPlayer, true);
        }
        
        private GameFieldPresenter.GameFieldPresenter InitParticlesGameFieldPresenter(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, FlyIconModelDto dto)
        {
            var instances = featureBuilderViewInfo.GetAllResourceReferencesByPath(_flyingIconsParticlesResourcePath);
            var referenceResourceProvider = new Dictionary<IIconLocation, IReferenceResourceProvider>();
            // Pairs icons with particle instances by position: with three icons, icon 0 gets
            // instances[0], icon 1 gets instances[1] and icon 2 gets instances[2]. There must be
            // at least as many instances as icons, or the index goes out of range. An icon
            // location equal to an earlier one makes Add throw.
            for (var i = 0; i < dto.FlyIconInfos.Count; i++)
            {
                referenceResourceProvider.Add(dto.FlyIconInfos[i], new ReferenceResourceProvider(instances[i].Instance));
            }
            // Uses the same feature holder as the main presenter, so particles and icons sit in
            // one container.
            var gameFieldPresenter = new GameFieldPresenter.GameFieldPresenter(
                actionFeatureContext.PositionOnReelsDto, 
                FeatureHolder,
                new CompositeReferenceResourceProvider(referenceResourceProvider));
            gameFieldPresenter.Init();
            return gameFieldPresenter;
        }

        private AbstractIntervalAction AddParticlesFlyAnimations(IFeatureBuilderViewInfo featureBuilderViewInfo, FlyIconModelDto dto)
        {
            var par = ParallelActionBuilder.CreateActionBuilder();
            // The particles reuse the 'show' state duration of the icon's fly_key control so that
            // both reach the pin together; here the value is passed without the int cast that
            // AddFlyAnimations applies.
            var durationf = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath).Instance.FindById<ControlNode>("fly_key").FindStateDuration("show");
            foreach (var itemInfos in dto.FlyIconInfos)
            {
                var series = SeriesActionBuilder.CreateActionBuilder();

                // The particle presenter is called with an empty id, where the icon presenter uses
                // fly_key.
                series.Add(_particlesGameFieldPresenter.Show(string.Empty, itemInfos));

                series.Add(_particlesGameFieldPresenter.MoveToPinCenter(string.Empty, itemInfos, PinCenter, durationf));

                par.Add(series.Build());
            }
            
            // Added once, beside the per-icon series rather than inside each one.
            par.Add(_particlesGameFieldPresenter.PlayAndWaitAll(string.Empty, "show"));
            return par.Build();
        }

        protected override AbstractIntervalAction DisposeActionsSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // First hides and disposes both presenters, then releases the main fly resource and
            // every particle resource, all in one QuickSeriesAction.
            var reference = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath);
            var particlesReferences = featureBuilderViewInfo.GetAllResourceReferencesByPath(_flyingIconsParticlesResourcePath);
            
            var actionList = new List<AbstractIntervalAction>();
            actionList.Add(GameFieldPresenter.HideAll());
            actionList.Add(GameFieldPresenter.Dispose());
            actionList.Add(new DisposeResourceAction(reference));
            actionList.Add(_particlesGameFieldPresenter.HideAll());
            actionList.Add(_particlesGameFieldPresenter.Dispose());
            foreach (var particlesReference in particlesReferences)
            {
                actionList.Add(new DisposeResourceAction(particlesReference));
            }
            return new QuickSeriesAction(actionList, true);
        }
    }
}
