/*
 * End-of-free-spins popup for the scatter scene. After the base sets the total win, it switches
 * the "pages" child's state machine to a win or lose state. The state names come from
 * ConfigurePopupComponents, falling back to "win" and "lose". It also replaces the base formula
 * text with a "win X multiplier = total" line. SetPage is overridden to do nothing, so all page
 * switching goes through SetPopupPage.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    [BRITEVEX.Machines.UI.MachinesSceneResource("popups/scatter/scene.object")]
    class ScatterAndEndFreeSpinPopup : EndFreeSpinPopup
    {
        private string _winState;
        private string _loseState;

        public ScatterAndEndFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject) { }

        public void SetPopupPage(string page)
        {
            // Posts nothing when there is no "pages" child or that child has no state machine.
            SceneObject page_after_win = _sceneObject.BFSearch<SceneObject>("pages");
            if (page_after_win != null && page_after_win.StateMachine != null)
            {
                page_after_win.PostStateMachineEvent(page);
            }
        }

        /// <summary>
        /// Must run before WithTotalWin to take effect. A null name falls back to the default for
        /// that side.
        /// </summary>
        public ScatterAndEndFreeSpinPopup ConfigurePopupComponents(string winState, string loseState = null)
        {
            _winState = winState;
            _loseState = loseState;
            return this;
        }

        public override EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            base.WithTotalWin(totalWin);
            // Any total below 0.01 counts as a loss. For example, 0.005 selects the lose state and
            // 0.01 selects the win state. `??` binds tighter than `?:`, so each fallback applies
            // only to its own branch.
            string id = totalWin < 0.01 ? _loseState ?? "lose" : _winState ?? "win";
            SetPopupPage(id);
            return this;
        }

        public override EndFreeSpinPopup WithFormula(double win, int multiplier, double totalWin)
        {
            // Builds the whole formula here without calling the base. The multiplier is cast to
            // double so it goes through the same number formatting as the amounts.
            SetFormulaText($"{win.ToCommaSeparatedStringWithFractional()} X {((double)multiplier).ToCommaSeparatedStringWithFractional()} = {totalWin.ToCommaSeparatedStringWithFractional()}");
            return this;
        }

        public override void SetPage(string page) { }
    }
}
