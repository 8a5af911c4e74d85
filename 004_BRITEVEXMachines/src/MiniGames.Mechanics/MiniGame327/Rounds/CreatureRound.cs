/*
 * Runs a pick-a-window bonus round in which four creatures climb ladders toward a win. Init and
 * Restore fill the score texts and, when resuming, replay earlier picks without animation.
 * WaitForResult loops over player picks, sends each one to the processor, and animates the
 * returned WinType until the round dto reports Finished. Each CreatureView keeps a WinCount that
 * the move, open and restore steps read and bump, so their state names line up. Finish then picks
 * the creatures whose WinCount reached four, and ShowResult plays the closing reveal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame327.Rounds
{
    internal class CreatureRound : SceneBase
    {
        private const string PlaceholderPattern = "placeholder_{0}_{1}";

        private AbstractButton[] _items;
        /// <summary>
        /// Keyed 1 to 4, matching the creature ids used as WinItemIndex and as the suffix of the
        /// scene ids.
        /// </summary>
        private Dictionary<int, CreatureRound.CreatureView> _characters;
        private Dictionary<int, int> _winAmounts;
        private SceneObject _itemLightning;
        private SceneObject _doublePopup;
        private SceneObject _sound;
        private SceneObject _doctorSound;
        private SceneObject _windowSound;
        private SceneObject _bgSound;
        private SceneObject _bigLightning;
        private SceneObject _textHighlight;
        private SceneObject _doctor;
        private Lightning[] _lightnings;
        private SceneObject _bgWelcomeSound;

        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Collects the 18 pickable items item_{0}; a result's Selection value is used directly
            // as an index into this array.
            _items = Scene.Select<AbstractButton>("item_{0}", 18).ToArray();
            _characters = new Dictionary<int, CreatureView>();

            for (var i = 1; i <= 4; i++)
            {
                _characters[i] = new CreatureView
                {
                    Ladder = Scene.ById($"ladder_{i}"),
                    Score = Scene.ById($"txt_{i}"),
                    Monster = Scene.ById($"monster_{i}"),
                    Movement = Scene.ById($"monster_window_{i}"),
                    Roof = Scene.ById($"monster_window_{i}"),
                    MovementSound = Scene.ById($"walk_{i}"),
                    WinCount = 0,
                };
            }

            _itemLightning = Scene.ById("button_lightning");

            _doublePopup = Scene.ById("prizes_popup");
            _sound = Scene.ById("sound_items");
            _windowSound = Scene.ById("window_sound");
            _doctorSound = Scene.ById("doctor_sound");
            _bgSound = Scene.ById("bg_music");
            _bgWelcomeSound = Scene.ById("voiceover_music");
            _bigLightning = Scene.ById("lightning");
            _textHighlight = Scene.ById("txt_lightning");
            _doctor = Scene.ById("dock");

            // Two bolt helpers: index 0 handles a normal strike, and both are used together on the
            // finishing pick.
            _lightnings = new Lightning[2];
            for (var i = 0; i < 2; i++)
            {
                _lightnings[i] = new Lightning(Scene, Scene.ById($"fly_{i + 1}"));
            }
        }

        public void Init(InitDto dto)
        {
            // Rebuilt on every call, so a later Init replaces the amounts rather than merging
            // them; dto.Amounts[0..3] maps to keys 1..4.
            _winAmounts = new Dictionary<int, int>();
            for (var i = 1; i <= 4; i++)
            {
                _winAmounts[i] = dto.Amounts[i - 1];

                _characters[i].Score.ChangeText(_winAmounts[i]);
            }
        }

        /// <summary>
        /// Init runs first so the score texts are set even when there are no earlier results to
        /// replay.
        /// </summary>
        public void Restore(RestoreDto dto)
        {
            Init(dto);
            
            if (dto.AllResults == null)
            {
                return;
            }

            // Replays every stored pick in order, so each creature's WinCount ends where the live
            // round left it; Multiplier picks change only the item visuals.
            foreach (var result in dto.AllResults)
            {
                _items[result.Selection].ToState("restore");
                _items[result.Selection].ById("character").ToState($"win{result.WinItemIndex}");

                switch (result.WinType)
                {
                    case WinType.Creature:
                        RestoreCreatureStep(result.WinItemIndex);
                        break;
                    case WinType.Lightning:
                        for (var i = 1; i <= 4; i++)
                            RestoreCreatureStep(i);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same numbering as OpenWindow: with WinCount 2, the ladder goes to
        /// open_restore_2, WinCount becomes 3 and Movement goes to win_2.
        /// </summary>
        private void RestoreCreatureStep(int id)
        {
            _windowSound.ToState($"play_restore");
            _characters[id].Ladder.ToState($"open_restore_{_characters[id].WinCount++}");
            _characters[id].Monster.ToState($"empty");
            _characters[id].Movement.ToState($"win_{_characters[id].WinCount - 1}");
        }

        /// <summary>
        /// One loop pass per pick: wait for a selection, process it on the processor, then animate
        /// the outcome before allowing the next pick.
        /// </summary>
        public async Task<RoundDto> WaitForResult(Processor processor)
        {
            var selection = new Selection(_items);
            var converter = new RoundConverter();

            _bgSound.ToState("play");
            _bgWelcomeSound.ToState("play");

            RoundDto dto;
            while (true)
            {
                var result = await selection.SelectionResult();
                dto = await processor.Process<RoundDto>(result, converter);

                var selectedItem = dto.CurrentResult.WinItemIndex;

                // Select current item
                result.SelectedObject.ById("character").ToState($"win{selectedItem}");

                // Pressed selection item
                _sound.ToState("window");
                await result.SelectedObject.ToStateAsync("win");
                // Moves the shared item-lightning effect onto the picked item before it plays its
                // animation.
                _itemLightning.Model.Position = result.SelectedObject.Model.Position;
                _sound.ToState($"win{selectedItem}");

                await _itemLightning.ToStateAsync("anim");
                switch (dto.CurrentResult.WinType)
                {
                    case WinType.Creature:
                        var currentCharacter = _characters[selectedItem];
                        // The strike has to run before OpenWindow, which increments WinCount,
                        // because the bolt's target placeholder is named from the current count.
                        await StrikeLightning(result, selectedItem, currentCharacter, dto.Finished);
                        
                        await MoveMonster(currentCharacter);
                        await OpenWindow(currentCharacter);
                        await PlayDoctorSound();
                        break;
                    case WinType.Multiplier:
                        _doctor.ToState("win");

                        await _bigLightning.ToStateAsync("anim");
                        await _doublePopup.ToStateAsync("show");

                        // After the x2 score animation, Init reloads the amounts from the new dto,
                        // so the texts show the doubled values the processor returned.
                        await _characters.Values.Select(p => p.Score).ToStateAsync("x2_anim");
                        Init(dto);
                        break;
                    case WinType.Lightning:
                        _bigLightning.ToState("anim");

                        // All four creatures move at once and only then open their windows, so
                        // each of them advances one step.
                        await Task.WhenAll(_characters.Values.Select(MoveMonster));
                        _doctor.ToState("win");
                        await Task.WhenAll(_characters.Values.Select(OpenWindow));
                        await PlayDoctorSound();
                        break;
                }

                var finished = dto.Finished;

                _sound.ToState("default");

                if (finished)
                {
                    break;
                }
            }

            // Runs once, after the pick that set Finished, and fills WinnerIds on the same dto
            // that is returned.
            await Finish(dto);

            return dto;
        }

        private async Task StrikeLightning(SelectionResult choice, int winIndex, CreatureView character, bool isFinished)
        {
            // A finishing pick sends both bolts to tesla_0 and tesla_1 together; any other pick
            // sends a single bolt to the creature's next placeholder.
            if (isFinished)
            {
                var lightnings = new List<Task>();
                for (var i = 0; i < 2; i++)
                {
                    lightnings.Add(_lightnings[i].Strike(
                        choice.SelectedObject,
                        Scene.ById($"tesla_{i}")));
                }

                await Task.WhenAll(lightnings);
            }
            else
            {
                // Example: winIndex 3 with WinCount 1 targets "placeholder_3_1".
                await _lightnings[0].Strike(choice.SelectedObject,
                    Scene.ById(string.Format(PlaceholderPattern, winIndex, character.WinCount)));
            }
        }

        private async Task Finish(RoundDto dto)
        {
            // A creature with a WinCount of four is a winner; only those creatures play "go" on
            // their roof object.
            await Task.WhenAll(_characters.Values.Where(_ => _.WinCount == 4).Select(p=> p.Roof.ToStateAsync("go")));
            dto.WinnerIds = _characters.Keys.Where(p => _characters[p].WinCount == 4).ToArray();
        }

        private async Task MoveMonster(CreatureView character)
        {
            character.MovementSound.ToState("play");

            // On the first step the monster's "go" is started without waiting; on later steps the
            // code awaits leaving the previous window, e.g. leave_1 when WinCount is 2.
            if (character.WinCount == 0)
            {
                character.Monster.ToState("go");
            }
            else
            {
                await character.Movement.ToStateAsync($"leave_{character.WinCount - 1}");
            }
        }

        private async Task OpenWindow(CreatureView character)
        {
            // Not awaited. PlayWindowSound reads WinCount before its first await, so it still sees
            // the count from before the increment below.
            PlayWindowSound(character);
            character.Movement.ToState($"win_{character.WinCount}");
            // Uses the count first and then increments it: WinCount 0 gives win_0 and open_0, and
            // the count becomes 1.
            await character.Ladder.ToStateAsync($"open_{character.WinCount++}");
        }

        private async void PlayWindowSound(CreatureView character)
        {
            // if zero - wait second, then play
            if (character.WinCount == 0)
            {
                await this.Scene.WaitAsync(1000);
            }
            _windowSound.ToState("play");
        }

        private async Task PlayDoctorSound()
        {
            // The fixed 1500 ms wait lets the sound play before the loop moves on to the next
            // pick.
            _doctorSound.ToState("play");
            await this.Scene.WaitAsync(1500);
        }

        public async Task ShowResult(RoundDto dto)
        {
            _textHighlight.ToState("anim");
            foreach (var id in dto.WinnerIds)
            {
                _characters[id].Score.ToState("win");
            }

            // Needs dto.AllResults to hold at least one entry for each of the 18 items, because
            // result i is read for item i.
            for (var i = 0; i < _items.Length; i++)
            {
                _items[i].ById("character").ToState($"win{dto.AllResults[i].WinItemIndex}");
            }

            // Dims all items and then holds the final view for three seconds before the background
            // music returns to its default state.
            await _items.ToStateAsync("dim", "up");
            await this.Scene.WaitAsync(3000);

            _bgSound.ToState("default");
        }

        internal class CreatureView
        {
            internal SceneObject Ladder;
            internal SceneObject Score;
            internal SceneObject Monster;
            internal SceneObject Movement;
            internal SceneObject Roof;
            internal SceneObject MovementSound;
            /// <summary>
            /// Counts the windows this creature has opened so far and is used as the suffix of its
            /// ladder, movement and placeholder state names.
            /// </summary>
            internal int WinCount;
        }
    }
}
