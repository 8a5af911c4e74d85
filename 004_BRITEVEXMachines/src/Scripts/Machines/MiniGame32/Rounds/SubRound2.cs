/*
 * Behaves exactly like SubRound1, with two animals, and only restates ScenePath as the given path.
 */
using Evtero;
using NewMinigameEngine.Helpers;
using Orientation = NewMinigameEngine.Core.Orientation;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds {
    class SubRound2 : SubRound1 {
        public SubRound2(string path, string roundId, int multiplier) : base(path, roundId, multiplier) {
        }

        protected override string ScenePath {
            get { return _path; }
        }
    }
}
