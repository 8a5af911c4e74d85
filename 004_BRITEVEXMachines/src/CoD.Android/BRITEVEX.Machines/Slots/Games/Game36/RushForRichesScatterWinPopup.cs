/*
 * Drives the scatter win popup through chained setters: the caller selects the scatter page and
 * fills in the total-win and formula texts, and each setter returns the same popup. In this class,
 * closing goes through the back button, and the close result depends on the share checkbox.
 */
using System.Linq;
using Evtero;
using Evtero.Logging;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Tournamania.Views;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game36
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    public class RushForRichesScatterWinPopup : Popup<SharingPopupResult>
    {
        private readonly Button _back;
        private readonly CheckBox _share;
        /// <summary>
        /// An array because the scene can hold several objects with the id total_win_text;
        /// WithTotalWinText keeps all of them in step.
        /// </summary>
        private readonly TextSceneObject[] _totalWin;
        private readonly TextSceneObject _formulaText;

        public RushForRichesScatterWinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _back = _sceneObject.FindById<Button>("back_to_game");
            _share = _sceneObject.FindById<CheckBox>("share");
            _totalWin = _sceneObject.FindAllById<TextSceneObject>("total_win_text").ToArray();
            _formulaText = _sceneObject.FindById<TextSceneObject>("formula_text");

            _back.Clicked += () =>
            {
                // The checkbox is read at click time, so its state when back is pressed decides
                // between ShareAndClose and Close.
                var res = _share.Down ? SharingPopupResult.ShareAndClose : SharingPopupResult.Close;
                DoClose(res);
            };
        }

        public RushForRichesScatterWinPopup SetScatterPage()
        {
            // Breadth-first search for "pages"; when that object is absent or has no state
            // machine, the call does nothing and the current page stays.
            var pagesSo = _sceneObject.BFSearch<SceneObject>("pages");

            if (pagesSo != null && pagesSo.StateMachine != null)
                pagesSo.PostStateMachineEvent("picker_scatter");

            return this;
        }

        public RushForRichesScatterWinPopup WithTotalWinText(string totalWinText)
        {
            foreach (var to in _totalWin)
            {
                to.Text = totalWinText;
            }

            return this;
        }

        public RushForRichesScatterWinPopup WithFormulaText(string formulaText)
        {
            _formulaText.Text = formulaText;

            return this;
        }
    }
}
