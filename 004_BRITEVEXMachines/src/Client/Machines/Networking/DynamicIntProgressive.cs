/*
 * Indexes current and optional previous progressive states by id and answers lookups on them. Any
 * unknown id yields 0. The delta needs the id in both sets.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public class DynamicIntProgressive
    {
        private readonly Dictionary<int, NreProgressiveState> _states = new Dictionary<int, NreProgressiveState>();
        private readonly Dictionary<int, NreProgressiveState> _previousStates = new Dictionary<int, NreProgressiveState>();

        public DynamicIntProgressive(NreProgressiveState[] states, NreProgressiveState[] previousStates = null)
        {
            Fill(_states, states);
            Fill(_previousStates, previousStates);
        }

        public int GetProgressState(int id)
        {
            NreProgressiveState state;
            return _states.TryGetValue(id, out state) ? state.currentProgress : 0;
        }

        public int GetProgressSize(int id)
        {
            NreProgressiveState state;
            return _states.TryGetValue(id, out state) ? state.progressiveSize : 0;
        }

        public int GetProgressDelta(int id)
        {
            NreProgressiveState state, previous;
            // Example: current progress 7 and previous progress 4 give 3. An id absent from either
            // set gives 0, so a zero can also mean there is no data.
            if (!_states.TryGetValue(id, out state) || !_previousStates.TryGetValue(id, out previous))
                return 0;
            return state.currentProgress - previous.currentProgress;
        }

        public bool HasProgress(int id)
        {
            return _states.ContainsKey(id);
        }

        /// <summary>
        /// Null arrays and null entries are skipped. For a duplicate id, the last state in array
        /// order wins.
        /// </summary>
        private static void Fill(Dictionary<int, NreProgressiveState> target, NreProgressiveState[] states)
        {
            if (states == null)
                return;
            foreach (var state in states)
            {
                if (state != null)
                    target[state.id] = state;
            }
        }
    }
}
