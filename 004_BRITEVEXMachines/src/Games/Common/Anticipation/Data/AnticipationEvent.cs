/*
 * Describes one anticipation trigger on a reel of a game field, with its priority and ordered
 * anticipator states. Clone builds a new state list from each state's own Clone, so editing the
 * copy's list or states leaves the source untouched.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data
{
    using System.Collections.Generic;

    public class AnticipationEvent
    {
        public int GameFieldIndex;
        public int ReelIndex;
        public int AnticipatorId;
        public int Priority;
        public List<AnticipatorState> States;

        public AnticipationEvent Clone()
        {
            var clone = new AnticipationEvent();

            clone.GameFieldIndex = GameFieldIndex;
            clone.ReelIndex = ReelIndex;
            clone.AnticipatorId = AnticipatorId;
            clone.Priority = Priority;

            clone.States = new List<AnticipatorState>();
            foreach (var state in States)
            {
                clone.States.Add(state.Clone());
            }

            return clone;
        }
    }
}
