/*
 * Builds one interval action that posts a state machine event with the given state name to one or
 * more scene nodes. Each node gets its own series: the event post, plus, when requested, an empty
 * wait as long as that state. The per-node series are then joined either in series or in parallel.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    public class ChangeStateIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ControlNode[] _sceneObjects;
        private readonly string _stateName;
        private readonly bool _withStateDuration;
        private readonly bool _doParallel;
        private readonly bool _playOnEnd;

        /// <summary>
        /// A null node becomes an empty array, so the chained constructor throws. This overload
        /// defaults doParallel to false, while the array overload defaults it to true.
        /// </summary>
        public ChangeStateIntervalActionBuilder(ControlNode sceneObject, string stateName, bool withStateDuration = true, bool doParallel = false, bool playOnEnd = true) 
            : this(sceneObject != null ? new[] { sceneObject } : new ControlNode[0], stateName, withStateDuration, doParallel, playOnEnd)
        {
            
        }

        public ChangeStateIntervalActionBuilder(ControlNode[] sceneObjects, string stateName,
            bool withStateDuration = true, bool doParallel = true, bool playOnEnd = true)
        {
            // A null array throws on Length before this check is reached.
            if (sceneObjects.Length == 0)
            {
                throw new InvalidOperationException("Scene Objects array can't be empty.");
            }

            _sceneObjects = sceneObjects;
            _stateName = stateName;
            _withStateDuration = withStateDuration;
            _doParallel = doParallel;
            _playOnEnd = playOnEnd;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            var actions = new List<AbstractIntervalAction>();
            for (int i = 0; i < _sceneObjects.Length; i++)
            {
                var funcActions = new List<AbstractIntervalAction>();
                var sceneObject = _sceneObjects[i];

                funcActions.Add(new FuncIntervalAction(() =>
                {
                    NodeExtensions.PostStateMachineEvent(sceneObject, _stateName);
                }, _playOnEnd));

                // The wait is skipped when the node has no state machine, so such a node
                // contributes only the event post, with no added duration.
                if (_withStateDuration && sceneObject.StateMachine != null)
                {
                    funcActions.Add(new EmptyIntervalAction(0).WithDuration(sceneObject.FindStateDuration(_stateName)));
                }

                actions.Add(new SeriesAction(funcActions));
            }

            // Example: two nodes whose waits last 1 and 2 units take their sum, 3, when joined in
            // series, and the longer, 2, when joined in parallel, assuming the posts themselves
            // take no time.
            if (_doParallel == false)
            {
                return new SeriesAction(actions);
            }

            return new ParallelInterval(actions);
        }
    }
}
