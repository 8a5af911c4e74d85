/*
 * Runs one round of a sixteen-pint pick game on a loaded scene. Each pick goes through a Processor
 * with a BeerConverter, and the BeerDto it returns chooses a win, lose or big-win animation by the
 * sign of its level amount. A negative amount starts an automatic sub-game that picks random free
 * pints until one is not a win; manual picking then resumes. _pintsSelected is shared by restore,
 * manual picks, auto picks and the final reveal. _pints must be filled by OnInitialize before
 * OnRestore or WaitForResult index into it.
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
using FastString = Evtero.FastString;

namespace BRITEVEX.Machines.MiniGames.MiniGame314.Rounds
{
    internal class BeerRound: SceneBase
    {
         /// <summary>
         /// FlyDuration is the move duration for flying markers; the value 10 passed elsewhere
         /// snaps an object onto its target. FinishDelay is the pause after the final reveal.
         /// </summary>
         private const int FlyDuration = 700;
        private const int FinishDelay = 2000;

        private readonly Random _rnd = new Random();

        /// <summary>
        /// Holds pint indexes in pick order, from restore, manual and auto picks. It keeps indexes
        /// from being picked twice and tells Finish which pints are still hidden.
        /// </summary>
        private readonly List<int> _pintsSelected = new List<int>(16);

        private SelectionItem[] _pints;
        private SceneObject _videoWin;
        private SceneObject _videoBigWin;
        private SceneObject _videoLose;
        private SceneObject _flyStar;
        private SceneObject _flyFail;
        private SceneObject _totalWinCollapse;
        private SceneObject _totalWinPanel;
        private SceneObject _girl;
        private SceneObject _failsPanel;
        private SceneObject _man;
        private SceneObject _manDrink;
        private SceneObject _instructionPanel;
        private BaseSoundSceneObject[] _backgroundSound;
        private BaseSoundSceneObject _winSound;

        /// <summary>
        /// Set only by OnRestore, so that TurnOnBackgroundMusic keeps the man state that restore
        /// chose instead of forcing sleep.
        /// </summary>
        private bool _isRestore;

        protected override string ScenePath
        {
            get { return "bonus/round/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // The loops below index this array from 0 to 15, so the scene has to yield sixteen
            // buttons here.
            _pints = Scene.Select<AbstractButton>("item_{0}", 16).Select(b => new SelectionItem(b)).ToArray();
            _videoWin = Scene.ById("video_win");
            _videoBigWin = Scene.ById("video_big_win");
            _videoLose = Scene.ById("video_lose");

            _flyStar = Scene.ById("fly_star");
            _flyFail = Scene.ById("fly_fail");
            _totalWinPanel = Scene.ById("total_win_cont");
            _totalWinCollapse = Scene.ById("total_win_collapse");

            _girl = Scene.ById("girl");
            _man = Scene.ById("man");
            _manDrink = Scene.ById("man_drink");

            _failsPanel = Scene.ById("fails");

            _instructionPanel = Scene.ById("intruction");

            // Range(1, 2) yields sound_bg_1 and sound_bg_2. Both layers are started and stopped
            // together.
            _backgroundSound =
                Enumerable.Range(1, 2)
                    .Select(i => Scene.ById(string.Format("sound_bg_{0}", i)).GetFirstChild<BaseSoundSceneObject>())
                    .ToArray();

            _winSound = Scene.ById("sound_winning").GetFirstChild<BaseSoundSceneObject>();
        }

        protected override void Init()
        {
            // Starts the total at zero; OnRestore overwrites it afterwards when a saved round
            // exists.
            _totalWinPanel.ChangeText(0);
        }

        /// <summary>
        /// Rebuilds the scene from saved data. Icons[i] belongs to SelectedIndexes[i], and its sign
        /// picks the state: for example, SelectedIndexes {3, 7} with Icons {5, -1} gives pint 3
        /// "win_restore" with amount 5 and pint 7 "big_win_restore".
        /// </summary>
        public void OnRestore(RestoreDto dto)
        {
            _isRestore = true;
            _totalWinPanel.ChangeText(dto.TotalWin);

            _pintsSelected.AddRange(dto.SelectedIndexes);

            if (dto.FailsCount > 0)
            {
                _failsPanel.ToState(string.Format("fail_restore_{0}", dto.FailsCount));
            }

            for (int i = 0; i < dto.SelectedIndexes.Count; i++)
            {
                _pints[dto.SelectedIndexes[i]].Item.IsTouchable = false;
                _pints[dto.SelectedIndexes[i]].SetAmount(dto.Icons[i]);
                _pints[dto.SelectedIndexes[i]].ChangeState(dto.Icons[i] > 0 ? "win_restore" : dto.Icons[i] == 0 ? "lose_restore" : "big_win_restore");
            }

            // A non-negative RandomIndex means the save was made during the auto sub-game, so the
            // auto-mode UI is brought back. Otherwise the man stays awake only if a big win, which
            // wakes him, is among the icons.
            if (dto.RandomIndex > -1)
            {
                _instructionPanel.ToState("restore");
                Scene.ById("ui_hide").ToState("enable");
                _girl.ToState("dis_restore");
                _man.ToState("default");
            }
            else
            {
                if (dto.Icons.Any(i => i < 0))
                {
                    _man.ToState("default");
                }
                else
                {
                    _man.ToState("sleep");
                }
            }
        }

        /// <summary>
        /// The loop runs until a dto reports Finished. A randomIndex above -1, given on entry or
        /// set after a big win, first runs the auto sub-game with the old selection unsubscribed. A
        /// new Selection is then built, and only unpicked pints are made touchable again.
        /// </summary>
        public async Task WaitForResult(Processor processor, int randomIndex)
        {
            var selection = new Selection(_pints.Select(b => b.Item).ToArray());
            
            var converter = new BeerConverter();
            BeerDto dto = null;
            do
            {
                if (randomIndex > -1)
                {
                    selection.Unsubscribe();
                    await StartAutoGame(processor, randomIndex);
                    randomIndex = -1;
                    
                    selection = new Selection(_pints.Select(b => b.Item).ToArray());

                    for (int i = 0; i < 16; i++)
                    {
                        _pints[i].Item.IsTouchable = !_pintsSelected.Contains(i);
                    }
                }

                var result = await selection.SelectionResult();
                // A tap on an already picked pint is not sent to the processor; continue goes
                // straight to the loop condition.
                if (_pintsSelected.Contains(result.SelectedIndex))
                {
                    continue;
                }

                // The index recorded is the one the processor returns, not the tapped one.
                dto = await processor.Process(result, converter);
                HideInstructionPanelIfNeeded();
                _pintsSelected.Add(dto.SelectedIndex);
                // A positive amount is a win and zero is a lose. A negative amount is a big win,
                // and it arms the auto sub-game for the next pass.
                if (dto.LevelAmount > 0)
                {
                    await StartWinAnimation(dto);
                }
                else
                {
                    if (dto.LevelAmount == 0)
                    {
                        await StartLoseAnimation(dto);
                    }
                    else
                    {
                        await StartBigWinAnimation(dto);
                        randomIndex = GetRandomIndex();
                    }
                }
            } while (!dto.Finished);

            await Finish(dto);
        }

        /// <summary>
        /// Draws 0 to 15 until it hits an index not yet picked, so at least one pint must still be
        /// free or the loop never ends.
        /// </summary>
        private int GetRandomIndex()
        {
            int index;

            do
            {
                index = _rnd.Next(16);
            } while (_pintsSelected.Contains(index));

            return index;
        }

        /// <summary>
        /// Fades the instruction panel only when it sits in "disappear", the state the auto-lose
        /// animation leaves it in. The first manual pick after an auto game therefore clears it.
        /// </summary>
        private void HideInstructionPanelIfNeeded()
        {
            if (_instructionPanel.StateMachine != null)
            {
                if (_instructionPanel.StateMachine.ActiveStates.Any(s => s.Id == (FastString)"disappear"))
                {
                    _instructionPanel.ToState("fade_out");
                }    
            }
        }

        /// <summary>
        /// Each auto pick is processed as if the player chose it. For example, if pint 4 returns 10
        /// and pint 9 returns 0, pint 4 plays the drink win, pint 9 plays the drink lose, and
        /// control returns to manual picking. Any amount that is not positive ends the sub-game.
        /// </summary>
        private async Task StartAutoGame(Processor processor, int randomIndex)
        {
            var converter = new BeerConverter();
            while (randomIndex >= 0)
            {
                var result = new SelectionResult {SelectedIndex = randomIndex};
                var dto = await processor.Process(result, converter);
                _pintsSelected.Add(dto.SelectedIndex);
                if (dto.LevelAmount > 0)
                {
                    await StartAutoWinAnimation(dto);

                    randomIndex = GetRandomIndex();
                }
                else
                {
                    await StartAutoLoseAnimation(dto);
                    randomIndex = -1;
                }
            }
        }

        /// <summary>
        /// The star and win video are snapped onto the pint before the reveal. The sound is stopped
        /// before Play so that back-to-back wins restart it. The total changes only after the star
        /// lands on the panel.
        /// </summary>
        private async Task StartWinAnimation(BeerDto dto)
        {
            _flyStar.Move(_pints[dto.SelectedIndex].Item, 10);
            await _videoWin.MoveAsync(_pints[dto.SelectedIndex].Item, 10);
            _pints[dto.SelectedIndex].SetAmount(dto.LevelAmount);
            _pints[dto.SelectedIndex].ChangeState("win");
            _girl.ToState("default");
            await _videoWin.ToStateAsync("show");
            _winSound.Stop();
            _winSound.Play();
            _videoWin.ToState("default");
            _girl.ToState("win");
            _totalWinCollapse.ToState("default");
            // The move is started but not awaited, so the 50 wait and the show state play while
            // the star is already moving.
            var task = _flyStar.MoveAsync(_totalWinPanel, FlyDuration);
            await Scene.WaitAsync(50);
            _flyStar.ToState("show");
            await task;
            _flyStar.ToState("default");
            _totalWinPanel.ChangeText(dto.TotalWin);
            _totalWinCollapse.ToState("show");
        }

        /// <summary>
        /// FailsCount names both the target slot and the panel state. For example, 2 flies the
        /// marker to "fail_2" and then sets the panel to "fail_2".
        /// </summary>
        private async Task StartLoseAnimation(BeerDto dto)
        {
            _flyFail.Move(_pints[dto.SelectedIndex].Item, 10);
            await _videoLose.MoveAsync(_pints[dto.SelectedIndex].Item, 10);
            _pints[dto.SelectedIndex].ChangeState("lose");
            _girl.ToState("default");
            await _videoLose.ToStateAsync("lose");
            _videoLose.ToState("default");
            _girl.ToState("lose");
            _flyFail.ToState("show");
            await _flyFail.MoveAsync(_failsPanel.ById(string.Format("fail_{0}", dto.FailsCount)), FlyDuration);
            _flyFail.ToState("default");
            _failsPanel.ToState(string.Format("fail_{0}", dto.FailsCount));
        }

        /// <summary>
        /// Wakes the man and enables the auto-mode UI: the instruction panel, ui_hide and the
        /// girl's "dis_in" state. StartAutoLoseAnimation reverses these.
        /// </summary>
        private async Task StartBigWinAnimation(BeerDto dto)
        {
            await _videoBigWin.MoveAsync(_pints[dto.SelectedIndex].Item, 10);
            _pints[dto.SelectedIndex].ChangeState("big_win");
            _girl.ToState("default");
            await _videoBigWin.ToStateAsync("big_win");
            _videoBigWin.ToState("default");
            await _girl.ToStateAsync("big_win");
            await _man.ToStateAsync("wake_up");
            _man.ToState("default");
            await _instructionPanel.ToStateAsync("appear");
            Scene.ById("ui_hide").ToState("enable");
            _girl.ToState("dis_in");
        }

        private async Task StartAutoWinAnimation(BeerDto dto)
        {
            _flyStar.Move(_pints[dto.SelectedIndex].Item, 10);

            // Each pint has its own placeholder, and the drinking man copies its draw order so he
            // is layered like that spot.
            var man = Scene.ById(string.Format("man_placeholder_{0}", dto.SelectedIndex));
            _manDrink.DrawOrder = man.DrawOrder;
            await _manDrink.MoveAsync(man, 10);
            _pints[dto.SelectedIndex].SetAmount(dto.LevelAmount);
            _pints[dto.SelectedIndex].ChangeState("win_auto");
            await _manDrink.ToStateAsync("show_win");
            _winSound.Stop();
            _winSound.Play();
            _totalWinCollapse.ToState("default");
            var task = _flyStar.MoveAsync(_totalWinPanel, FlyDuration);
            await Scene.WaitAsync(50);
            _flyStar.ToState("show");

            await task;
            _flyStar.ToState("default");
            _totalWinPanel.ChangeText(dto.TotalWin);
            _totalWinCollapse.ToState("show");
        }

        /// <summary>
        /// The man's lose animation is started first, and the lose video joins it after the 5000
        /// wait. The auto-mode UI is torn down only after both finish.
        /// </summary>
        private async Task StartAutoLoseAnimation(BeerDto dto)
        {
            var man = Scene.ById(string.Format("man_placeholder_{0}", dto.SelectedIndex));

            var video_lose_auto = Scene.ById("video_lose_auto");
            video_lose_auto.Move(_pints[dto.SelectedIndex].Item, 10);
            _manDrink.DrawOrder = man.DrawOrder;
            await _manDrink.MoveAsync(man, 10);
            _pints[dto.SelectedIndex].ChangeState("lose_auto");
            var task = _manDrink.ToStateAsync("show_lose");
            await Scene.WaitAsync(5000);
            video_lose_auto.ToState("lose_auto");
            await task;
            await _girl.ToStateAsync("lose_dis");
            video_lose_auto.ToState("default");
            Scene.ById("ui_hide").ToState("disable");
            _girl.ToState("dis_out");
            await _instructionPanel.ToStateAsync("disappear");
        }

        /// <summary>
        /// Hidden pints are revealed in dim states, using the same sign rule as restore. Here Icons
        /// is indexed by pint index, not by pick order. The wait lets the reveal be seen before the
        /// method returns.
        /// </summary>
        private async Task Finish(BeerDto dto)
        {
            _totalWinPanel.ChangeText(dto.TotalWin);
            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (!_pintsSelected.Contains(i))
                {
                    _pints[i].SetAmount(dto.Icons[i]);
                    _pints[i].ChangeState(dto.Icons[i] > 0 ? "dim_win" : dto.Icons[i] == 0 ? "dim_lose" : "dim_big_win");
                }
            }

            await Scene.WaitAsync(FinishDelay);
        }

        public void TurnOnBackgroundMusic()
        {
            foreach (var soundSceneObject in _backgroundSound)
            {
                soundSceneObject.Play();
            }
            
            // After a restore, the man keeps the state OnRestore gave him.
            if (!_isRestore)
                _man.ToState("sleep");
        }

        public void TurnOffBackgroundMusic()
        {
            foreach (var soundSceneObject in _backgroundSound)
            {
                soundSceneObject.Stop();
            }

            // A sleeping man goes to "static", and the return skips the default state. Any other
            // man, or one without a state machine, goes to "default".
            if (_man.StateMachine != null)
            {
                if (_man.StateMachine.ActiveStates.Any(s => s.Id == (FastString)"sleep"))
                {
                    _man.ToState("static");
                    return;
                }
            }

            _man.ToState("default");
        }
    }
}
