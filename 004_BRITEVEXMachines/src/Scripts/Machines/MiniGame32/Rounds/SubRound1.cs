/*
 * Runs a round with two animals. It adds a second animal container, drives both containers from
 * one state array, and works out their lose-path states from a fixed table of candidate positions.
 * The pick flow itself comes from the base class.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Animations;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Transformations;
using Orientation = NewMinigameEngine.Core.Orientation;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds {
    class SubRound1 : BaseSubRound {
        /// <summary>
        /// Second animal, looked up once the scene is initialized.
        /// </summary>
        protected SceneObject _animalContainer1;

        public SubRound1(string path, string roundId, int multiplier) : base(path, roundId, multiplier) {
        }

        protected override string ScenePath {
            get { return _path; }
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            _animalContainer1 = Scene.ById( $"animal_container{1}" );
        }

        protected override async Task ProccessWinAnimation( SceneObject selectedItem, MiniGame32Dto dto ) {
            HideArrows();
            StopCorssesShiningAnimation(dto);
            var animalsStates = GetAnimalsStates( dto, "win" );
            var amountLabel   = selectedItem.ById<SceneObject>( "result_mc" );
            TextHelpers.ChangeText( amountLabel, dto.LevelAmount / _multiplier );
            StateHelpers.ToState( _animalStatic, "pick" );
            StartAnimalsWinAnimation( animalsStates );
            PlayWinSound();
            await StateHelpers.ToStateAsync( selectedItem, "win" );
        }

        protected override async Task ProccessLoseAnimation( SceneObject selectedItem, MiniGame32Dto dto ) {
            HideArrows();
            StopCorssesShiningAnimation(dto);
            // The lose path builds its states here, so the animal on the picked position shows
            // loose and the others show win.
            var animalStates = GetAnimalsStateName( dto );
            StateHelpers.ToState( _animalStatic, "pick" );
            StartAnimalsWinAnimation( animalStates );
            PlayLoseSound();
            await StateHelpers.ToStateAsync( selectedItem, "lose" );
        }

        /// <summary>
        /// Expects at least two states, one per container, in container order.
        /// </summary>
        protected override void StartAnimalsWinAnimation( string[] animalsStates ) {
            StateHelpers.ToState( _animalContainer0, animalsStates[0] );
            StateHelpers.ToState( _animalContainer1, animalsStates[1] );
        }

        protected override string[] GetAnimalsStateName( MiniGame32Dto dto ) {
            var loseAnimls = GetAnimalsLosePositions( dto );
            // Each row lists the positions one animal may take, and the 2 and 3 passed below match
            // the table's row and column counts.
            var towColls   = new[,] { { 0, 1, 2 }, { 1, 2, 3 } };
            var winPositions = GetAnimalsPositionsWithoutCollisions( towColls, loseAnimls, 2, 3 );
            var animalsStates = new string[2];
            for ( int i = 0; i < winPositions.Length; i++ ) {
                // Example: winPositions {1,3} with selection 3 give win1 and loose3.
                if ( winPositions[i] == dto.UserSelection )
                    animalsStates[i] = $"loose{dto.UserSelection}";
                else
                    animalsStates[i] = $"win{winPositions[i]}";
            }
            return animalsStates;
        }
    }
}
