/*
 * Builds the win-line animation for game 325 on the double-icon free-fall plan. The line
 * animations run with the draw order swapped, then swapped back, and in parallel with a sound
 * sequence. Wilds count as doubled only on lines that also hold a high icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.Games.Common;
using Line = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game325
{
    internal class DragonLoreActionPlanBuilder : DoubleIconsFreeFallActionPlanBuilder
    {
        /// <summary>
        /// Copies of the constructor lists, kept because the base's _doubleIcons is private and
        /// this class's IsDoubled needs both lists.
        /// </summary>
        private readonly List<int> _doubleIcons;
        private readonly List<int> _wildIcons;

        public DragonLoreActionPlanBuilder(FreeFallReelsEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, IReelsIconsObject animRenderer, FastString animationName, FastString bangAnimName, float fallDelay, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, List<int> doubleIcons) : base(engine, lineModel, lineRenderer, animRenderer, animationName, bangAnimName, fallDelay, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator, doubleIcons)
        {
            this._doubleIcons = doubleIcons;
            this._wildIcons = wildIcons;
        }

        protected override AbstractIntervalAction LineAnimation(IReelsLinesObject renderer, AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<List<int>> viewReels)
        {
            var actions = new List<AbstractIntervalAction>();
            // SwapDrawOrder runs before and after the line animations, so the draw order is
            // changed for the animations and then restored.
            actions.Add(new FuncAction(SwapDrawOrder, true));
            actions.Add(Line.StartLineAnimations(engine, renderer, animationData, this.animationName, blinkDuration, blinkIterations, WildIcons,
                WildEnumerator, viewReels, this.wildActivator));
            actions.Add(new FuncAction(SwapDrawOrder, true));
            var animActions = new SequenceAction(actions);

            // The sound sequence runs alongside the animation sequence, not after it.
            var soundAction = GetSoundAction(animationData, blinkDuration, blinkIterations, sounds);

            if (actions.Count > 0)
            {
                return new ParallelAction(animActions, soundAction);
            }

            return new EmptyAction();
        }

        private AbstractIntervalAction GetSoundAction(AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds)
        {
            var actions = new List<AbstractIntervalAction>();
            // Builds a blink action only to read its Duration. This delay holds back the per-line
            // sounds until one full blink cycle has passed.
            var duration = Line.Blink(null, blinkDuration, blinkIterations).Duration;
            actions.Add(Sounds.Pause(sounds.GetStartSpinSound()));
            // Stopping the win sound before playing it makes it start over from the beginning on
            // every win.
            actions.Add(Sounds.Stop(sounds.GetWinSound()));
            actions.Add(Sounds.Play(sounds.GetWinSound()));
            actions.Add(Delay(duration));
            actions.AddRange(RegularWildActionPlans.Sounds.GetSingleLinesSoundActionList(engine, animationData, animationName, blinkDuration, blinkIterations, WildIcons));
            return new SequenceAction(actions);
        }

        protected override bool IsDoubled(int drawIdx, ReelsEngine.BaseGame.ReelNetAPI.Line winLine, IReadOnlyList<List<int>> viewReels)
        {
            // An icon qualifies either because it is in the double list, or because it is a wild
            // on a win line that also holds an icon from HighIcons. Positions are decoded the same
            // way as in the base. For example, a wild qualifies on a line that contains a high
            // icon and does not qualify on a line of only low icons.
            return this._doubleIcons.Contains(drawIdx) || (this._wildIcons.Contains(drawIdx) && winLine.IconsIndexes.Any(icon => DragonLoreConstants.HighIcons.Contains(viewReels[icon % reelCount][icon / reelCount])));
        }
    }
}
