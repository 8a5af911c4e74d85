/*
 * Drives the end-of-free-spins popup on the V3 node API, with the same flow as the scene-object
 * version. The constructor finds the optional "pages" control and gathers the win, spin-count and
 * formula texts under it, or under the root. It also hooks every back-to-game button to OnDone.
 * The With setters fill the texts through the list ChangeText extension, and WithTotalWin also
 * chooses the win or lose page. OnDone resets the page and closes, and disposal detaches the
 * buttons and unloads the content hierarchy.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.V3
{
    // scene path chosen: no file of the sources gives it
    [MachinesSceneResource("slot/popups/freespins/scene.object")]
    public class EndFreeSpinPopup : PopupV3<Unit>
    {
        protected const string PageLoseState = "freespinsLose";
        protected const string PageWinState = "freespinsWin";
        private readonly List<AbstractNode> _totalWinText;
        private readonly List<AbstractNode> _spinsText;
        private readonly List<AbstractNode> _formulaText;
        private readonly List<ButtonNode> _backButtons;
        private readonly ControlNode _pages;

        public EndFreeSpinPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _pages = _sceneObject.BfSearch<ControlNode>("pages");
            // The cast gives both ?? operands a common type; when the pages node exists, texts
            // outside it are not collected.
            var texts = (AbstractNode)_pages ?? _sceneObject;
            _totalWinText = texts.FindAllById<AbstractNode>("txt_totalWin");
            _spinsText = texts.FindAllById<AbstractNode>("txt_spins");
            _formulaText = texts.FindAllById<AbstractNode>("txt_formulaText");
            _backButtons = _sceneObject.FindAllById<ButtonNode>("btn_backToGame");

            foreach (var backButton in _backButtons)
            {
                backButton.Clicked += OnDone;
            }
        }

        public virtual EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            _totalWinText.ChangeText(totalWin.ToCommaSeparatedStringWithFractional());
            // Totals below 0.01 select the lose page: 0.009 loses and 0.01 wins.
            SetPage(totalWin < 0.01 ? PageLoseState : PageWinState);
            return this;
        }

        public virtual EndFreeSpinPopup WithSpinsWin(int spinsWin)
        {
            // 12345 becomes "12,345": comma grouping and no decimals, whatever the current
            // culture.
            _spinsText.ChangeText(spinsWin.ToString("N0", new NumberFormatInfo { NumberGroupSeparator = "," }));
            return this;
        }

        public virtual EndFreeSpinPopup WithFormula(double win, int multiplier, double totalWin)
        {
            _formulaText.ChangeText(string.Format("{0} X {1} = {2}", win.ToCommaSeparatedStringWithFractional(), multiplier,
                totalWin.ToCommaSeparatedStringWithFractional()));
            return this;
        }

        public virtual void SetPage(string page)
        {
            if (_pages != null && _pages.StateMachine != null)
            {
                _pages.PostStateMachineEvent(page);
            }
        }

        protected void OnDone()
        {
            if (_pages != null && _pages.StateMachine != null)
            {
                _pages.PostStateMachineEvent("default");
            }

            // Detaching the buttons keeps a repeated click from calling DoClose again.
            foreach (var backButton in _backButtons)
            {
                backButton.Clicked -= OnDone;
            }

            DoClose(Unit.Nothing);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching here as well covers the case where the popup is disposed without OnDone
            // having run.
            foreach (var backButton in _backButtons)
            {
                backButton.Clicked -= OnDone;
            }

            base.Dispose(disposing);

            if (disposing)
            {
                // Content is unloaded after base disposal, and only on the disposing path.
                ContentManager.UnloadHierarchy();
            }
        }
    }
}
