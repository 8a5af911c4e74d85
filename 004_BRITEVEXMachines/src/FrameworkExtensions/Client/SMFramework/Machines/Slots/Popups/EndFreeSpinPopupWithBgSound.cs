/*
 * Shows the end-of-free-spins result and closes when a back button is clicked. The With* methods
 * return the popup so calls can be chained: they write the total win, spin count or formula into
 * every matching text object under "pages", pick a win or lose page state, and can start the
 * background sound. OnDone stops the sound, resets the pages to "default", detaches the back
 * buttons, runs the OnPopupHide hook and only then closes with Unit.Nothing. Disposing also
 * unloads the popup's content.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    public class EndFreeSpinPopupWithBgSound : Popup<Unit>
    {
        /// <summary>
        /// Page state templates where {0} takes a page number or an empty string, e.g. number 2
        /// gives "freespinsLose2" and null gives "freespinsLose".
        /// </summary>
        protected const string PageLoseState = "freespinsLose{0}";
        protected const string PageWinState = "freespinsWin{0}";
        /// <summary>
        /// Lists hold every object with the id, so each layout page gets the same text.
        /// </summary>
        private readonly List<SceneObject> _totalWinText;
        private readonly List<SceneObject> _spinsText;
        private readonly List<SceneObject> _formulaText;
        private readonly Button[] _backButtons;
        private readonly SceneObject _soundBg;
        private readonly SceneObject _pages;
        
        public EndFreeSpinPopupWithBgSound(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _pages = _sceneObject.BFSearch<SceneObject>("pages");
            _totalWinText = _pages.FindAllById<SceneObject>("txt_totalWin");
            _spinsText = _pages.FindAllById<SceneObject>("txt_spins");
            _formulaText = _pages.FindAllById<SceneObject>("txt_formulaText");
            _soundBg = _sceneObject.FindById<SceneObject>("sound_bg");
            _backButtons = _sceneObject.FindAllById<Button>("btn_backToGame").ToArray();
            
            foreach (var backButton in _backButtons)
            {
                backButton.Clicked += OnDone;
            }
        }

        public virtual EndFreeSpinPopupWithBgSound WithBgSound(bool turnBgMusic)
        {
            if (turnBgMusic && _soundBg != null) _soundBg.PostStateMachineEvent("play");
			return this;
		}
        
        public virtual EndFreeSpinPopupWithBgSound WithSpinsWin(int spinsWin)
        {
            // The group separator is fixed to a comma whatever the current culture, and N0 drops
            // decimals, so 12345 becomes "12,345".
            string spinsWinStr = spinsWin.ToString("N0", new NumberFormatInfo { NumberGroupSeparator = "," });
            foreach(var item in _spinsText)
			{
			    item.ChangeText(spinsWinStr);
			}

            return this;
        }

        public virtual EndFreeSpinPopupWithBgSound WithParams(double totalWin, int? freeSpinWinNumb = null,
	                                                                    int? freeSpinLoseNumb = null)
        {
            string totalWinString = totalWin.ToCommaSeparatedStringWithFractional();
			foreach(var item in _totalWinText)
			{
			    item.ChangeText(totalWinString);
			}

			// A total below 0.01 counts as a loss: 0.005 with freeSpinLoseNumb 3 posts
			// "freespinsLose3", while 5.0 with no win number posts "freespinsWin".
			SetPage(totalWin < 0.01 
                ? freeSpinLoseNumb != null ? string.Format(PageLoseState, freeSpinLoseNumb) : string.Format(PageLoseState, string.Empty)
                : freeSpinWinNumb != null ? string.Format(PageWinState, freeSpinWinNumb) : string.Format(PageWinState, string.Empty));

            return this;
        }

        public virtual EndFreeSpinPopupWithBgSound WithFormula(double win, int multiplier, double totalWin)
        {
            // Both amounts use the same comma formatting as the total-win text; the multiplier is
            // printed as a plain integer between them.
            SetFormulaText(string.Format("{0} X {1} = {2}", win.ToCommaSeparatedStringWithFractional(), multiplier, totalWin.ToCommaSeparatedStringWithFractional()));
			return this;
        }

		protected virtual void OnPopupHide()
		{
		}
		
		protected void OnDone()
		{
            // The scene may have no sound_bg object, so the stop is guarded.
            if (_soundBg != null) _soundBg.PostStateMachineEvent("off");
			// Returns the pages to their default state before the popup closes.
			_pages.PostStateMachineEvent("default");
			
            // Handlers are removed on the first click so further clicks cannot close the popup a
            // second time.
            foreach (var backButton in _backButtons)
            {
                backButton.Clicked -= OnDone;
            }
			// The subclass hook runs while the popup is still open, just before DoClose.
			OnPopupHide();
			DoClose(Unit.Nothing);
		}
		
		protected void SetPage(string page)
		{
			// With no pages object or no state machine the page change is skipped without error.
			if(_pages != null && _pages.StateMachine != null)
			{
			    _pages.PostStateMachineEvent(page);
			}
		}

        public void SetFormulaText(string text)
        {
            foreach(var item in _formulaText)
            {
                item.ChangeText(text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first; the content is unloaded only on an explicit dispose, not
            // from a finalizer path.
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}
