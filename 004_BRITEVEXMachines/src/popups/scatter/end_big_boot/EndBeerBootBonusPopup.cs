/*
 * Shows the end popup for the beer boot bonus from its scene resource. The constructor finds three
 * text objects and a back_to_game button by name through a breadth-first search of the scene.
 * Clicking the button closes the popup with Unit.Nothing. WithParams fills the texts and returns
 * the popup for chaining.
 */
using Evtero;
using Evtero.Actions;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups
{
    [MachinesSceneResource("popups/scatter/end_beer_boot/scene.object")]
    class EndBeerBootBonusPopup : Popup<Unit>
    {
        private readonly TextSceneObject _multiplyText;
        private readonly TextSceneObject _totalWinText;
        private readonly TextSceneObject _formulaText;

        public EndBeerBootBonusPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _formulaText = _sceneObject.BFSearch<TextSceneObject>("formula_text");
            _multiplyText = _sceneObject.BFSearch<TextSceneObject>("multiply_text");
            _totalWinText = _sceneObject.BFSearch<TextSceneObject>("total_win_text");
            var backToGame = _sceneObject.BFSearch<Button>("back_to_game");
            backToGame.Clicked += () => DoClose(Unit.Nothing);
        }

        protected override void Dispose(bool disposing)
        {
            // Returns early if the popup is already disposed, so repeated Dispose calls reach the
            // base only once.
            if (IsDisposed) return;
            base.Dispose(disposing);
        }

        public EndBeerBootBonusPopup WithParams(string formulaText, string totalWin, string multiplier)
        {
            _totalWinText.Text = totalWin;
            // Adds an X in front of the multiplier, so "3" shows as "X3".
            _multiplyText.Text = string.Format("X{0}", multiplier);
            _formulaText.Text = formulaText;
            return this;
        }
    }
}
