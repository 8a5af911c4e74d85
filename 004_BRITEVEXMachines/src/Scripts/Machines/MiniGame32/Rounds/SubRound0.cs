/*
 * Runs a single-pick round with one animal. It waits for the player to choose an item, sends the
 * choice through the processor, and plays a win or lose animation depending on whether the won
 * amount beats the smallest icon value. The index of the smallest icon marks the losing item,
 * which both the win animation and the dimming of unpicked items rely on. Amounts shown on screen
 * are divided by the round multiplier.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Animations;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using NewMinigameEngine.Transformations;
using Orientation = NewMinigameEngine.Core.Orientation;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds {
    class SubRound0 : BaseSubRound {
        public SubRound0(string path, string roundId, int multiplier) : base(path, roundId, multiplier) {
        }

        protected override string ScenePath {
            get { return _path; }
        }

        protected override void OnInitialize() {
            base.OnInitialize();
        }

        /// <summary>
        /// The order matters: the choice must be resolved and processed before the dto's icons and
        /// level amount exist to choose an animation.
        /// </summary>
        public override async Task<MiniGame32Dto> WaitForResult(Infra.Processor processor) {
            var selection = new Selection(_items.Select(b => b.Item));
            var choice = await selection.SelectionResult();
            selection.Unsubscribe();
            PlayClickSound();
            var dto =
                await processor.Process(choice, new MiniGame32Converter());
            dto.IsBigWin = IsBigWin( dto );
            var selectedItem = _items.FirstOrDefault( f => f.Item == choice.SelectedObject );
            // maxMultiplyer holds the lowest icon value. For example, icons {20,0,50} give 0, so
            // LevelAmount 50 takes the win path and LevelAmount 0 takes the lose path.
            var maxMultiplyer = dto.Icons.Min();
            if ( dto.LevelAmount > maxMultiplyer )
            {
                await ProccessWinAnimation(selectedItem.Item, dto);
            }
            else
            {
                await ProccessLoseAnimation( selectedItem.Item, dto );
            }
            return dto;
        }

        protected override async Task ProccessWinAnimation( SceneObject selectedItem, MiniGame32Dto dto ) {
            HideArrows();
            StopCorssesShiningAnimation(dto);
            var loseItemPosition = GetLoseItemPosition( dto.Icons );
            var amountLabel = selectedItem.ById<SceneObject>("result_mc");
            // Integer division: LevelAmount 50 with multiplier 10 shows 5.
            TextHelpers.ChangeText(amountLabel, dto.LevelAmount / _multiplier );
            StateHelpers.ToState(_animalStatic, "pick");
            // The animal goes to the losing item's position, not to the picked one.
            StateHelpers.ToState(_animalContainer0, $"win{loseItemPosition}");
            PlayWinSound();
            await StateHelpers.ToStateAsync(selectedItem, "win");
        }

        protected override async Task ProccessLoseAnimation(SceneObject selectedItem, MiniGame32Dto dto)
        {
            HideArrows();
            StopCorssesShiningAnimation(dto);
            // The lose state is keyed by the picked index, for example loose2.
            var state = $"loose{dto.UserSelection}";
            StateHelpers.ToState( _animalStatic, "pick" );
            StateHelpers.ToState( _animalContainer0, state );
            PlayLoseSound();
            await StateHelpers.ToStateAsync( selectedItem, "lose" );
        }

        /// <summary>
        /// Reveals the unpicked items: each shows its own value scaled by the multiplier, except
        /// the losing one, which gets the dim_lose state. Nothing is awaited, so it returns an
        /// already completed task.
        /// </summary>
        public override Task ProccessDimAnimation(MiniGame32Dto dto)
        {
            var loseItemPostion = GetLoseItemPosition( dto.Icons );
            for ( var i = 0; i < dto.Icons.Length; i++ ) {
                // Don't show for selected object. He has already shown
                if ( i == dto.UserSelection ) continue;
                var dimId = $"item_{i}";
                // Uses the same smallest-value index as the win animation, so the losing item
                // shown matches the animal's position.
                if ( i != loseItemPostion ) {
                    var obj  = Scene.ById( dimId );
                    var text = obj.ById<SceneObject>( "result_mc_dim" );
                    TextHelpers.ChangeText( text, dto.Icons[i] / _multiplier );
                    StateHelpers.ToState( obj, "dim_win" );
                }
                else {
                    var obj = Scene.ById( dimId );
                    StateHelpers.ToState( obj, "dim_lose" );
                }
            }
            return Evtero.Ext.TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Returns the index of the first smallest value, and ties keep the earliest, so {3,1,1}
        /// gives 1. It needs at least one element, because icons[0] is read first.
        /// </summary>
        int GetLoseItemPosition(int[] icons) {
            var returnValues = icons[0];
            var index        = 0;
            for (var i = 1; i < icons.Length; i++) {
                if (icons[i] < returnValues) {
                    returnValues = icons[i];
                    index        = i;
                }
            }
            return index;
        }
    }
}
