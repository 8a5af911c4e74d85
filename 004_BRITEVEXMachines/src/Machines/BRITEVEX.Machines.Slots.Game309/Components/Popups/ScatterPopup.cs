/*
 * Drives the free-spins popup scene. The constructor finds the back button, the share checkbox and
 * the total-win text. Pressing back closes the popup with a result that says whether sharing was
 * ticked. SetScatterPage and WithTotalWinText configure the popup and return it, so calls can be
 * chained.
 */
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    public class LilGenieScatterPopup : Popup<SharingPopupResult>
    {
        private readonly Button _back;
        private readonly CheckBox _share;
        private readonly TextSceneObject _totalWin;
        public LilGenieScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _back = _sceneObject.FindById<Button>("back_to_game");
            _share = _sceneObject.FindById<CheckBox>("share");
            _totalWin = _sceneObject.FindById<TextSceneObject>("total_win_text");

            // The checkbox is read when the button is clicked, so Share is returned only if it is
            // ticked at that moment; otherwise the result is Ok.
            _back.Clicked += () =>
            {
                var result = _share.Down ? SharingPopupResult.Share : SharingPopupResult.Ok;
                DoClose(result);
            };
        }

        /// <summary>
        /// Switches the popup to its scatter layout by posting the same "scatter" event to three
        /// named objects. Any object that is not found, or that has no state machine, is skipped
        /// without error.
        /// </summary>
        public LilGenieScatterPopup SetScatterPage()
        {
            var states = _sceneObject.BFSearch<SceneObject>("share_states");
            if (states != null && states.StateMachine != null)
            {
                states.PostStateMachineEvent("scatter");
            }

            var buttonContainer = _sceneObject.BFSearch<SceneObject>("button_container");
            if (buttonContainer != null && buttonContainer.StateMachine != null)
            {
                buttonContainer.PostStateMachineEvent("scatter");
            }

            var pages = _sceneObject.BFSearch<SceneObject>("pages");
            if (pages != null && pages.StateMachine != null)
            {
                pages.PostStateMachineEvent("scatter");
            }

            return this;
        }

        public LilGenieScatterPopup WithTotalWinText(string totalWinText)
        {
            // _totalWin is looked up in the constructor and used here without a null check, so the
            // scene must contain total_win_text.
            _totalWin.Text = totalWinText;
            return this;
        }
    }
}
