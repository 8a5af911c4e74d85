/*
 * Extends the two-animal round to three animals. It fetches a third container and overrides the
 * state building, so each of the three animals gets a win or loose state.
 */
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using Orientation = NewMinigameEngine.Core.Orientation;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds {
    class SubRound3 : SubRound1 {
        protected SceneObject _animalContainer2;

        public SubRound3(string path, string roundId, int multiplier) : base(path, roundId, multiplier) {
        }

        protected override string ScenePath {
            get { return _path; }
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            _animalContainer2 = Scene.ById( $"animal_container{2}" );
        }

        /// <summary>
        /// Needs at least three states, one per container.
        /// </summary>
        protected override void StartAnimalsWinAnimation( string[] animalsStates ) {
            StateHelpers.ToState( _animalContainer0, animalsStates[0] );
            StateHelpers.ToState( _animalContainer1, animalsStates[1] );
            StateHelpers.ToState( _animalContainer2, animalsStates[2] );
        }


        protected override string[] GetAnimalsStateName( MiniGame32Dto dto ) {
            var loseAnimls = GetAnimalsLosePositions( dto );
            // Three rows of two candidate positions each, matching the 3 and 2 passed below, and
            // neighbouring rows share one position.
            var towColls   = new[,] { { 0, 1 }, { 1, 2 }, {2,3} };
            var winPositions = GetAnimalsPositionsWithoutCollisions( towColls, loseAnimls, 3, 2 );
            var animalsStates = new string[3];
            // As in SubRound1, an animal on the picked position shows loose, for example loose2,
            // and every other animal shows win at its own position.
            for ( int i = 0; i < winPositions.Length; i++ ) {
                if ( winPositions[i] == dto.UserSelection )
                    animalsStates[i] = $"loose{dto.UserSelection}";
                else
                    animalsStates[i] = $"win{winPositions[i]}";
            }
            return animalsStates;
        }
    }
}
