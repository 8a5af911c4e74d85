/*
 * Builds the action plans that the engine plays for a falling-reel slot. The win-line animation
 * runs alongside a separate timed sound track. Bang animations gain a particle animation. A
 * regular spin stop makes bonus icons blink while three bonuses are still reachable, then sets
 * them back to "default". The particle animator given at construction is only asked here to create
 * its action.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using Sounds = ReelsEngine.BaseGame.ActionPlans.Sounds;
using Line = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    internal class CrystalSpellsActionPlanBuilder : FreeFallSlot.FreeFallActionPlanBuilder
    {
        private CrystalSpellsParticleAnimator _particleAnimator;

        public CrystalSpellsActionPlanBuilder(FreeFallReelsEngine engine, ILineModel lineModel,
            IReelsLinesObject lineRenderer, IReelsIconsObject animRenderer, FastString animationName,
            FastString bangAnimName, float fallDelay, IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, CrystalSpellsParticleAnimator particleAnimator)
            : base(engine, lineModel, lineRenderer, animRenderer, animationName, bangAnimName, fallDelay, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _particleAnimator = particleAnimator;
        }

        protected override AbstractIntervalAction LineAnimation(IReelsLinesObject renderer,
            AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds,
            List<List<int>> viewReels)
        {
            // SwapDrawOrder runs before and after the line animation inside one sequence, and the
            // sound track plays in parallel with that whole sequence.
            List<AbstractIntervalAction> wildActions = new List<AbstractIntervalAction>();
            wildActions.Add(new FuncAction(SwapDrawOrder, true));
            wildActions.Add(Line.StartLineAnimations(engine, renderer, animationData, animationName, blinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator));
            wildActions.Add(new FuncAction(SwapDrawOrder, true));

            SequenceAction wildSeq = new SequenceAction(wildActions);
            AbstractIntervalAction soundAction = GetSoundAction(animationData, blinkDuration, blinkIterations, sounds);

            return wildActions.Count > 0
                ? new ParallelAction(wildSeq, soundAction)
                : new EmptyAction();
        }

        private AbstractIntervalAction GetSoundAction(
            AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds)
        {
            List<AbstractIntervalAction> soundActions = new List<AbstractIntervalAction>();
            // Blink is built with no renderer only to read its duration. That duration sets how
            // long the win sound plays before the per-line sounds start.
            float blinkActionDuration =
                Line.Blink(null, blinkDuration, blinkIterations).Duration;
            // The order is: pause the spin sound, stop and restart the win sound, wait for the
            // blink duration, then play the line sounds.
            soundActions.Add(Sounds.Pause(sounds.GetStartSpinSound()));
            soundActions.Add(Sounds.Stop(sounds.GetWinSound()));
            soundActions.Add(Sounds.Play(sounds.GetWinSound()));
            soundActions.Add(Delay(blinkActionDuration));
            soundActions.AddRange(Common.RegularWildActionPlans.Sounds.GetSingleLinesSoundActionList(engine, animationData, animationName,
                blinkDuration, blinkIterations, WildIcons));
            return new SequenceAction(soundActions);
        }

        protected override List<AbstractIntervalAction> CollectBangAnimationActions(
            List<List<int>> oldViewReels, SetArray<int>[] reels)
        {
            // The particle animation is added only when the base produced bang actions, so a
            // cascade with nothing to explode plays no particles. It reads the first reel of both
            // the new and the old view.
            var actions = base.CollectBangAnimationActions(oldViewReels, reels);
            if (actions != null && actions.Count > 0)
            {
                actions.Add(_particleAnimator.CreateParticleAnimation(reels[0], oldViewReels[0]));
            }
            return actions;
        }

        public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            List<AbstractIntervalAction> stopActions = new List<AbstractIntervalAction>();
            List<SceneObject> sceneObjects = new List<SceneObject>();
            for (int reelIndex = 0; reelIndex < Engine.ReelConfig.ReelCount; reelIndex++)
            {
                int i = reelIndex;
                stopActions.Add(StopReel(i, viewReels[i], config, sounds));
                for (int iconIndex = 0; iconIndex < Engine.ReelConfig.LineCount; iconIndex++)
                {
                    // A bonus (id 0) blinks only while three bonuses can still be reached: the
                    // reels left, including this one, plus the bonuses already counted must be at
                    // least 3. With five reels, a bonus on the first reel gives 5 - 0 + 0 = 5 and
                    // blinks. On reel index 3 with none earlier, 5 - 3 + 0 = 2, so it stays still.
                    if (viewReels[reelIndex][iconIndex] == 0 && Engine.ReelConfig.ReelCount - reelIndex + sceneObjects.Count >= 3)
                    {
                        // The non-animated icon for id 0 on this reel is requested. A null result
                        // is skipped and not counted.
                        SceneObject icon = engine.IconModel.Icon(reelIndex, 0, false);
                        if (icon != null)
                        {
                            sceneObjects.Add(icon);
                            stopActions.Add(new FuncAction(() => icon.StateMachine.PostEvent(new ParamEvent<FastString>(In.A.String("blink"))), true));
                        }
                    }
                }
            }

            AbstractIntervalAction particleAction = new EmptyAction();
            // Each icon that blinked is sent "default" afterwards. If none blinked, an empty
            // action takes that slot in the final sequence.
            List<AbstractIntervalAction> hideIconActions =
                sceneObjects.Select(i => new FuncAction(() => i.StateMachine.PostEvent(new ParamEvent<FastString>(In.A.String("default"))), true))
                    .Cast<AbstractIntervalAction>().ToList();
            if (hideIconActions.Count > 0)
            {
                particleAction = new ParallelAction(hideIconActions);
            }

            // All reel stops finish first, then the start-spin sound fades out, then the icons are
            // reset.
            return new SequenceAction(new ParallelAction(stopActions), Sounds.FadeStop(sounds.GetStartSpinSound()), particleAction);
        }
    }
}
