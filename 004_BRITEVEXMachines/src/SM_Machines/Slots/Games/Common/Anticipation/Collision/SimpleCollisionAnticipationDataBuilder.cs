/*
 * Merges the anticipation event lists of several anticipators into one list. With a single list,
 * it returns a clone of that list unchanged. Otherwise it processes configs in ascending Priority.
 * The first list for a game field is cloned in, and its anticipator ids, priorities and low-level
 * data are reset. Later lists on the same field only fill reel state values still at -1, so lower
 * Priority values take precedence. Only clones enter the result, and the input lists are not
 * modified here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Collision
{
    internal class SimpleCollisionAnticipationDataBuilder : ICollisionAnticipationDataBuilder
    {
        public IReadOnlyList<AnticipationEvent> Collision(IReadOnlyList<IReadOnlyList<AnticipationEvent>> allAnticipationEvents, IReadOnlyList<AnticipationBaseTypeConfig> configs, SpinResponseEx currentResponse)
        {
            var collision = new List<AnticipationEvent>();

            // The single-list case skips the reset, so its events keep their anticipator ids,
            // priorities and low-level data.
            if (allAnticipationEvents.Count == 1)
            {
                collision = CloneEvents(allAnticipationEvents.FirstOrDefault());
                return collision;
            }

            foreach (var anticipationConfig in GetSortedConfigs(configs))
            {
                // Picks the list whose first event carries this config's anticipator id.
                var newAnticipationEvents = allAnticipationEvents.First(e => e.FirstOrDefault().AnticipatorId == anticipationConfig.AnticipatorId);

                // A game field not yet in the result is taken whole. The reset then runs over the
                // entire result, including events added earlier.
                if (collision.IsNullOrEmpty() || !collision.Any(anticipationEvent => anticipationEvent.GameFieldIndex == anticipationConfig.GameFieldId))
                {
                    collision.AddRange(CloneEvents(newAnticipationEvents));
                    ResetNotActualValues(collision);
                    continue;
                }

                foreach (var anticipationEvent in newAnticipationEvents)
                {
                    // Matches events by game field and reel, then each state by game field and
                    // reel, and merges donor values into the matched clone.
                    var collisionEvent = collision.First(e => e.GameFieldIndex == anticipationEvent.GameFieldIndex && e.ReelIndex == anticipationEvent.ReelIndex);

                    foreach (var reelState in anticipationEvent.States)
                    {
                        var reelStateFromCollision = collisionEvent.States.First(s => s.GameFieldIndex == reelState.GameFieldIndex && s.ReelIndex == reelState.ReelIndex);

                        MergeAnticipatorStateToCurrent(reelStateFromCollision, reelState);
                    }
                }
            }

            return collision;
        }

        protected void MergeAnticipatorStateToCurrent(AnticipatorState currentState, AnticipatorState donorState)
        {
            currentState.Speed = GetActualValue(currentState.Speed, donorState.Speed);
            currentState.Background = GetActualValue(currentState.Background, donorState.Background);
            currentState.Highlight = GetActualValue(currentState.Highlight, donorState.Highlight);
            currentState.Foreground = GetActualValue(currentState.Foreground, donorState.Foreground);
            currentState.AdditionalTimeInContinuous = GetActualValue(currentState.AdditionalTimeInContinuous, donorState.AdditionalTimeInContinuous);
            currentState.AnticipationAccelerateTime = GetActualValue(currentState.AnticipationAccelerateTime, donorState.AnticipationAccelerateTime);
            currentState.SoundStopReel = GetActualValue(currentState.SoundStopReel, donorState.SoundStopReel);
            currentState.StoppedIconAnim = GetActualValue(currentState.StoppedIconAnim, donorState.StoppedIconAnim);
            currentState.Sound = GetActualValue(currentState.Sound, donorState.Sound);
        }

        /// <summary>
        /// -1 marks an unset value. Current -1 and donor 4 gives 4, current 2 and donor 4 gives 2,
        /// and both at -1 stays -1.
        /// </summary>
        protected int GetActualValue(int currentValue, int donorValue)
        {
            if (donorValue != -1 && currentValue == -1)
            {
                return donorValue;
            }

            return currentValue;
        }

        protected List<AnticipationEvent> CloneEvents(IReadOnlyList<AnticipationEvent> events)
        {
            var cloneEvents = new List<AnticipationEvent>();

            foreach (var anticipationEvent in events)
            {
                cloneEvents.Add(anticipationEvent.Clone());
            }

            return cloneEvents;
        }

        protected void ResetNotActualValues(List<AnticipationEvent> events)
        {
            foreach (var anticipationEvent in events)
            {
                anticipationEvent.Priority = -1;
                anticipationEvent.AnticipatorId = -1;

                foreach (var state in anticipationEvent.States)
                {
                    state.LowLevelData = null;
                    state.AnticipatorId = -1;
                }
            }
        }

        /// <summary>
        /// Sorts a copy ascending by Priority, so the caller's list keeps its order. List.Sort is
        /// not stable, so configs with equal priority can come out in any order.
        /// </summary>
        protected IReadOnlyList<AnticipationBaseTypeConfig> GetSortedConfigs(IReadOnlyList<AnticipationBaseTypeConfig> configs)
        {
            var sortedConfigs = new List<AnticipationBaseTypeConfig>(configs);
            sortedConfigs.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            return sortedConfigs;
        }
    }
}
