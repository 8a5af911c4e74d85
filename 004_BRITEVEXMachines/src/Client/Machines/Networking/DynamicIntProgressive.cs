using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    /// <summary>
    /// The integer progress bars (the server's INT_PROGRESS features) of a spin answer, by progress id:
    /// each bar's state and size as the answer gives them, and its change since the previous answer.
    /// </summary>
    public class DynamicIntProgressive
    {
        private readonly Dictionary<int, NreProgressiveState> _states = new Dictionary<int, NreProgressiveState>();
        private readonly Dictionary<int, NreProgressiveState> _previousStates = new Dictionary<int, NreProgressiveState>();

        public DynamicIntProgressive(NreProgressiveState[] states, NreProgressiveState[] previousStates = null)
        {
            Fill(_states, states);
            Fill(_previousStates, previousStates);
        }

        /// <summary>The bar's progress in this answer (0 when the answer has no such bar).</summary>
        public int GetProgressState(int id)
        {
            NreProgressiveState state;
            return _states.TryGetValue(id, out state) ? state.currentProgress : 0;
        }

        /// <summary>The bar's size (the progress that fills it).</summary>
        public int GetProgressSize(int id)
        {
            NreProgressiveState state;
            return _states.TryGetValue(id, out state) ? state.progressiveSize : 0;
        }

        /// <summary>How far the bar moved since the previous answer (0 when the previous answer is not known).</summary>
        public int GetProgressDelta(int id)
        {
            NreProgressiveState state, previous;
            if (!_states.TryGetValue(id, out state) || !_previousStates.TryGetValue(id, out previous))
                return 0;
            return state.currentProgress - previous.currentProgress;
        }

        public bool HasProgress(int id)
        {
            return _states.ContainsKey(id);
        }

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
