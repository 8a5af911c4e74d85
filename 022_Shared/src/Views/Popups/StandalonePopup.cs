/*
 * Builds a reminder popup from a scene resource that asks the user to connect, and reports which
 * choice closed it as a RegistrationInfoPopupResult. InitializeComponents looks up the text and
 * button objects by id. The constructor then wires the buttons to close the popup with a result,
 * and WithBonus fills in the two message lines.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Widgets.Abstracts;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
    [SceneResource("Popups/Reminders/sceneBiggerMegaBonus@.object", ScreenConstructor.Xaml)]
    public class StandalonePopup : Popup<RegistrationInfoPopupResult>
    {
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
        protected Button _closeBtn;
        protected Button _whyConnectBtn;
        protected Button _connectBtn;
        protected TextSceneObject _titleTxt;
        protected TextSceneObject _whyTxt;
        protected TextSceneObject _btnName;

        /// <summary>
        /// The body uses the three buttons, so InitializeComponents must have found them before it
        /// runs; a null button would make the Clicked subscriptions throw.
        /// </summary>
        public StandalonePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            // Each button closes the popup with its own result, so the caller can tell a request
            // for details from a connect.
            _whyConnectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            _connectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.Connect);
        }

        /// <summary>
        /// Picks one of two text pairs by the flag and returns this popup, so the call can be
        /// chained after construction.
        /// </summary>
        public StandalonePopup WithBonus(bool isLucyBonus)
        {
            if (isLucyBonus)
            {
                _line1Txt.Text = AppResources.Popups_sceneBiggerMegaBonus_line1Txt_LucyConnectFacebookMessage;
                _line2Txt.Text = AppResources.Popups_sceneBiggerMegaBonus_line2Txt_LucyConnectFacebookMessage;
            }
            else
            {
                _line1Txt.Text = AppResources.Popups_sceneBiggerMegaBonus_line1Txt_ConnectFacebookMessage;
                _line2Txt.Text = AppResources.Popups_sceneBiggerMegaBonus_line2Txt_ConnectFacebookMessage;
            }

            return this;
        }

        protected override void InitializeComponents()
        {
            _line1Txt = _sceneObject.FindById<TextSceneObject>("Line1Txt".MakeFastString());
            _line2Txt = _sceneObject.FindById<TextSceneObject>("Line2Txt".MakeFastString());

            _closeBtn = _sceneObject.FindById<Button>("CloseBtn".MakeFastString());

            _whyConnectBtn = _sceneObject.FindById<Button>("WhyConnectBtn".MakeFastString());
            _connectBtn = _sceneObject.FindById<Button>("ConnectBtn".MakeFastString());

            _titleTxt = _sceneObject.FindById<TextSceneObject>("TitleTxt".MakeFastString());
            // WhyTxt and BtnName are searched inside their buttons rather than the whole scene, so
            // they must be children of those buttons.
            _whyTxt = _whyConnectBtn.FindById<TextSceneObject>("WhyTxt".MakeFastString());
            _btnName = _connectBtn.FindById<TextSceneObject>("BtnName".MakeFastString());

            base.InitializeComponents();
        }
    }
}
