/*
 * Confirmation popup for removing a game; it resolves to true when the remove button is pressed.
 * The button label is set once in the constructor, and WithGame fills the title with the
 * upper-cased game name.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Machines.Views
{
    [SceneResource("Popups/sceneRemoveGamePopup@.object", ScreenConstructor.Size480x320)]
    public class RemoveGamePopup : Popup<bool>
    {
        #region Children Properties
        protected Evtero.Scene.MultilineTextSceneObject _line1Txt;
        protected Evtero.Scene.MultilineTextSceneObject _titleTxt;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.SceneV2.Widgets.Button _removeGameBtn;
        protected TextSceneObject _btnName;
        #endregion

        public RemoveGamePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _btnName.Text = AppResources.Popups_btnName_RemoveGame;
            _removeGameBtn.Clicked += () => DoClose(true);
        }

        public RemoveGamePopup WithGame(string gameName)
        {
            // A null name becomes an empty string before upper-casing, so formatting still
            // succeeds. ToUpperInvariant gives the same casing in every culture.
            _titleTxt.Text = string.Format(AppResources.Popups_sceneRemoveGamePopup_titleTxt_RemoveGame, (gameName ?? string.Empty).ToUpperInvariant());
            return this;
        }


        protected override void InitializeComponents()
		{
			_line1Txt = _sceneObject.FindById<Evtero.Scene.MultilineTextSceneObject>("Line1Txt");
			_titleTxt = _sceneObject.FindById<Evtero.Scene.MultilineTextSceneObject>("TitleTxt");
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>("CloseBtn");
            _removeGameBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>("RemoveGameBtn");
            // The label is a child of the remove button, so it must be looked up after
            // _removeGameBtn.
            _btnName = _removeGameBtn.FindById<TextSceneObject>("BtnName");

            base.InitializeComponents();
		}
    }
}
