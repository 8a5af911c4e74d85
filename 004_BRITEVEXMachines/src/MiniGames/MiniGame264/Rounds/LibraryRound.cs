/*
 * Runs one pick round of a bonus game. The player picks statues one at a time, and each pick goes
 * to the processor. A returned ghost type either moves that ghost's panel forward or, for the cat
 * type, doubles every panel's multiplier. The picked indices, running win and multiplier are
 * shared by the live loop in WaitForResult and by OnRestore, which rebuilds the same state from
 * saved picks. OnInitialize has to run before either of them because it resolves every scene
 * object they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame264.Rounds
{
    public class LibraryRound : SceneBase
    {
        /// <summary>
        /// Non-negative ghost types index _ghosts, so the cat type must stay negative; OnRestore
        /// relies on this when it skips types below zero.
        /// </summary>
        private const int CatType = -1;
        private const int PickDuration = 500;               //duration for calculation; round
        private const int FinishDuration = 5000;            //duration for calculation; round

        protected override string ScenePath
        {
            get
            {
                return "bonus/round0/scene.object";
            }
        }

        /// <summary>
        /// Holds statue positions in _items, so Finish, PlayDimAnimation and
        /// MakeUnselectedItemsTouchable can tell picked statues from unpicked ones.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();    // list under filled cells

        private const int GhostIconsNumber = 3;
        private StatueItem[] _items;
        private GhostItem[] _ghosts;

        private SceneObject _catGhost;
        private SceneObject _flyCat;
        private SceneObject _txtTotalWin;
        private SceneObject _timer;

        private SceneObject _soundBg;
        private SceneObject _soundClick;
        private SceneObject _soundWin;
        private SceneObject _soundSpecialWin;

        /// <summary>
        /// Grows by LevelAmount on each non-cat pick and is multiplied once in Finish.
        /// </summary>
        private long _totalWinPoins = 0;
        /// <summary>
        /// Changes only in Finish, when a panel fills up; otherwise WaitForResult returns 1.
        /// </summary>
        private int _multiplier = 1;

        protected override void OnInitialize()
        {
            // Wraps the 20 item_N buttons with the ghostHolder node that anchors the reveal
            // animations.
            _items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 20)
                .Select(b => new StatueItem(b, b.ById<SceneObject>("ghostHolder")))
                .ToArray();

            // Each panel receives its index, its flying ghost, its multiplier display, its box and
            // three ghost slot icons.
            _ghosts = PatternNodeSelector.Select<SceneObject>(Scene, "ghostPanel_{0}", GhostIconsNumber)
                .Select((b, i) => new GhostItem(i, Scene.ById<SceneObject>(string.Format("flyGhost_{0}", i)),
                    Scene.ById<SceneObject>(string.Format("multiplier_{0}", i)),
                    b.ById<SceneObject>("box"), PatternNodeSelector.Select<SceneObject>(b, "ghost_{0}", GhostIconsNumber).ToArray()))
                .ToArray();

            _catGhost = Scene.ById<SceneObject>("cat_ghost");
            _flyCat = Scene.ById<SceneObject>("flyCat");

            _txtTotalWin = Scene.ById("txt_totalWin");
            _timer = Scene.ById("timer");

            _soundBg = Scene.ById("sound_bg");
            _soundClick = Scene.ById("sound_click");
            _soundWin = Scene.ById("sound_win");
            _soundSpecialWin = Scene.ById("sound_specialWin");
        }

        protected override void Init()
        {
            _totalWinPoins = 0;
            TextHelpers.ChangeText(_txtTotalWin, 0);

            SetSoundsToDefault();

            // State 0 is the normal background; SwitchBgSound moves it to state 1.
            _soundBg.ToState(string.Format("sound_bg_{0}", 0)); //normal bg sound
        }

        /// <summary>
        /// The loop runs at least once, so dto holds the last processor reply when Finish reads its
        /// Types and Icons.
        /// </summary>
        public async Task<int> WaitForResult(Processor processor)
        {
            var choice = new Selection(_items.Select(b => b.Item));
            var converter = new RoundConverter();

            bool isGameOver = false;
            RoundDto dto = null;

            while (!isGameOver)
            {
                var gameChoice = await choice.SelectionResult();
                PlaySound(_soundClick);
                dto = await processor.Process<RoundDto>(gameChoice, converter);

                // Maps the clicked button back to its StatueItem so the result can be shown on it.
                var statueItem = _items.FirstOrDefault(i => i.Item == gameChoice.SelectedObject);

                isGameOver = dto.IsGameOver;

                statueItem.SetValues(dto.LevelAmount, dto.GhostType);
                _selectedItems.Add(dto.UserSelection);


                if (dto.GhostType == CatType)
                {
                    await ProcessCatGhost(statueItem);
                }
                else
                {
                    // Cat picks add nothing to the total; their value comes through the
                    // multipliers instead.
                    _totalWinPoins += dto.LevelAmount;
                    await ProcessOrdinaryGhost(statueItem);
                }
            }

            // Stops taking picks before the reveal so that unpicked statues can't be clicked
            // during Finish.
            choice.Unsubscribe();
            await Finish(dto.Types, dto.Icons);

            return _multiplier;
        }

        private async Task ProcessOrdinaryGhost(StatueItem statueItem)
        {
            PlaySound(_soundWin);
            // Uses the statue's Type as the index of the ghost panel to animate.
            await ProcessGhost(statueItem, _ghosts[statueItem.Type]);

            // The place count rises after the animation, and SyncBlink and SwitchBgSound then read
            // the new count.
            ++_ghosts[statueItem.Type].CurGhostPlace;

            SyncBlink(statueItem.Type);
            SwitchBgSound();
        }

        private async Task ProcessCatGhost(StatueItem statueItem)
        {
            PlaySound(_soundSpecialWin);
            // The statue win and the cat reveal play together before the cat flies away.
            await Task.WhenAll(statueItem.Win(), ShowCat(statueItem));

            // animate cat flying from result statue to character       
            int duration = CalcHelper.CalcDuration(_flyCat, _ghosts[0].MultiplierPlace);

            // The flight time is computed by CalcHelper from the flying cat and the first panel's
            // multiplier place.
            await _flyCat.MoveAsync(Scene.ById("catHolder"), duration);

            _ghosts[0].MultiplierPlace.ToState("anim"); //2x animation
            _flyCat.ToState("default");

            // Panels are doubled one after another, each after its own step of the cat animation.
            for (var i = 0; i < _ghosts.Length; i++)
            {
                await _catGhost.ToStateAsync(string.Format("anim_{0}", i));
                _ghosts[i].DoubleMultiplier(); //multiply menu icon
            }
        }

        private Task ShowCat(StatueItem statueItem)
        {
            var gamePanelObj = statueItem.GhostHolder.SceneParent;

            // Converts the holder position into world space under its parent, so the flying cat
            // starts on the picked statue.
            statueItem.GhostHolder.Model.CalculateWorldParams(gamePanelObj.Model);
            _flyCat.Model.Position = statueItem.GhostHolder.Model.WorldPosition;

            return _flyCat.ToStateAsync("anim");
        }

        private async Task ProcessGhost(StatueItem statueItem, GhostItem ghostItem)
        {
            // The statue win, the points update and the ghost reveal run in parallel; the ghost
            // moves only after all three finish.
            await Task.WhenAll(statueItem.Win(), ProcessWinPoints(), ghostItem.ShowGhost(statueItem.GhostHolder));
            await Task.WhenAll(ghostItem.MoveGhost());
        }

        private async Task ProcessWinPoints()
        {
            // The total text starts counting only when the timer animation ends, so the number
            // changes as the points appear.
            await WaitForPointsAppearance();
            await UpdateTotalWinText();
        }

        private Task WaitForPointsAppearance()
        {
            _timer.ToState("default"); //refresh timer
            return _timer.ToStateAsync("timer"); //start timer
        }

        private void SwitchBgSound()
        {
            for (var i = 0; i < _ghosts.Length; i++)
            {
                // Place 2 is one short of GhostIconsNumber, the count that fills a panel in
                // Finish.
                if (_ghosts[i].CurGhostPlace == 2)
                {
                    //switch bg sound, if someone gone to place 2
                    _soundBg.ToState(string.Format("sound_bg_{0}", 1));
                    break;
                }
            }
        }

        /// <summary>
        /// When this ghost has just reached place 2, every ghost at place 2 blinks together; after
        /// that, this ghost blinks in any case.
        /// </summary>
        private void SyncBlink(int ghostType)
        {
            if (_ghosts[ghostType].CurGhostPlace == 2)
            {
                for (var i = 0; i < _ghosts.Length; i++)
                {
                    if (_ghosts[i].CurGhostPlace == 2)
                    {
                        _ghosts[i].Blink();
                    }
                }
            }
            _ghosts[ghostType].Blink();
        }

        private void PlaySound(SceneObject sound)
        {
            // Switching to off first restarts a sound that is still playing.
            sound.ToState("off");
            sound.ToState("play");
        }

        private Task PlayDimAnimation()
        {
            var tasks = new List<Task>(); //find unselected items and dim them
            for (var i = 0; i < _items.Length; i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    tasks.Add(_items[i].Dim());
                }
            }
            return Task.WhenAll(tasks);
        }

        private async Task UpdateTotalWinText()
        {
            await _txtTotalWin.AnimateDigitValueAsync(_totalWinPoins, PickDuration);
        }

        private async Task Finish(int[] types, int[] icons)     //finish round
        {
            // icons and types are indexed by statue position and reveal only the statues the
            // player did not pick.
            for (var i = 0; i < icons.Length; i++) //find unselected items and show item types
            {
                if (!_selectedItems.Contains(i))
                {
                    _items[i].SetValues(icons[i], types[i]);
                }
            }

            for (var i = 0; i < _ghosts.Length; i++) //stop blink
            {
                _ghosts[i].ShutdownBlink();
            }

            // Takes the first panel that holds three ghosts; if none does, the multiplier and the
            // total stay as they are.
            var firstGhost = _ghosts.FirstOrDefault(g => g.CurGhostPlace == GhostIconsNumber);
            //if we got 3 ghosts, calc final multiplier, fly result ghost to menu 
            if (firstGhost != null)
            {
                await firstGhost.FinalMultiplierFly();

                _multiplier = firstGhost.MultiplierValue;
                // For example, a total of 300 with a MultiplierValue of 4 becomes 1200 before the
                // text is animated again.
                _totalWinPoins *= _multiplier;
                await UpdateTotalWinText();
            }

            await PlayDimAnimation();

            // Holds the final screen for five seconds before the multiplier is returned.
            await Scene.WaitAsync(FinishDuration);  //wait some time
        }

        /// <summary>
        /// Items stay untouchable while the state is rebuilt, then only the unpicked ones are
        /// enabled again.
        /// </summary>
        public async Task OnRestore(DtoBase dto)
        {
            MakeAllItemsUntouchable();

            var restoreDto = (RestoreDto)dto;

            _totalWinPoins = dto.TotalWin;

            var catPicks = 0;
            for (var i = 0; i < restoreDto.Selections.Count; i++)
            {
                _selectedItems.Add(restoreDto.Selections[i]);
                _items[restoreDto.Selections[i]].SetValues(restoreDto.SelectedAmounts[i], restoreDto.SelectedTypes[i]);
                _items[restoreDto.Selections[i]].Static();

                if (restoreDto.SelectedTypes[i] == CatType)
                {
                    catPicks++;
                }

                // Cat picks (type -1) skip the ghost counters and are counted in catPicks instead.
                if (restoreDto.SelectedTypes[i] >= 0)
                {
                    _ghosts[restoreDto.SelectedTypes[i]].CurGhostPlace++;
                }
            }

            var tasks = new List<Task>();
            for (var i = 0; i < _ghosts.Length; i++)
            {
                tasks.Add(_ghosts[i].UpdateGhostPanel());
                // Repeats the live cat effect: two cat picks double every panel twice, which is
                // four times the base.
                for (var d = 0; d < catPicks; d++)
                {
                    _ghosts[i].DoubleMultiplier();
                }
                // Restores the blink state of each ghost from its rebuilt place count.
                SyncBlink(i);
            }

            tasks.Add(UpdateTotalWinText());
            // Restores the place-2 background sound if any ghost has already reached that place.
            SwitchBgSound();

            await Task.WhenAll(tasks);

            MakeUnselectedItemsTouchable();
        }

        private void MakeAllItemsUntouchable()
        {
            foreach (var t in _items)
            {
                t.Item.IsTouchable = false;
            }
        }

        private void MakeUnselectedItemsTouchable()
        {
            for (var i = 0; i < _items.Count(); i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    _items[i].Item.IsTouchable = true;
                }
            }
        }

        /// <summary>
        /// Silences all four sounds so that only the background state set in Init plays afterwards.
        /// </summary>
        private void SetSoundsToDefault()
        {
            _soundBg.ToState("off");
            _soundClick.ToState("off");
            _soundWin.ToState("off");
            _soundSpecialWin.ToState("off");
        }
    }
}
