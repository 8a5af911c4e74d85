/*
 * Drives one anticipator scene object per reel column, where several anticipation animations can
 * overlap on the same reel. Start records the animation number in that reel's list and switches
 * the object to the matching start state. Stop removes the number and falls back to the most
 * recently started animation still active, or to the stop state once none remain.
 * AnimationDuration reads the length of a start state's action. When the container is null, no
 * lists are built and all three methods do nothing, with AnimationDuration returning 0.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Events;
    using Evtero.Scene;
    using ReelsEngine;
    using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

    internal class MultipleAnticipatorActivator : IReelAnimationActivator
    {
        private readonly AnimationNameConvention _nameConvention;
        /// <summary>
        /// Indexed by reel number. An entry is null when no child named reel_{i} is found, and the
        /// methods skip such reels.
        /// </summary>
        private readonly List<SceneObject> _anticipators;
        /// <summary>
        /// Per reel, the animation numbers started but not yet stopped, in start order. The last
        /// entry is the one shown.
        /// </summary>
        private readonly List<List<int>> _activeList;

        public MultipleAnticipatorActivator(SceneObject anticipatorContainer, int columns, AnimationNameConvention nameConvention)
        {
            if (anticipatorContainer != null)
            {
                _activeList = new List<List<int>>();
                _nameConvention = nameConvention;

                _anticipators = new List<SceneObject>(columns);
                for (int i = 0; i < columns; i++)
                {
                    _activeList.Add(new List<int>());
                    _anticipators.Add(anticipatorContainer.BFSearch<SceneObject>(FastString.Make($"reel_{i}")));
                }
            }
        }

        public ReelEngine Engine { get; set; }

        public void Start(IReelActivatorParameters parameters)
        {
            if (_anticipators != null && _anticipators[parameters.ReelNumber] != null)
            {
                _activeList[parameters.ReelNumber].Add(parameters.AnimationNumber);
                _anticipators[parameters.ReelNumber].StateMachine.PostEvent(new ParamEvent<FastString>(_nameConvention.GetStartStateName(parameters.AnimationNumber)));
            }
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            if (_anticipators != null && _anticipators[parameters.ReelNumber] != null)
            {
                // List.Remove drops only the first matching entry, so a number started twice needs
                // two stops. For example, Start 2, Start 5, Stop 5 reposts the start state of 2,
                // and a later Stop 2 posts the stop state.
                var list = _activeList[parameters.ReelNumber];
                list.Remove(parameters.AnimationNumber);
                _anticipators[parameters.ReelNumber].StateMachine.PostEvent(
                    list.Count > 0
                        ? new ParamEvent<FastString>(_nameConvention.GetStartStateName(list.Last()))
                        : new ParamEvent<FastString>(_nameConvention.GetStopStateName()));
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            AbstractIntervalAction animStateAction;
            // Unlike Start and Stop, this also checks the reel number against the list length,
            // returning 0 for an out-of-range reel. It also returns 0 when the start state has no
            // registered action.
            if (_anticipators != null && parameters.ReelNumber < _anticipators.Count && _anticipators[parameters.ReelNumber] != null)
            {
                if (_anticipators[parameters.ReelNumber].Actions.TryGetValue(_nameConvention.GetStartStateName(parameters.AnimationNumber), out animStateAction))
                {
                    return animStateAction.Duration;
                }
            }
            return 0;
        }
    }
}
