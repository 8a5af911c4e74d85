/*
 * Holds the featureIds for one trigger and turns them into a single action. Forced features all
 * run in parallel. Alongside them, the level lists run one after another in ascending slot order,
 * and the features inside each level run in parallel.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction;
using BRITEVEX.SlotEventDispatcher;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Core
{
    public class ArtEngineRegister
    {
        /// <summary>
        /// The component never fills this list, so for configured triggers the upper branch is
        /// empty.
        /// </summary>
        public List<string> ForceAnim = new List<string>();

        /// <summary>
        /// Ten fixed slots indexed by level; an empty slot stays null and is skipped.
        /// </summary>
        public List<string>[] AnimLevelCollections = new List<string>[10];
        
        private readonly Lazy<ISlotEventDispatcher> _dispatchEvent;

        public ArtEngineRegister(Lazy<ISlotEventDispatcher> dispatchEvent)
        {
            _dispatchEvent = dispatchEvent;
        }

        /// <summary>
        /// The dispatcher is resolved on the first Build and then reused. For example, level 0
        /// holding [A, B] and level 2 holding [C] give Series(Parallel(A, B), Parallel(C)), running
        /// in parallel with an empty upper branch.
        /// </summary>
        public AbstractIntervalAction Build()
        {
            var upperLevel = new List<AbstractIntervalAction>();
            for (var i = 0; i < ForceAnim.Count; i++)
            {
                upperLevel.Add(new StartFeatureAction(ForceAnim[i], 0, _dispatchEvent.Value));
            }
            
            var lowerLevel = new List<AbstractIntervalAction> ();

            for (var i = 0; i < AnimLevelCollections.Length; i++)
            {
                if (AnimLevelCollections[i] != null)
                {
                    var levelElements = new List<AbstractIntervalAction>();
                    for (var index = 0; index < AnimLevelCollections[i].Count; index++)
                    {
                        levelElements.Add(new StartFeatureAction(AnimLevelCollections[i][index], 0, _dispatchEvent.Value));
                    }
                    lowerLevel.Add(new ParallelInterval(levelElements));
                }
            }

            AbstractIntervalAction upper = upperLevel.Count == 0 ? new EmptyIntervalAction() : new ParallelInterval(upperLevel);
            AbstractIntervalAction lower = lowerLevel.Count == 0 ? new EmptyIntervalAction() : new SeriesAction(lowerLevel);
            return new ParallelInterval(new List<AbstractIntervalAction>() { upper, lower});
        }
    }
}
