/*
 * Defines a one-button popup whose text is set by the caller. Pressing the back button closes it
 * with no result value, and disposing it unloads its content.
 */
#region using

using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game46 {
    [MachinesSceneResource("popups/freespins1/scene.object")]
    public class WildLuckGiftRestorePopup : Popup<Evtero.Unit> {
        private readonly MultilineTextSceneObject _text;

        public WildLuckGiftRestorePopup(SceneObject rootSceneObject) : base(rootSceneObject) {
            _text = _sceneObject.BFSearch<MultilineTextSceneObject>("freespin_text");
            var button = _sceneObject.BFSearch<Button>("back_to_game");
            // Closing through the button is what completes the popup's result.
            button.Clicked += () => DoClose(Evtero.Unit.Nothing);
        }
        /// <summary>
        /// Returns the same instance so the text can be chained onto creation.
        /// </summary>
        public WildLuckGiftRestorePopup WithText(string text) {
            _text.Text = text;
            return this;
        }
        #region Overrides of DisposableObject

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // Content is unloaded only on an explicit dispose, not from a finalizer path.
            if (!disposing) {
                return;
            }

            ContentManager.UnLoad();
        }

        #endregion
    }
}
