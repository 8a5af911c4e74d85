/*
 * Drives the end-of-free-spins popup on the scene-object API. The constructor finds the optional
 * "pages" node and collects every win, spin-count and formula text under it, or under the whole
 * scene when it is missing. It also hooks every back-to-game button to OnDone. Callers chain the
 * With methods to fill the texts, and WithTotalWin also picks the win or lose page through the
 * pages state machine. OnDone resets the page, detaches the buttons and closes the popup; disposal
 * unloads its content.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    public class EndFreeSpinPopup : Popup<Unit>
    {
        protected const string PageLoseState = "freespinsLose";
        protected const string PageWinState = "freespinsWin";
        private readonly List<SceneObject> _totalWinText;
        private readonly List<SceneObject> _spinsText;
        private readonly List<SceneObject> _formulaText;
        private readonly Button[] _backButtons;
        private readonly SceneObject _pages;

        public EndFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _pages = _sceneObject.BFSearch<SceneObject>("pages");
            // When the pages node exists, texts are searched only inside it, so labels outside it
            // are not updated.
            var texts = _pages ?? _sceneObject;
            _totalWinText = texts.FindAllById<SceneObject>("txt_totalWin");
            _spinsText = texts.FindAllById<SceneObject>("txt_spins");
            _formulaText = texts.FindAllById<SceneObject>("txt_formulaText");
            _backButtons = _sceneObject.FindAllById<Button>("btn_backToGame").ToArray();

            foreach (var backButton in _backButtons)
            {
                backButton.Clicked += OnDone;
            }
        }

        public virtual EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            string totalWinString = totalWin.ToCommaSeparatedStringWithFractional();
            foreach (var item in _totalWinText)
            {
                item.ChangeText(totalWinString);
            }

            // Totals under 0.01 count as a loss: 0.005 shows the lose page and 0.01 shows the win
            // page.
            SetPage(totalWin < 0.01 ? PageLoseState : PageWinState);
            return this;
        }

        public virtual EndFreeSpinPopup WithSpinsWin(int spinsWin)
        {
            // Fixed comma grouping and no decimals, independent of culture: 12345 becomes
            // "12,345".
            string spinsWinStr = spinsWin.ToString("N0", new NumberFormatInfo { NumberGroupSeparator = "," });
            foreach (var item in _spinsText)
            {
                item.ChangeText(spinsWinStr);
            }

            return this;
        }

        public virtual EndFreeSpinPopup WithFormula(double win, int multiplier, double totalWin)
        {
            // With multiplier 3 the text reads "<win> X 3 = <total>", and both amounts are
            // formatted like the total-win label.
            SetFormulaText(string.Format("{0} X {1} = {2}", win.ToCommaSeparatedStringWithFractional(), multiplier, totalWin.ToCommaSeparatedStringWithFractional()));
            return this;
        }

        public virtual void SetPage(string page)
        {
            // Without a pages node, or without a state machine on it, page changes are skipped.
            if (_pages != null && _pages.StateMachine != null)
            {
                _pages.PostStateMachineEvent(page);
            }
        }

        public void SetFormulaText(string text)
        {
            foreach (var item in _formulaText)
            {
                item.ChangeText(text);
            }
        }

        protected void OnDone()
        {
            if (_pages != null)
            {
                _pages.PostStateMachineEvent("default");
            }

            // Detaching every button makes OnDone run only once, so a second click cannot call
            // DoClose again.
            foreach (var backButton in _backButtons)
            {
                backButton.Clicked -= OnDone;
            }
            DoClose(Unit.Nothing);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}
