/*
 * Shows a general message popup with a title, body text and either one button or none, configured
 * after construction through fluent calls. Both the close button and the main button end the popup
 * with no value. The Hidden flag set by the With methods is separate from the ShowButton and
 * HideButton states posted to the buttons container's state machine.
 */
using Autofac;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Input;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.View;
using BRITEVEX.Shared.DataSync;
using BRITEVEX.Shared.Features;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.UI;
using BRITEVEX.Shared.Utils;
namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneGenericInfoPopup@.object", Constructor = ScreenConstructor.Last)]
    public class GenericInfoPopup : Popup<Unit>
    {
        protected MultilineTextSceneObject _lineTxt;
        protected TextSceneObject _titleText;
        protected SceneObject _buttonsContainer;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.SceneV2.Widgets.Button _mainButton;
        protected TextSceneObject _btnName;

        public GenericInfoPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            _mainButton.Clicked += () =>
            {
                DoClose(Unit.Nothing);
            };
        }

        /// <summary>
        /// Sets all three texts and unhides the main button, so it undoes an earlier
        /// WithoutButtons.
        /// </summary>
        public GenericInfoPopup WithOneButton(string btnText, string titleText, string lines)
        {
            _lineTxt.Text = lines;
            _titleText.Text = titleText;
            _btnName.Text = btnText;

            _mainButton.Hidden = false;

            return this;
        }

        /// <summary>
        /// Hides only the main button; the close button stays wired, and any earlier button caption
        /// is left in place.
        /// </summary>
        public GenericInfoPopup WithoutButtons(string titleText, string lines)
        {
            _lineTxt.Text = lines;
            _titleText.Text = titleText;


            _mainButton.Hidden = true;
            return this;
        }

        public void ButtonsContainer_ShowButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowButton"));
        }

        public void ButtonsContainer_HideButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideButton"));
        }

        protected override void InitializeComponents()
        {
            _lineTxt = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("LineTxt"));
            _titleText = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleText"));
            _buttonsContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonsContainer"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("CloseBtn"));
            // The main button is searched inside ButtonsContainer and its caption inside the main
            // button, so these lookups depend on the lines above them.
            _mainButton = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("MainButton"));
            _btnName = _mainButton.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}
