/*
 * Runs a pick-a-pet bonus round on twenty scene buttons. Each tap goes through the processor,
 * which returns a PetDto, and that result plays a points, lose (aquarium) or golden fish animation
 * before the next pick. Picks repeat until a dto reports Finished; then every unpicked item is
 * revealed in a dimmed state. The counters of golden fish and aquarium picks choose the fly
 * targets and panel states. OnRestore rebuilds the same counters and visuals from a saved
 * RestoreDto.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Selections;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame274.Rounds
{
    internal class PetsRound : SceneBase
    {
        /// <summary>
        /// Exactly this many golden fish picks makes WaitForResult return true and adds the wait
        /// for the fish panel's fly state.
        /// </summary>
        private const int GoldenFishCount = 3;
        private const int AnimateDigitDuration = 1000;
        private const int FlyDuration = 1000;
        private const int FinishDelay = 3000;
        private const int SoundDelay = 800;
        /// <summary>
        /// Indexes of opened items, filled by OnRestore and WaitForResult; Finish skips these when
        /// revealing the rest.
        /// </summary>
        private readonly List<int> _petsSelected = new List<int>(20);

        /// <summary>
        /// Both counters are raised before their animation runs, so a count of n targets slot n-1
        /// and panel state n; for example, the first fish flies to fish_0 and shows win_1.
        /// </summary>
        private int _goldenFishSelected;
        private int _aquariumSelected;
        private SelectionItem[] _pets;
        private TextSceneObject[] _totalWinPanel;
        private SceneObject _aquariumPanel;
        private SceneObject _goldenFishPanel;
        private SceneObject _goldenFishFly;
        private SceneObject _aquariumFly;
        private SceneObject _itemSounds;

        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            // An item's position in this array is the index that SelectedIndex, Icons and
            // DimmedTypes refer to.
            _pets = Scene.Select<AbstractButton>("item_{0}", 20).Select(b => new SelectionItem(b)).ToArray();
            // All text objects sharing this id are collected so every total display shows the same
            // value.
            _totalWinPanel = Scene.AllById<TextSceneObject>((FastString) $"total_win{string.Empty}").ToArray();
            _aquariumPanel = Scene.ById((FastString) "aquarium_cont");
            _goldenFishPanel = Scene.ById((FastString) "fish_cont");
            _aquariumFly = Scene.ById((FastString) "fly_aquarium");
            _goldenFishFly = Scene.ById((FastString) "fly_fish");
            _itemSounds = Scene.ById((FastString) "sound_item");
        }

        protected override void Init()
        {
            SetTotalWinText(0);
        }

        /// <summary>
        /// The i-th entries of SelectedIndexes, Icons and SelectedTypes describe the same pick.
        /// Restored items are made untouchable so they cannot be opened twice.
        /// </summary>
        public void OnRestore(RestoreDto dto)
        {
            SetTotalWinText(dto.TotalWin);
            _petsSelected.AddRange(dto.SelectedIndexes);

            for (var i = 0; i < dto.SelectedIndexes.Count; i++)
            {
                _pets[dto.SelectedIndexes[i]].Item.IsTouchable = false;
                _pets[dto.SelectedIndexes[i]].SetAmount(dto.Icons[i]);
                _pets[dto.SelectedIndexes[i]].ChangeState(GetRestoreState(dto.SelectedTypes[i]));
            }

            _goldenFishSelected = dto.SelectedTypes.Count(t => t == PetTypes.GoldenFish);
            _aquariumSelected = dto.SelectedTypes.Count(t => t == PetTypes.Lose);

            // Only counts 1 and 2 have restore states; a count of 0 or 3 leaves the panel
            // unchanged.
            if (_goldenFishSelected == 1)
            {
                _goldenFishPanel.ToState((FastString) "win_1_restore");
            }

            if (_goldenFishSelected == 2)
            {
                _goldenFishPanel.ToState((FastString) "win_2_restore");
            }

            if (_aquariumSelected == 1)
            {
                _aquariumPanel.ToState((FastString) "lose_1_restore");
            }

            if (_aquariumSelected == 2)
            {
                _aquariumPanel.ToState((FastString) "lose_2_restore");
            }
        }

        /// <summary>
        /// One Selection spans the whole round, and each animation is awaited before the next tap
        /// is taken. A PetType outside the three cases plays nothing but is still recorded.
        /// </summary>
        public async Task<bool> WaitForResult(Processor processor)
        {
            var selection = new Selection(_pets.Select(b => b.Item));
            var converter = new PetConverter();
            PetDto petDto = null;

            do
            {
                var result = await selection.SelectionResult();
                petDto = await processor.Process(result, converter);

                // Recorded before animating so Finish will not overwrite this item with a dimmed
                // state.
                _petsSelected.Add(petDto.SelectedIndex);

                switch (petDto.PetType)
                {
                    case PetTypes.Lose:
                        _aquariumSelected++;
                        await StartLosePointsAnimation(petDto);
                        break;
                    case PetTypes.Points:
                        await StartWinPointsAnimation(petDto);
                        break;
                    case PetTypes.GoldenFish:
                        _goldenFishSelected++;
                        await StartWinGoldenFishAnimation(petDto);
                        break;
                }
            } while (!petDto.Finished);

            await Finish(petDto);
            return _goldenFishSelected == GoldenFishCount;
        }

        /// <summary>
        /// The flyer jumps in 10 ms onto the picked item, then travels to the panel slot. The total
        /// is first shown without the multiplier; for example, TotalWin 300 with Multiplayer 3
        /// shows 100. After the panel blink it animates to the full 300.
        /// </summary>
        private async Task StartWinGoldenFishAnimation(PetDto dto)
        {
            _goldenFishFly.Move(_pets[dto.SelectedIndex].Item, 10);
            _pets[dto.SelectedIndex].SetAmount(dto.LevelAmount);

            PlayItemSounByState((FastString) $"item_big_win_{dto.SelectedIndex}");
            await _pets[dto.SelectedIndex].ChangeStateAsync("big_win");

            SetTotalWinTextWithAnimation(dto.TotalWin / dto.Multiplayer);

            _goldenFishFly.ToState((FastString) "show");
            await _goldenFishFly.MoveAsync(_goldenFishPanel.ById((FastString) $"fish_{_goldenFishSelected - 1}"),
                FlyDuration);

            _goldenFishFly.ToState((FastString) "default");

            await BlinkGoldenFishPanel();
            SetTotalWinTextWithAnimation(dto.TotalWin);
        }

        /// <summary>
        /// Points need no flyer or panel update, only the item state and the new total.
        /// </summary>
        private async Task StartWinPointsAnimation(PetDto dto)
        {
            _pets[dto.SelectedIndex].SetAmount(dto.LevelAmount);
            PlayItemSounByState((FastString) "win");
            await _pets[dto.SelectedIndex].ChangeStateAsync("win");

            SetTotalWinTextWithAnimation(dto.TotalWin);
        }

        /// <summary>
        /// Unlike the golden fish path, the total is animated once, before the flyer leaves the
        /// item.
        /// </summary>
        private async Task StartLosePointsAnimation(PetDto dto)
        {
            _aquariumFly.Move(_pets[dto.SelectedIndex].Item, 10);

            _pets[dto.SelectedIndex].SetAmount(dto.LevelAmount);

            PlayItemSounByState((FastString) $"item_lose_{dto.SelectedIndex}");
            await _pets[dto.SelectedIndex].ChangeStateAsync("lose");
            
            SetTotalWinTextWithAnimation(dto.TotalWin);
            _aquariumFly.ToState((FastString) "show");
            await _aquariumFly.MoveAsync(
                _aquariumPanel.ById((FastString) $"aqua_{_aquariumSelected - 1}"),
                FlyDuration);

            _aquariumFly.ToState((FastString) "default");
            BlinkAquariumPanel();
        }

        private void BlinkAquariumPanel()
        {
            _aquariumPanel.ToState((FastString) $"lose_{_aquariumSelected}");
            // The third lose with two fish already taken switches the fish panel to its static
            // two-fish state.
            if (_aquariumSelected == 3 && _goldenFishSelected == 2)
            {
                _goldenFishPanel.ToState((FastString) "win_2_static");
            }
        }

        private async Task BlinkGoldenFishPanel()
        {
            // This mirrors BlinkAquariumPanel: the third fish with two loses switches the aquarium
            // to its static two-lose state.
            if (_goldenFishSelected == GoldenFishCount && _aquariumSelected == 2)
            {
                _aquariumPanel.ToState((FastString) $"lose_2_static");
            }

            await _goldenFishPanel.ToStateAsync((FastString) $"win_{_goldenFishSelected}");

            // Waits out the length of the final fly state so the round does not finish while it is
            // still playing.
            if (_goldenFishSelected == GoldenFishCount)
            {
                await Scene.WaitAsync(
                    _goldenFishPanel.FindStateDuration((FastString) $"win_{GoldenFishCount}_fly"));
            }
        }

        /// <summary>
        /// Reveals the items that were not picked, using only the final dto's arrays. It then holds
        /// for FinishDelay milliseconds before WaitForResult returns.
        /// </summary>
        private async Task Finish(PetDto petDto)
        {
            for (var i = 0; i < petDto.Icons.Length; i++)
            {
                if (!_petsSelected.Contains(i))
                {
                    _pets[i].SetAmount(petDto.Icons[i]);
                    _pets[i].ChangeState(GetDimState(petDto.DimmedTypes[i]));
                }
            }

            await Scene.WaitAsync(FinishDelay);
        }

        /// <summary>
        /// Digit animations run for AnimateDigitDuration and are not awaited, so the caller
        /// continues immediately.
        /// </summary>
        private void SetTotalWinTextWithAnimation(long totalWin)
        {
            foreach (var item in _totalWinPanel)
            {
                item.AnimateDigitValue(totalWin, AnimateDigitDuration);
            }
        }

        private void SetTotalWinText(long totalWin)
        {
            foreach (var item in _totalWinPanel)
            {
                item.ChangeText(totalWin);
            }
        }

        /// <summary>
        /// Background music is a state of the sound_bg object, looked up on each call.
        /// </summary>
        public void TurnOnBackgroundMusic()
        {
            Scene.ById((FastString) "sound_bg").ToState((FastString) "play");
        }

        public void TurnOffBackgroundMusic()
        {
            Scene.ById((FastString) "sound_bg").ToState((FastString) "stop");
        }

        /// <summary>
        /// async void: callers cannot await it, so the sound starts SoundDelay ms after the item
        /// animation begins. Resetting to default first lets the same state be entered again on
        /// consecutive picks.
        /// </summary>
        public async void PlayItemSounByState(FastString state)
        {
            _itemSounds.ToState((FastString) "default");
            await Scene.WaitAsync(SoundDelay);
            _itemSounds.ToState(state);
        }

        /// <summary>
        /// Points and any other type map to win_restore.
        /// </summary>
        private string GetRestoreState(PetTypes petType)
        {
            switch (petType)
            {
                case PetTypes.Lose:
                    return "lose_restore";
                case PetTypes.GoldenFish:
                    return "big_win_restore";
                default:
                    return "win_restore";
            }
        }

        /// <summary>
        /// Same mapping as GetRestoreState, but to the dimmed reveal states.
        /// </summary>
        private string GetDimState(PetTypes petType)
        {
            switch (petType)
            {
                case PetTypes.Lose:
                    return "dim_lose";
                case PetTypes.GoldenFish:
                    return "dim_big_win";
                default:
                    return "dim_win";
            }
        }
    }
}
