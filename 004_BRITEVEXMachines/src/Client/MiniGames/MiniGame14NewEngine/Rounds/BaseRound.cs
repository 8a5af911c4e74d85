/*
 * A mini-game round scene. On initialize it collects the numbered item buttons, the total-win text
 * and the sound nodes; Init shows the carried-over total and starts background music. A round then
 * plays either live, through WaitForResult, or from saved data, through OnRestore. The live path
 * waits for one item to be picked and sends the choice to the processor, which returns a
 * MiniGame14Dto; OnRestore first makes every item untouchable. Both paths play the win or lose
 * state on the chosen item, reveal the other items dimmed, pause 1.5 seconds, stop the music and
 * return a RoundTransferDto for the next round.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame14NewEngine;
using BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds
{
    class BaseRound : SceneBase
    {
        private readonly string _path;
        private readonly int _roundItemsCount;
        /// <summary>
        /// Totals carried in from the previous round; when null, Init shows 0 instead.
        /// </summary>
        private RoundTransferDto dto;
        private SelectionItem[] _items;
        protected MultilineTextSceneObject _totalWin;
        private SceneObject _bgSound;
        private SceneObject _winSound;
        protected SceneObject _loseSound;

        protected override string ScenePath => _path;

        public BaseRound(string path, int itemsCount, RoundTransferDto dto)
        {
            _path = path;
            _roundItemsCount = itemsCount;
            this.dto = dto;
        }

        protected override void OnInitialize()
        {
            // Buttons are found by the name pattern item_{0} for 0 to count-1, and OnRestore
            // indexes this array by user_selection, so the array order must match the item
            // numbers.
            _items = PatternNodeSelector
                .Select<AbstractButton>(Scene, "item_{0}", _roundItemsCount)
                .Select(btn => new SelectionItem(btn))
                .ToArray();
            _totalWin = Scene.FindById<MultilineTextSceneObject>("total_win");
            _bgSound = Scene.ById("bg_sound");
            _winSound = Scene.ById("win_sound");
            _loseSound = Scene.ById("lose_sound");
        }

        protected override void Init()
        {
            if (dto != null) 
            {
                TextHelpers.ChangeText(_totalWin, dto.totalWin);
            }
            else 
            {
                TextHelpers.ChangeText(_totalWin, 0);
            }
            TurnOnBackgroundMusic();
        }

        /// <summary>
        /// Called on restore so that a replayed round accepts no taps.
        /// </summary>
        protected void MakeAllItemsUntachable()
        {
            foreach (var item in _items)
            {
                item.Item.IsTouchable = false;
            }
        }

        public async Task<RoundTransferDto> OnRestore(RestoreDto dto)
        {
            MakeAllItemsUntachable();
            // user_selection indexes straight into _items; a value outside 0 to count-1 throws.
            var selectedItem = _items[dto.user_selection];

            // A positive LevelAmount plays the win state; zero or below plays the lose state.
            if (dto.LevelAmount > 0)
            {
                await ProccessWinAnimation(selectedItem.Item, dto);
            }
            else
            {
                await ProccessLoseAnimation(selectedItem.Item, dto);
            }

            await ProccessDimAnimation(dto);
            // The fixed 1500 ms pause leaves the revealed items on screen before the result is
            // returned.
            await Scene.WaitAsync(1500);

            TurnOffBackgroundMusic();

            return GetRoundTransferDto(dto);
        }

        public async Task<RoundTransferDto> WaitForResult(Infra.Processor processor)
        {
            // Selection wraps the same buttons; it is unsubscribed after the first result so later
            // taps are not reported.
            var selection = new Selection(_items.Select(b => b.Item));

            var converter = new MiniGame14Converter();

            var choice = await selection
                .SelectionResult();

            selection.Unsubscribe();

            // The amounts used by the animations below come from this processor response, so they
            // can only start after it arrives.
            var dto = await processor.Process<MiniGame14Dto>(choice, converter);

            // Matches the picked object by reference against the wrapped buttons.
            var selectedItem = _items.FirstOrDefault(f => f.Item == choice.SelectedObject);

            if (dto.LevelAmount > 0)
            {
                await ProccessWinAnimation(selectedItem.Item, dto);
            }
            else
            {
                await ProccessLoseAnimation(selectedItem.Item, dto);
            }

            await ProccessDimAnimation(dto);
            await Scene.WaitAsync(1500);

            TurnOffBackgroundMusic();

            return GetRoundTransferDto(dto);
        }

        /// <summary>
        /// Writes LevelAmount onto the item's result_win text, plays the sound, and awaits the win
        /// state before setting the total to dto.amount, so the total changes after the animation.
        /// </summary>
        protected virtual async Task ProccessWinAnimation(SceneObject selectedItem, MiniGame14Dto dto)
        {
            var selectedResultWin = selectedItem.ById<SceneObject>("result_win");
            TextHelpers.ChangeText(selectedResultWin, dto.LevelAmount);
            PlayWinSound();
            await selectedItem.ToStateAsync("win");
            TextHelpers.ChangeText(_totalWin, dto.amount);
        }

        protected virtual async Task ProccessLoseAnimation(SceneObject selectedItem, MiniGame14Dto dto)
        {
            PlayLoseSound();
            await selectedItem.ToStateAsync("lose");
        }

        /// <summary>
        /// Reveals every item except the player's own: a positive icon value is shown in
        /// result_win_dim with state dim_win, anything else gets dim_lose. E.g. Icons [5,0,10] with
        /// user_selection 1 gives item_0 and item_2 dim_win showing 5 and 10, and skips item_1.
        /// </summary>
        protected virtual async Task ProccessDimAnimation(MiniGame14Dto dto)
        {
            var itemWin = new System.Collections.Generic.List<string>();
            var itemLose = new System.Collections.Generic.List<string>();

            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (i != dto.user_selection)
                {
                    var itemName = $"item_{i}";
                    if (dto.Icons[i] > 0)
                    {
                        itemWin.Add(itemName);
                        var item = Scene.ById(itemName);
                        var itemInner = item.ById<SceneObject>("result_win_dim");
                        TextHelpers.ChangeText(itemInner, dto.Icons[i]);
                        item.ToState("dim_win");
                    }
                    else
                    {
                        itemLose.Add(itemName);
                        var item = Scene.ById(itemName);
                        item.ToState("dim_lose");                        
                    }
                }
            }
        }

        /// <summary>
        /// True only when bonusFinishType equals the BigWin enum value.
        /// </summary>
        private bool IsBigWin(MiniGame14Dto dto)
        {
            if (dto.bonusFinishType != (int)Infra.Enums.BonusFinishType.BigWin)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the running total and the big-win and finished flags on to the next round.
        /// </summary>
        private RoundTransferDto GetRoundTransferDto(MiniGame14Dto dto)
        {
            return new RoundTransferDto 
            { 
                totalWin = dto.amount, 
                isBigWin = IsBigWin(dto),
                isFinished = dto.isFinished
            };
        }

        protected virtual void PlayWinSound()
        {
             // Switching to default before play lets the play state be entered again on every
             // call.
             _winSound.ToState("default");
             _winSound.ToState("play");
        }

        protected virtual void PlayLoseSound()
        {
             _loseSound.ToState("default");
             _loseSound.ToState("play");
        }
 
        protected virtual void TurnOnBackgroundMusic()
        {
             // Off before on, so the music starts again even if the node was already on.
             _bgSound.ToState("off");
             _bgSound.ToState("on");
        }

        protected virtual void TurnOffBackgroundMusic()
        {
             _bgSound.ToState("off");
        }
    }
}
