/*
 * Drives a feature in which marked reel icons fly from their reel positions to a pin node.
 * OnInitialize resolves the scene nodes, the fly sound and the reel engines once. The four
 * animation sets are then used in order: Intro plays each icon's own animation and starts the
 * pre-fly state; FlyAnim builds a presenter over the fly resource and moves one fly_key per icon
 * to the pin; SplashAfterFly shows the splash; DisposeActions hides and releases what FlyAnim
 * created. GameFieldPresenter is shared between FlyAnim and DisposeActions, so FlyAnim must come
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources.FlyReferenceRenderObject
{
    internal class FlyRenderReferenceObjectActionSource: FeatureActionSourceBase
    {
        /// <summary>
        /// A value of -1 means no swap; any other value is the draw id that reel icons change to
        /// when they take off.
        /// </summary>
        private readonly int _replaceFlyIconId;
        private IReadOnlyList<ReelEngine> _reelEngines;
        private SoundPlayerNode _flySound;
        protected readonly string FlyingIconsResourcePath;
        /// <summary>
        /// This field and the node fields after it are filled in OnInitialize and stay null before
        /// it runs.
        /// </summary>
        protected ContainerNode FeatureHolder;
        protected ContainerNode PinCenter;
        protected ControlNode AnimBeforeFlySoundSo;
        protected GameFieldPresenter.GameFieldPresenter GameFieldPresenter;
        protected ControlNode Splash;
        

        public FlyRenderReferenceObjectActionSource(string flyingIconsResourcePath, int replaceFlyIconId = -1)
        {
            _replaceFlyIconId = replaceFlyIconId;
            FlyingIconsResourcePath = flyingIconsResourcePath;
        }

        protected override Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            // These keys are the ids callers pass to GetAnimationById; renaming one breaks every
            // lookup that uses the old id.
            return new Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Intro Set", IntroSetFunc},
                {"FlyAnim", FlyAnimSetFunc},
                {"SplashAfterFly", SplashAfterFlySetFunc},
                {"DisposeActions", DisposeActionsSetFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws unless the context is a MultiEngineFeatureInitializeContext. Its
            // engines are later indexed by each icon's GameFieldIndex.
            _reelEngines = ((MultiEngineFeatureInitializeContext)featureInitializeContext).ReelEngines;
            // Nodes are found by fixed ids in the root scene, so holder_feature, pin_flyIcon,
            // splash_after_fly and anim_before_fly_sound must match node ids there.
            FeatureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("holder_feature");
            PinCenter = featureInitializeContext.RootScene.BfSearch<ContainerNode>("pin_flyIcon");
            Splash = featureInitializeContext.RootScene.BfSearch<ControlNode>("splash_after_fly");
            AnimBeforeFlySoundSo = featureInitializeContext.RootScene.BfSearch<ControlNode>("anim_before_fly_sound");
            _flySound = GetSoundById(featureInitializeContext, "sound_fly");
        }

        protected GameFieldPresenter.GameFieldPresenter InitGameFieldPresenter(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)    
        {
            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath);
            // A new presenter is made on each call, positioned by the context's PositionOnReelsDto
            // and placed under FeatureHolder.
            var gameFieldPresenter = new GameFieldPresenter.GameFieldPresenter(
                actionFeatureContext.PositionOnReelsDto,
                FeatureHolder,
                new ReferenceResourceProvider(resourceReference.Instance));
            gameFieldPresenter.Init();
            return gameFieldPresenter;
        }

        private AbstractIntervalAction IntroSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var dto = (FlyIconModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            
            parallelActionBuilder.Add(new ChangeStateAction("play", () => AnimBeforeFlySoundSo.StateMachine));
            
            foreach (var itemInfos in dto.FlyIconInfos)
            {
                // Each icon's animation plays on the reel engine chosen by its GameFieldIndex; for
                // example, an icon with index 1 uses _reelEngines[1].
                parallelActionBuilder.Add(new PlayIconAnimationAction(
                    _reelEngines[itemInfos.GameFieldIndex],
                    itemInfos,"")
                );
            }
            return parallelActionBuilder.Build();
        }
        
        protected virtual AbstractIntervalAction FlyAnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var dto = (FlyIconModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            // Overwrites the shared presenter, so DisposeActions disposes the one from the latest
            // FlyAnim call.
            GameFieldPresenter = InitGameFieldPresenter(featureBuilderViewInfo, actionFeatureContext);

            var series = SeriesActionBuilder.CreateActionBuilder();
            series.Add(new ChangeStateAction("stop", () => AnimBeforeFlySoundSo.StateMachine));
            series.Add(AddFlyAnimations(featureBuilderViewInfo, dto, GameFieldPresenter));
            
            return series.Build();
        }

        protected virtual AbstractIntervalAction SplashAfterFlySetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return new ChangeStateAction("show", () => Splash.StateMachine);
        }

        /// <summary>
        /// Needs the GameFieldPresenter created by FlyAnim. In series, it hides the presenter,
        /// disposes it and then releases the fly resource.
        /// </summary>
        protected virtual AbstractIntervalAction DisposeActionsSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var reference = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath);
            return new QuickSeriesAction( 
                GameFieldPresenter.HideAll(),
                GameFieldPresenter.Dispose(),
                new DisposeResourceAction(reference)
            );
        }

        protected AbstractIntervalAction AddFlyAnimations(IFeatureBuilderViewInfo featureBuilderViewInfo, FlyIconModelDto dto, GameFieldPresenter.GameFieldPresenter gameFieldPresenter)
        {
            var reference = featureBuilderViewInfo.GetResourceReferenceByPath(FlyingIconsResourcePath);
            // Creates the fly resource instance before the duration is read from it below.
            reference.Create();

            var par = ParallelActionBuilder.CreateActionBuilder();

            // The fly time is the length of fly_key's 'show' state. If that length is fractional,
            // the int cast truncates it; for example, 1200.7 becomes 1200.
            int duration = (int)reference.Instance.FindById<ControlNode>("fly_key").FindStateDuration("show");
            
            // The sound plays once for the whole flight, not once per icon.
            par.Add(new PlaySoundOnceAction(() => _flySound));

            // All per-icon steps go into one parallel block, so the show, icon swap, move and
            // 'show' play of every icon start together.
            foreach (var itemInfos in dto.FlyIconInfos)
            {
                par.Add(gameFieldPresenter.Show("fly_key", itemInfos));

                par.Add(ChangeIconsToStaticAction(itemInfos));
                    
                par.Add(gameFieldPresenter.MoveToPinCenter("fly_key",itemInfos, PinCenter, duration));

                par.Add(gameFieldPresenter.PlayAndWaitAll("fly_key", "show"));
            }
            
            return par.Build();
        }

        private AbstractIntervalAction ChangeIconsToStaticAction(ReelLinePositionIconInfo itemInfos)
        {
            // With the default -1, no reel icon is changed, and a zero-length empty action stands
            // in its slot. With an id of, say, 12, the icon at that reel and line on its engine is
            // redrawn with draw id 12.
            if(_replaceFlyIconId != -1)
                return new ChangeReelIconDrawIdAction(_reelEngines[itemInfos.GameFieldIndex], _replaceFlyIconId, itemInfos.ReelIndex, itemInfos.LineIndex, true);

            return new EmptyIntervalAction(0);
        } 
        
        private static SoundPlayerNode GetSoundById(IFeatureInitializeContext featureInitializeContext, string id)
        {
            // Finds the node with the given id in the sound scene and takes the first
            // SoundPlayerNode found under it by type.
            return featureInitializeContext.SoundScene.FindById<AbstractNode>(id).FindByType<SoundPlayerNode>().First();
        }
    }
}
