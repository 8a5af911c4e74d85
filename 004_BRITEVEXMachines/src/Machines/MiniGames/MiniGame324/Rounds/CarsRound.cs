/*
 * Runs a pick-a-tile bonus round. Each tile the player picks is sent to a processor, and the
 * returned outcome either advances the matching car one column or, on a bankrupt, plays a siren
 * and refreshes the score texts. OnInitialize binds the scene objects, Init resets the per-type
 * counters, and Init(dto) or Restore loads the score values. WaitForResult then loops until the
 * round reports finished and plays the closing animation. The counters dictionary is shared by
 * Restore and ShowAmount to pick each car's column state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.MiniGame324.Rounds
{
    internal class CarsRound : SceneBase
    {
        SelectionItem[] _items;
        SceneObject _wheel;

        SceneObject[] _cars;
        /// <summary>
        /// Number of picks per WinType so far; the count after a pick picks the car state, so a
        /// second pick of one type shows column 2.
        /// </summary>
        Dictionary<WinType, int> _counters;
        SceneObject[] _texts;
        SceneObject _siren;
        /// <summary>
        /// Score value per text, indexed like _texts; a bankrupt pick replaces it with the round's
        /// Icons.
        /// </summary>
        int[] _wins;
        SceneObject _bigWin;
        SceneObject _coins;
        SceneObject _coinsWithText;
        SceneObject _firework;
        SceneObject _winSound;
        SceneObject _bgSound;
        SceneObject _flag;
        SceneObject _wheelSound;
        SceneObject _particles;
        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            _items = Scene.Select<Evtero.SceneV2.Widgets.AbstractButton>("item_{0}", 18)
                .Select(b => new SelectionItem(b))
                .ToArray();

            _cars = Scene.Select<SceneObject>("car_{0}", 4, 1)
                .ToArray();

            _texts = Scene.Select<SceneObject>("score_{0}", 4, 1).ToArray();
            _wheel = Scene.ById("wheel_video");
            _wheelSound = Scene.ById("wheel_sound");
            _siren = Scene.ById("siren_video");
            _bigWin = Scene.ById("big_win_score");
            _coins = Scene.ById("explosion_with_gold");
            _coinsWithText = Scene.ById("WAP_small");
            _firework = Scene.ById("firework");
            _flag = Scene.ById("finish_line");
            _winSound = Scene.ById("win_sound");
            _bgSound = Scene.ById("background_sound");
            _particles = Scene.ById("flying_particles");
        }

        protected override void Init()
        {
            // Gives every WinType a zero entry, so indexing by any result in Restore or ShowAmount
            // finds a key.
            _counters = new Dictionary<WinType, int>();

            foreach (WinType value in Enum.GetValues(typeof(WinType)))
            {
                _counters[value] = 0;
            }
        }

        internal void Init(DtoBase dto)
        {
            _wins = dto.Icons;

            // Loops over the dto's length, so Icons must not be longer than _texts.
            for (var i = 0; i < _wins.Length; i++)
            {
                TextHelpers.ChangeText(_texts[i], _wins[i]);
            }
        }

        public void Restore(RestoreDto dto)
        {
            Init(dto);

            // Values[i] is a tile index and Results[i] is that tile's outcome, so both arrays are
            // read pairwise.
            for (var i = 0; i < dto.Values.Length; i++)
            {
                _items[dto.Values[i]].Item.ById("content").ToState($"content_{(int) dto.Results[i]}");
                _items[dto.Values[i]].Item.ToState("win");
            }

            // Counts add onto the existing counters, so they must be fresh from Init. Bankrupt is
            // counted but moves no car. For other types the car index is the WinType value minus
            // one: two results of type 2 leave _cars[1] in column_wroom_2.
            foreach (var result in dto.Results)
            {
                _counters[result]++;

                if (result != WinType.Bankrupt)
                {
                    _cars[(int) result - 1].ToState($"column_wroom_{_counters[result]}");
                }
            }
        }

        public async Task WaitForResult(Processor processor)
        {
            _bgSound.ToState($"sound_{0}");

            var selection = new Selection(_items.Select(b => b.Item));

            var converter = new RoundConverter();

            RoundDto round;
            SelectionResult choice;

            // Each pass waits for one pick, gets its outcome from the processor and reveals it on
            // the tile; the loop ends only when the processor marks the round finished.
            do
            {
                choice = await selection.SelectionResult();

                round = await processor.Process(choice, converter);

                var finishedObject = choice.SelectedObject.ById("content");
                finishedObject.ToState($"content_{(int) round.WinType}");

                if (round.WinType != WinType.Bankrupt)
                {
                    await ShowAmount(choice, round);
                }
                else
                {
                    _wins = round.Icons;
                    await ShowMultiplier(choice);
                }
            } while (!round.Finished);

            // Detached after the loop so no further picks are taken during the finish animation.
            selection.Unsubscribe();

            await ShowFinishAnimation(round);
        }

        async Task ShowAmount(SelectionResult choice, RoundDto dto)
        {
            _wheel.Model.Position = choice.SelectedObject.Model.Position;
            choice.SelectedObject.ToState("win");
            // Set to off before play so the sound restarts on every pick.
            _wheelSound.ToState("off");
            _wheelSound.ToState("play");
            await _wheel.ToStateAsync("show");
            _wheel.ToState("hide");

            var finishedCar = _cars[(int) dto.WinType - 1];

            // The counter is incremented before the state name is built, so the first win of a
            // type shows column_1.
            await finishedCar.ToStateAsync($"column_{++_counters[dto.WinType]}");
        }

        async Task ShowMultiplier(SelectionResult choice)
        {
            _siren.Model.Position = choice.SelectedObject.Model.Position;

            await _siren.ToStateAsync("show");
            _siren.ToState("cycle");

            await Scene.WaitAsync(10);

            _particles.ToState("show");
            // Particles fly from the siren to the first score text over 750 before the texts
            // change.
            await _particles.MoveAsync(_texts[0], 750, _siren);
            _particles.ToState("default");

            // Each score text takes its new value from _wins and jumps, with a 500 pause between
            // texts.
            for (var i = 0; i < _texts.Length; i++)
            {
                TextHelpers.ChangeText(_texts[i], _wins[i]);
                _texts[i].ToState("jump");
                await Scene.WaitAsync(500);
            }

            choice.SelectedObject.ToState("win");
            _siren.ToState("hide");
        }

        async Task ShowFinishAnimation(RoundDto dto)
        {
            // Reveals outcomes in the order of Results, which is taken here to be indexed by tile.
            for (var i = 0; i < dto.Results.Length; i++)
            {
                _items[i].Item.ById("content").ToState($"content_{(int) dto.Results[i]}");
            }

            // One above the highest car draw order, so the winning texts render over the cars.
            var newDrawOrder = _cars.Max(p => p.DrawOrder) + 1;

            if (dto.AllPrizesWon)
            {
                await ShowAllPrizesWon(newDrawOrder);
            }
            else
            {
                await ShowSingleWin((int) dto.WinType - 1, newDrawOrder);
            }

            await Scene.WaitAsync(2000);

            _bgSound.ToState("default");
        }

        async Task ShowAllPrizesWon(int newDrawOrder)
        {
            // State counter for _bigWin: st_1 plays first, then one further state per score text.
            var st = 1;

            _winSound.ToState("big_win");
            _flag.ToState("show");
            await _coins.ToStateAsync("show");
            await _coinsWithText.ToStateAsync("show");

            _items.Select(p => p.Item).ToState("dim", "up");
            _firework.ToState("show");

            await _bigWin.ToStateAsync($"st_{st++}");

            // Running total: with wins 10, 20, 30 the big-win text shows 10, then 30, then 60.
            var value = _wins[0];

            for (var i = 0; i < _wins.Length; i++)
            {
                _texts[i].DrawOrder = newDrawOrder;

                await _texts[i].ToStateAsync("big_win");

                _texts[i].ToState("hide");

                var stateName = $"st_{st++}";

                var duration = _bigWin.FindStateDuration(stateName);

                _bigWin.ToState(stateName);

                TextHelpers.ChangeText(_bigWin, value);

                await Scene.WaitAsync(duration);

                // Skips the addition after the last text so no index past the end is read.
                if (i + 1 < _wins.Length)
                {
                    value += _wins[i + 1];
                }
            }
        }

        async Task ShowSingleWin(int index, int newDrawOrder)
        {
            // The coins burst over the winning text, whose index comes from the WinType value
            // minus one.
            _coins.Model.Position = _texts[index].Model.Position;
            _winSound.ToState("win");
            _flag.ToState("show");

            await _coins.ToStateAsync("show");

            await _items.Select(p => p.Item).ToStateAsync("dim", "up");
            _firework.ToState("show");
            _texts[index].DrawOrder = newDrawOrder;

            await _texts[index].ToStateAsync("win");
        }
    }
}
