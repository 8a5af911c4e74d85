/*
 * Plays the piggy-bank break sequence on a popup, with a timed automatic run that taps can speed
 * up. Break subscribes to the popup's BreakPiggyBank event, hides the popup, starts the automatic
 * loop and then waits on a shared task. Either the automatic path or the tap path can finish the
 * break, and the two share step counters. From automatic stage 3 on, the manual counter is pushed
 * forward so that a tap continues from the stage already shown. Whichever path reaches its final
 * stage stops taps, calls onBreak, waits 8 s and completes the task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using XLog;

namespace BRITEVEX.Shared.PiggyBank.View
{
    public class PigBreakAnimator
    {
        private readonly BuyBreakPiggyBankPopup _popup;
        private readonly Action _onBreak;
        /// <summary>
        /// Break awaits this task, and it ends in one of two ways: the first final stage to reach
        /// TrySetResult completes it, or Cancel cancels it; any later attempt to set it is ignored.
        /// </summary>
        private readonly TaskCompletionSource<Unit> _breakTcs;
        private int _autoStep;
        /// <summary>
        /// Auto stages 3, 4 and 5 set this to 1, 2 and 3, so a tap after auto stage 3 plays
        /// Pig_Anim3 rather than Pig_Anim2.
        /// </summary>
        private int _manualStep;

        /// <summary>
        /// These are re-entrancy guards: a tap that arrives during ManualStep's 300 ms wait returns
        /// without advancing.
        /// </summary>
        private bool _inAutoStep;
        private bool _inManualStep;

        /// <summary>
        /// This is created at the start of AutoflowRun and cancelled by the first tap;
        /// OnBreakPiggyBank reads it, so AutoflowRun must have run before any tap.
        /// </summary>
        private CancellationTokenSource _autoAnimationCts;
        /// <summary>
        /// Cancel sets this; it stops the auto loop and makes later taps do nothing.
        /// </summary>
        private readonly CancellationTokenSource _cts;

        public PigBreakAnimator(BuyBreakPiggyBankPopup popup, Action onBreak)
        {
            _popup = popup;
            _onBreak = onBreak;
            _breakTcs = new TaskCompletionSource<Unit>();
            _cts = new CancellationTokenSource();
        }

        public async Task Break()
        {
            // The handler is subscribed before the automatic run starts, so taps count from the
            // start, and the finally block removes it even when the wait is cancelled.
            _popup.BreakPiggyBank += OnBreakPiggyBank;

            try
            {
                _popup.Hide();
                AutoflowRun();
                // This throws TaskCanceledException if Cancel runs before a final stage completes
                // the task.
                await _breakTcs.Task;
            }
            finally
            {
                _popup.BreakPiggyBank -= OnBreakPiggyBank;
            }
        }

        public void Cancel()
        {
            _cts.Cancel();
            _breakTcs.TrySetCanceled();
        }

        /// <summary>
        /// The loop condition is checked only after each stage's wait, so a tap 3 s into stage 0's
        /// 8 s wait ends the loop when that wait finishes. The loop stops after stage 5 sets the
        /// counter to 6.
        /// </summary>
        public async void AutoflowRun()
        {
            _autoAnimationCts = new CancellationTokenSource();

            do
            {
                await AutoStep();
            } while ((_autoStep < 6) && !_autoAnimationCts.Token.IsCancellationRequested && !_cts.Token.IsCancellationRequested);
        }

        private void OnBreakPiggyBank()
        {
            // Only the first tap cancels the automatic run and resets the arm.
            if (!_autoAnimationCts.Token.IsCancellationRequested)
            {
                _autoAnimationCts.Cancel();
                _popup.Arm_Default();
            }

            if (!_cts.Token.IsCancellationRequested)
            {
                ManualStep();
            }
        }

        private async Task AutoStep()
        {
            if (_inAutoStep)
                return;

            _inAutoStep = true;

            try
            {
                // The stage is read before the increment; values of 6 or more match no case.
                var currentAutoStep = _autoStep;
                _autoStep++;
                switch (currentAutoStep)
                {
                    // Each of the stages 0–2 waits 8 s, so about 24 s pass before the first pig
                    // stage plays on its own.
                    case 0:
                    case 1:
                    case 2:
                        _popup.Arm_Anim();
                        await GameTimer.Wait(8000);
                        break;

                    case 3:
                        _manualStep = 1;

                        _popup.Pig_Anim2st();
                        await GameTimer.Wait(2000);
                        break;

                    case 4:
                        _manualStep = 2;

                        _popup.Pig_Anim3st();
                        await GameTimer.Wait(2000);
                        break;

                    case 5:
                        _manualStep = 3;

                        // Unsubscribing here keeps a tap from also running ManualStep's final
                        // stage and calling _onBreak a second time.
                        _popup.BreakPiggyBank -= OnBreakPiggyBank;

                        _popup.SetSoundMode(false);

                        _popup.Vibrate();
                        _popup.Pig_Flyingst();
                        _popup.PigRoot_Schow();
                        _popup.InstrTxt_HideStatic();
                        _popup.CloseBtn_HideBtn();

                        _onBreak();

                        await GameTimer.Wait(8000);

                        _breakTcs.TrySetResult(Unit.Nothing);
                        break;
                }
            }
            finally
            {
                _inAutoStep = false;
            }
        }

        /// <summary>
        /// Starting from 0, three accepted taps break the pig; because of the guard, taps closer
        /// than 300 ms apart are dropped.
        /// </summary>
        private async void ManualStep()
        {
            if (_inManualStep)
                return;

            _inManualStep = true;

            try
            {
                var currentManualStep = _manualStep;
                _manualStep++;
                switch (currentManualStep)
                {
                    case 0:
                        _popup.Pig_Anim2();
                        await GameTimer.Wait(300);
                        break;

                    case 1:
                        _popup.Pig_Anim3();
                        await GameTimer.Wait(300);
                        break;

                    case 2:
                        // This is the same final sequence as auto stage 5, but it uses Pig_Flying
                        // instead of Pig_Flyingst.
                        _popup.BreakPiggyBank -= OnBreakPiggyBank;

                        _popup.SetSoundMode(false);

                        _popup.Vibrate();
                        _popup.Pig_Flying();
                        _popup.PigRoot_Schow();
                        _popup.InstrTxt_HideStatic();
                        _popup.CloseBtn_HideBtn();

                        _onBreak();

                        await GameTimer.Wait(8000);

                        _breakTcs.TrySetResult(Unit.Nothing);
                        break;
                }
            }
            finally
            {
                _inManualStep = false;
            }
        }
    }
}
