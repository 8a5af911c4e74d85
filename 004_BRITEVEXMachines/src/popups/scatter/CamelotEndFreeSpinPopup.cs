/*
 * End-of-free-spins popup for Camelot. The builder methods store the choice, multiplier, sword
 * animator, update callbacks and total win. WithParams must come before WithTotalWin, which
 * multiplies by the stored multiplier. WithTotalWin shows the unmultiplied win and posts the "win"
 * or "lose" page. When that page's enter action finishes, ShowFinishAnimation either plays the
 * sword return, credits the multiplied total and counts the text up to it, or shows the static
 * state. The back button stays untouchable from OnShow until that sequence ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using TypeExtensions = Evtero.Ext.TypeExtensions;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    internal class CamelotEndFreeSpinPopup : EndFreeSpinPopup
    {
        private readonly SceneObject _buttonAnimation;
        private int _choice;
        private int _multiplier;
        private readonly Button _backButton;
        private ProgressAnimator _totalWinAnimator;
        private double _totalWin;
        private double _initialWin;
        private readonly List<TextSceneObject> _totalWinTexts;
        private readonly ActionActivator _activator;
        private readonly SceneObject[] _startPlaceholders;
        private Action<double>[] _updateFunc;
        private Func<double, string> _presentNumberFunc;
        private readonly SceneObject _winnerMultiplier;
        private readonly SceneObject _sound;
        private bool _lastSpinWasGift;
        private CamelotSwordAnimator _animator;

        public CamelotEndFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _totalWinTexts = _sceneObject.FindAllById<TextSceneObject>("total_win_text");
            // Defaults to 1, so a zero or negative multiplier from WithParams leaves the win
            // unscaled.
            _multiplier = 1;
            _buttonAnimation = rootSceneObject.SceneParent.BFSearch<SceneObject>("fly_sword");
            _winnerMultiplier = rootSceneObject.SceneParent.BFSearch<SceneObject>("mult_top");
            _backButton = _sceneObject.BFSearch<Button>("back_to_game");
            _sound = rootSceneObject.SceneParent.BFSearch<SceneObject>("sword_sound");

            _activator = new ActionActivator(rootSceneObject.Game);

            // Exactly three sword start points; _choice indexes this array, so it must be 0, 1 or
            // 2.
            _startPlaceholders = new SceneObject[3];
            for (var i = 0; i < 3; i++)
            {
                _startPlaceholders[i] = rootSceneObject.FindById<SceneObject>($"placeholder_item_{i}");
            }
        }

        internal CamelotEndFreeSpinPopup WithParams(int choice, int multiplier, bool lastSpinWasGift)
        {
            _choice = choice;

            if (multiplier > 0)
            {
                _multiplier = multiplier;
            }

            _lastSpinWasGift = lastSpinWasGift;

            // Shows the raw argument, so a multiplier of 0 is displayed as "x0" even though
            // _multiplier stays 1.
            _buttonAnimation.SetText(multiplier);
            _winnerMultiplier.SetText(multiplier);
            return this;
        }

        internal CamelotEndFreeSpinPopup WithAnimator(CamelotSwordAnimator animator)
        {
            _animator = animator;
            return this;
        }

        internal CamelotEndFreeSpinPopup WithUpdateFunc(params Action<double>[] updateFunc)
        {
            _updateFunc = updateFunc;
            return this;
        }

        public override EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            // Example: totalWin 50 with _multiplier 3 stores 150 as the final total, while 50 is
            // shown first.
            _totalWin = totalWin * _multiplier;
            _initialWin = totalWin;
            // When the unmultiplied win's fractional part counts as insignificant at a 0.01
            // tolerance, every value shown later, including the animated count-up, uses
            // whole-number formatting.
            var noFract = (_initialWin % 1).IsInsignificant(0.01);
            _presentNumberFunc = d => noFract ? d.ToCommaSeparatedString() : d.ToCommaSeparatedStringWithFractional();
            SetTotalWin(_initialWin);

            // Wins below 0.01 show the "lose" page; ShowFinishAnimation then takes its static
            // branch.
            SetPage(totalWin < 0.01 ? "lose" : "win");
            return this;
        }

        public override void SetPage(string page)
        {
            var pagesContainer = _sceneObject.BFSearch<SceneObject>("pages");
            if (pagesContainer != null && pagesContainer.StateMachine != null)
            {
                var state = pagesContainer.StateMachine.FindStateById(page);
                // Subscribing before posting the event makes the finish animation start once the
                // page's enter action completes.
                state.EnterAction.Done += ShowFinishAnimation;
                pagesContainer.PostStateMachineEvent(page);
            }
        }

        public override void OnShow()
        {
            // Keeps the popup from being closed before ShowFinishAnimation re-enables the button.
            _backButton.IsTouchable = false;
        }

        private async void ShowFinishAnimation()
        {
            // Zero wins and the gift spin skip the sword sequence and go to the static state of
            // the chosen slot.
            if (_totalWin > 0 && !_lastSpinWasGift)
            {
                await GameTimer.Wait(1000);
                _animator.InitFinishActivator(_activator, _startPlaceholders[_choice]);
                _activator.Start();

                // Null callbacks are skipped. Each other callback gets the multiplied total, which
                // credits the balance and sets the bottom-panel total.
                foreach (var action1 in _updateFunc.Where(p => p != null))
                {
                    action1(_totalWin);
                }
                

                _sound.PostStateMachineEvent("play");
                await _animator.ReturnSword();
                _animator.HideSword();

                _winnerMultiplier.PostStateMachineEvent($"win_{_choice}");
                await _buttonAnimation.PostStateMachineEventAsync($"win_{_choice}");
                // The count-up runs only when the win was actually multiplied. Example: it moves
                // from 50 to 150 over 1000 ms, then waits the same time so it finishes before the
                // button unlocks.
                if (_multiplier > 1)
                {
                    _totalWinAnimator = new ProgressAnimator(
                        _buttonAnimation.Game,
                        _initialWin,
                        SetTotalWin
                    );
                    _totalWinAnimator.Animate(_totalWin, 1000);
                    await GameTimer.Wait(1000);
                }
            }
            else
            {
                _buttonAnimation.PostStateMachineEvent($"static_{_choice}");
                _animator.HideSword();
            }
            // Reached on both branches, once all awaited animations are done.
            _backButton.IsTouchable = true;
        }

        private void SetTotalWin(double v)
        {
            string text = _presentNumberFunc(v);
            foreach (var textSceneObject in _totalWinTexts)
            {
                textSceneObject.Text = text;
            }
        }
        
        /// <summary>
        /// Managed resources are released only when disposing: the count-up animator if one was
        /// created, and the sword activator if its action is still set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            if (_totalWinAnimator != null)
            {
                _totalWinAnimator.Dispose();
            }

            if (_activator.Action != null)
            {
                _activator.End();
            }
        }

    }
}
