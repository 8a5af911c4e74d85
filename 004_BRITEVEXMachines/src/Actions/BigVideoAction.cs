/*
 * Builds a timed animation for the super stack that the detector finds in a spin response. For a
 * valid stack it starts the big video, the repeated animation on each additional icon and the
 * stack icon's sound, all in parallel. It then waits for the activator's animation duration and
 * stops all of them in parallel. The stack is resolved once in the constructor, so Build always
 * reflects the response given at construction. An invalid stack yields an empty zero-length action
 * instead.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.BigVideo;
using BRITEVEX.Machines.Slots.Games.Common.SuperStacks;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class BigVideoAction : BaseAction
    {
        /// <summary>
        /// The same name is used by both the start and the stop helpers, so each stop targets
        /// exactly the animation that was started.
        /// </summary>
        private const string RepeatedActionName = "repeated";

        private readonly ReelEngine _reelEngine;
        private readonly IIconModel _iconModel;
        private readonly BigVideoActivator _bigVideoActivator;
        private readonly SuperStackDescription _superStack;

        public BigVideoAction(ReelEngine reelEngine, IIconModel iconModel, ResponseSuperStackDetector stackDetector, Networking.Model.SpinResponseEx response,
            BigVideoActivator bigVideoActivator)
        {
            _reelEngine = reelEngine;
            _iconModel = iconModel;
            _bigVideoActivator = bigVideoActivator;
            // The stack is resolved here, and the response itself is not kept, so later changes to
            // the response do not affect Build.
            _superStack = stackDetector.GetSuperStack(response);
        }

        protected override AbstractIntervalAction Build()
        {
            // With no valid stack nothing plays, and a zero-length action still fits into any
            // enclosing sequence.
            if (!_superStack.IsValid)
            {
                return new EmptyIntervalAction(0);
            }

            // Start uses parameters built with false; the stop step builds its own with true, and
            // that flag is the only difference between them.
            BigVideoParameters parameters = new BigVideoParameters(_superStack, false);
            List<AbstractIntervalAction> startActions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() =>
                {
                    _bigVideoActivator.Start(parameters);
                })
            };
            List<AbstractIntervalAction> stopActions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() =>
                {
                    BigVideoParameters stopParameters = new BigVideoParameters(_superStack, true);
                    _bigVideoActivator.Stop(stopParameters);
                })
            };

            // Each additional icon gets a start entry and a stop entry for the same reel and row,
            // so every animation started here is stopped at the same cell.
            foreach (var currentIcon in _superStack.AdditionalIcons)
            {
                startActions.Add(StartAnimationOnIcon(currentIcon.ReelId, currentIcon.RowId, RepeatedActionName));
                stopActions.Add(StopAnimationOnIcon(currentIcon.ReelId, currentIcon.RowId, RepeatedActionName));
            }

            // The sound is looked up once at build time and captured by the closures below; a null
            // sound simply makes both closures do nothing.
            var sound = _iconModel.GetIconSound(_superStack.IconId);
            startActions.Add(new FuncIntervalAction(() =>
            {
                if (sound != null)
                {
                    sound.Play();
                }
            }));
            stopActions.Add(new FuncIntervalAction(() =>
            {
                if (sound != null)
                {
                    sound.Stop();
                }
            }));
            stopActions.Add(ActionPlans.Sounds.Stop(_iconModel.GetIconSound(_superStack.IconId)));

            // Everything in the start list begins together, so the video, the icon animations and
            // the sound are in step.
            ParallelInterval startInterval = new ParallelInterval(startActions);
            startInterval.Beginning += () =>
            {
                _bigVideoActivator.Start(parameters);
            };
            ParallelInterval stopInterval = new ParallelInterval(stopActions);

            // The total time is the start interval, then the activator's reported duration, then
            // the stop interval.
            return new SequenceInterval(
                startInterval,
                ActionPlans.Delay(_bigVideoActivator.AnimationDuration()),
                stopInterval);
        }

        private AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex, string actionName)
        {
            return new FuncIntervalAction(() =>
            {
                // The entity is fetched when the action runs, not when it is built, so it is
                // whatever entity is stopped at that cell at that moment.
                var entity = _reelEngine.GetStopedEntity(reelIndex, lineIndex);
                _reelEngine.StartAnimation(entity, actionName);
            });
        }

        private AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex, string actionName)
        {
            return new FuncIntervalAction(() =>
            {
                var entity = _reelEngine.GetStopedEntity(reelIndex, lineIndex);
                _reelEngine.StopAnimation(entity, actionName);
            });
        }
    }
}
