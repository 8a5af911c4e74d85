/*
 * Popup that tells the user a game cannot be removed, built from a scene resource and closed with
 * no result value. InitializeComponents finds the child widgets by id. The constructor wires the
 * close and OK buttons and sets the button label. WithGame then fills the title with the game name
 * and returns the same popup so calls can be chained.
 */
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Machines.Views
{
	[SceneResource("Popups/sceneCannotRemoveGamePopup@.object", ScreenConstructor.AsyncAddToUI)]
	public class CannotRemoveGamePopup : Popup<Unit>
	{
        #region Instance variables

        protected MultilineTextSceneObject _line1Txt;
        
        protected Button _closeBtn;
        
        protected Button _okBtn;
        
        protected MultilineTextSceneObject _titleTxt;
        
        protected TextSceneObject _btnName;
        #endregion

        /// <summary>
        /// The body uses the widgets that InitializeComponents looks up, so those lookups must have
        /// run before it.
        /// </summary>
        public CannotRemoveGamePopup(SceneObject rootSceneObject) 
            : base(rootSceneObject)
		{
			this.HandleCloseButton(_closeBtn);
            // OK closes the popup the same way the close button does, with Unit.Nothing as the
            // result.
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
            _btnName.Text = AppResources.Popups_btnName_Ok;
		}

        public CannotRemoveGamePopup WithGame(string gameName)
        {
            // A null name becomes empty, so the title is just a line break followed by the
            // message; otherwise the name is upper-cased with invariant rules.
            _titleTxt.Text = (gameName??string.Empty).ToUpperInvariant() + "\r\n"  + AppResources.Popups_Cannot_Remove_Game;
            return this;
        }

        protected override void InitializeComponents()
        {
            _line1Txt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _okBtn = _sceneObject.FindById<Button>(FastString.Make("OkBtn"));
            _titleTxt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("TitleTxt"));
            // The label is searched for under the OK button and not under the popup root.
            _btnName = _okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
