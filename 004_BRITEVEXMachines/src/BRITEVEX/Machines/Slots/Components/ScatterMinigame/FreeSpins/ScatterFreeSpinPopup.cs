/*
 * Runs the scatter free-spin pick popup. The scene supplies the selectable items and the requestor
 * sends the chosen index to the server. The popup closes with the pick and the server response
 * once the scene reports that the scatter sequence has ended. WithScene and WithParameters must
 * both run before the player can pick, because OnItemSelected uses the requestor.
 */
using System;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    public class ScatterFreeSpinPopup : Popup<ScatterFreeSpinPopupResult>
    {
        private AbstractScatterPopupScene _popupScene;
        private IScatterMinigameRequestor _requestor;
        private SpinMiniGameWinResponse _result;
        private int _selection;

        public ScatterFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {        
        }

        public ScatterFreeSpinPopup WithScene(AbstractScatterPopupScene scene)
        {
            _popupScene = scene;
            _popupScene.SetPopup(this);
            _popupScene.ItemSelected += OnItemSelected;
            _popupScene.ScatterEnded += ClosePopup;
            return this;
        }

        public ScatterFreeSpinPopup WithParameters(IScatterMinigameRequestor requestor)
        {
            _requestor = requestor;
            return this;
        }

        private async void OnItemSelected(int index)
        {
            // Unsubscribing first means no second pick can start another request while this one is
            // being awaited.
            _popupScene.ItemSelected -= OnItemSelected;

            var result = await _requestor.DoRequest(index);

            if(result != null)
            {
                _selection = index;
                _result = result;

                await _popupScene.ShowResultAsync(index, result.ScatterFeatures);
            }
            else
            {
                // A null response counts as a failed request. The handler is reattached and the
                // buttons, which the scene disabled on touch, become touchable again so the player
                // can retry.
                _popupScene.ItemSelected += OnItemSelected;
                _popupScene.EnableButtons();
            }
        }

        private void ClosePopup()
        {
            _popupScene.ScatterEnded -= ClosePopup;
            DoClose(new ScatterFreeSpinPopupResult(_selection, _result));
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
