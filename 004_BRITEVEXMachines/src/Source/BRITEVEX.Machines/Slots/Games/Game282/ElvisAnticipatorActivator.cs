/*
 * Drives one anticipation scene object per reel, found as "reel_0", "reel_1" and so on under a
 * container, by posting events to their state machines. Start posts "icon_N" with N equal to 8
 * plus the reel number, and Stop posts "default". AnimationDuration reads the action stored under
 * the same "icon_N" name. With a null container, Start and Stop do nothing and AnimationDuration
 * returns 0.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    class ElvisAnticipatorActivator : IReelAnimationActivator
    {
        /// <summary>
        /// Первые 8 действий - анимация крутки.
        /// </summary>
        private const int StartActicipationReelIndex = 8;

        /// <summary>
        /// One entry per column; an entry is null when its "reel_" search finds nothing, and the
        /// list is null when the container is.
        /// </summary>
        private readonly List<SceneObject> _anticipators;

        public ReelEngine Engine { get; set; }
        
        public ElvisAnticipatorActivator(SceneObject anticipatorContainer, int columns)
        {
            if (anticipatorContainer == null)
            {
                return;
            }

            _anticipators = new List<SceneObject>(columns);
            for (var i = 0; i < columns; ++i)
                _anticipators.Add(anticipatorContainer.BFSearch<SceneObject>("reel_" + i));
        }

        public void Start(IReelActivatorParameters parameters)
        {
            // Reels whose scene object is missing are ignored.
            if (_anticipators == null || _anticipators[parameters.ReelNumber] == null)
            {
                return;
            }

            _anticipators[parameters.ReelNumber].StateMachine.PostEvent(new ParamEvent<FastString>(GetStateName(parameters.ReelNumber)));
        }

        private static string GetStateName(int reelNumber)
        {
            // Reel 2 gives "icon_10".
            return string.Format(
                "icon_{0}",
                StartActicipationReelIndex + reelNumber);
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            if (_anticipators == null || _anticipators[parameters.ReelNumber] == null)
            {
                return;
            }

            // Posting "default" returns the reel's anticipator to its resting state.
            _anticipators[parameters.ReelNumber].StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            Evtero.Actions.AbstractIntervalAction activatorAction;
            // Unlike Start and Stop this also checks the reel number against the list size,
            // returning 0 for anything missing.
            if (_anticipators != null && parameters.ReelNumber < _anticipators.Count && _anticipators[parameters.ReelNumber] != null)
            {
                if (_anticipators[parameters.ReelNumber]
                    .Actions.TryGetValue(GetStateName(parameters.ReelNumber), out activatorAction))
                {
                    return activatorAction.Duration;
                }
            }

            return 0f;
        }
    }
}
