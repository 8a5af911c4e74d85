/*
 * Turns the icon animation model into runnable actions. "Play Set" starts the named animation on
 * each stopped icon entity, optionally plays its sound, and waits for the animation's duration.
 * Everything runs in parallel, so the set lasts as long as the longest animation. "Stop Set" stops
 * all animations on the engines involved. The reel engines and the log writer arrive in
 * OnInitialize, so they are available only after initialization.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsAnimationFeature
{
    internal class IconsAnimationFeatureActionSource : FeatureActionSourceBase
    {
        private readonly string _animationName;
        private IReadOnlyList<ReelEngine> _reelEngines;
        private IFeatureBuilderLogWriter _featureBuilderLogWriter;
        private readonly bool _shouldPlayIconSound;

        /// <summary>
        /// An empty animation name is the default that the plain feature set relies on.
        /// </summary>
        public IconsAnimationFeatureActionSource(bool shouldPlayIconSound = false, string animationName = "")
        {
            _animationName = animationName;
            _shouldPlayIconSound = shouldPlayIconSound;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, 
            AbstractIntervalAction>> FillAnimationSets()
        {
            // The base class selects these functions by these exact names, so renaming a key
            // disconnects it from whatever requests that set.
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Play Set", PlayIconsAnimationAction},
                {"Stop Set", StopAnimIconEntity},
                
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _reelEngines = featureInitializeContext.ReelEngines;
            _featureBuilderLogWriter = featureInitializeContext.FeatureLogWriter;
        }

        private AbstractIntervalAction PlayIconsAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionInitializeContext)
        {
            var dto = (IconsAnimationModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // All per-icon intervals are added to one parallel builder, so icons animate at once,
            // not one after another.
            IActionBuilder actionsToRun = ParallelActionBuilder.CreateActionBuilder();
            
            foreach (var animateIconsInfo in dto.AnimationIconsInfo)
            {
                // GameFieldIndex from the model selects the engine and must be a valid index into
                // the initialized engine list.
                var reelEngine = _reelEngines[animateIconsInfo.GameFieldIndex];
                Entity entity = reelEngine.GetStopedEntity(animateIconsInfo.ReelIndex, animateIconsInfo.LineIndex);

                // A missing entity is logged and skipped, so the remaining icons still animate.
                if (entity == null)
                {
                    _featureBuilderLogWriter.WriteToLog(string.Empty, $"IconsAnimationFeature: Entity is null for gameField {animateIconsInfo.GameFieldIndex} reel {animateIconsInfo.ReelIndex} line {animateIconsInfo.LineIndex}", null);
                }
                else
                {
                    // Each icon gets its own parallel group of start, sound and delay. The delay
                    // keeps the group running until the animation duration resolved now for this
                    // icon and name has elapsed.
                    actionsToRun.Add(new ParallelInterval(new AbstractIntervalAction[]
                    {
                        new FuncIntervalAction(() => reelEngine.StartAnimation(entity, _animationName), true),
                        _shouldPlayIconSound
                            ? (AbstractIntervalAction) new PlaySoundAction(reelEngine.IconModel.GetIconSound(animateIconsInfo.IconId))
                            : new EmptyIntervalAction(0),
                        new DelayAction(new GetIconAnimationDurationCommand(reelEngine, animateIconsInfo.IconId, _animationName).GetCommandResult())
                    }));
                }
            }

            return actionsToRun.Build();
        }

        private AbstractIntervalAction StopAnimIconEntity(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionInitializeContext)
        {
            var dto = (IconsAnimationModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            IActionBuilder actionsToRun = ParallelActionBuilder.CreateActionBuilder();

            // One stop call is queued per icon, so an engine holding several animated icons
            // receives StopAllAnimations several times. An empty model yields an empty parallel
            // action.
            foreach (var animateIconsInfo in dto.AnimationIconsInfo)
            {
                var reelEngine = _reelEngines[animateIconsInfo.GameFieldIndex];

                actionsToRun.Add(new FuncIntervalAction(() =>
                {
                    reelEngine.StopAllAnimations();
                }, true));
            }

            return actionsToRun.Build();
        }
    }
}
