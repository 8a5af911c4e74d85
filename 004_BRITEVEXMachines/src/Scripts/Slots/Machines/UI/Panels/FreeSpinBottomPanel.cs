/*
 * Drives the shared free-spins bottom panel. The constructor collects every text object under each
 * known id, and each setter writes the same formatted value to all texts in its list. Show and
 * Hide post state events only when the panel has a state machine. The multiplier animation is
 * skipped when its object is not found. Amounts use the invariant culture, so separators do not
 * follow the device locale.
 */
using Evtero;
using Evtero.Ext;
using System;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.Scene;

namespace BRITEVEX.Machines.UI.Panels
{
    internal class FreeSpinBottomPanel
    {
        /// <summary>
        /// Balances at or above this value (ten million) are shown rounded to whole units instead
        /// of with two decimals.
        /// </summary>
        private const double LargeBalanceThreshold = 10000000;

        private readonly SceneObject _sceneObject;
        private readonly SceneObject _multiplier;

        /// <summary>
        /// Each list holds all text objects with the matching id; if a list is empty, its setter
        /// changes nothing.
        /// </summary>
        protected readonly List<TextSceneObject> BalanceTexts;
        protected readonly List<TextSceneObject> WinTexts;
        protected readonly List<TextSceneObject> TotalWinTexts;
        protected readonly List<TextSceneObject> MultiplierTexts;
        protected readonly List<TextSceneObject> SpinsLeftTexts;

        public FreeSpinBottomPanel(SceneObject sceneObject)
        {
            _sceneObject = sceneObject;
            BalanceTexts = sceneObject.FindAllById<TextSceneObject>("balance_text");
            WinTexts = sceneObject.FindAllById<TextSceneObject>("win_text");
            TotalWinTexts = sceneObject.FindAllById<TextSceneObject>("total_win_text");
            MultiplierTexts = sceneObject.FindAllById<TextSceneObject>("multiplier_text");
            SpinsLeftTexts = sceneObject.FindAllById<TextSceneObject>("spins_left_text");
            _multiplier = sceneObject.BFSearch<SceneObject>("multiplier_anim");
        }

        public void Show()
        {
            if (_sceneObject.StateMachine != null)
            {
                _sceneObject.PostStateMachineEvent("show");
            }
        }

        public virtual void Hide()
        {
            if (_sceneObject.StateMachine != null)
            {
                _sceneObject.PostStateMachineEvent("hide");
            }
        }

        public void SetMultiplier(int value)
        {
            foreach (var multiplierText in MultiplierTexts)
            {
                multiplierText.Text = "x" + value.ToCommaSeparatedString();
            }
        }

        public void AnimateMultiplier()
        {
            if (_multiplier == null)
            {
                return;
            }
            _multiplier.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("playState")));
        }

        public void SetTotalWin(double amount, bool fractional)
        {
            foreach (var multiplierText in TotalWinTexts)
            {
                // With fractional set, 1234.56 shows as "1,234.56"; without it, it shows as
                // "1,235".
                multiplierText.Text = amount.ToString(fractional ? "#,0.00" : "#,0", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public void SetWin(double amount, bool fractional)
        {
            foreach (var multiplierText in WinTexts)
            {
                multiplierText.Text = amount.ToString(fractional ? "#,0.00" : "#,0", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public virtual void SetBalance(double balance)
        {
            // For example, 9,999,999.99 shows as "9,999,999.99", while 12,345,678.5 takes the
            // other branch and becomes 12,345,679 before grouping.
            if (balance < LargeBalanceThreshold)
            {
                foreach (var balanceText in BalanceTexts)
                {
                    balanceText.Text = balance.ToString("#,0.00", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // AwayFromZero rounds a .5 up, not to the nearest even value.
                var bank = Math.Round(balance, MidpointRounding.AwayFromZero);
                foreach (var balanceText in BalanceTexts)
                {
                    balanceText.Text = bank.ToCommaSeparatedString();
                }
            }
        }

        public void SetSpinsLeft(int value)
        {
            foreach (var spinsText in SpinsLeftTexts)
            {
                spinsText.Text = value.ToCommaSeparatedString();
            }
        }
    }
}
