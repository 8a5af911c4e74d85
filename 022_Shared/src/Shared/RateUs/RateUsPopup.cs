/*
 * Rate-us popup view built from a scene resource. InitializeComponents finds the title, text line,
 * both buttons and the rate button's label by ID. The constructor wires the close button and makes
 * the rate button close the popup with Unit.Nothing, so both fields must already be found when the
 * base constructor returns. Initialize sets the button label and picks the store text for the
 * device's server platform.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.RateUs
{
    [SceneResource("Popups/RateUs/sceneRateUsPopup@.object", ScreenConstructor.Ipad2)]
    public class RateUsPopup : Popup<Unit>
    {
        private readonly ServerPlatformType _serverPlatformType;

        #region IGameComponentsCreator

        protected TextSceneObject _titleTxt;
        protected TextSceneObject _line1Txt;
        protected Button _rateUsBtn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        #endregion


        public RateUsPopup(SceneObject rootSceneObject, IDeviceInfo deviceInfo)
            : base(rootSceneObject)
        {
            _serverPlatformType = deviceInfo.ServerPlatformType;

            HandleCloseButton(_closeBtn);
            _rateUsBtn.Clicked += () => DoClose(Unit.Nothing);

        }

        public override void Initialize()
        {
            base.Initialize();
            _btnName.Text = Resources.AppResources.Popup_line_RateUs;

            // AndroidAmazon shares the App Store text. Platforms that are not listed keep whatever
            // text the scene already has.
            switch (_serverPlatformType)
            {
                case ServerPlatformType.IPhone3:
                case ServerPlatformType.IPhone:
                case ServerPlatformType.IPad:
                case ServerPlatformType.AndroidAmazon:
                    _line1Txt.Text = Resources.AppResources.Popups_line_RateAppStore;
                    break;
                case ServerPlatformType.AndroidGoogle:
                    _line1Txt.Text = Resources.AppResources.Popups_line_RateGooglePlay;
                    break;
                case ServerPlatformType.WindowsPhone:
                    _line1Txt.Text = Resources.AppResources.Popups_line_RateWPStore;
                    break;
            }
        }

        protected override void InitializeComponents()
        {
            _titleTxt = _sceneObject.FindById<TextSceneObject>("TitleTxt".Make());
            _line1Txt = _sceneObject.FindById<TextSceneObject>("Line1Txt".Make());
            _rateUsBtn = _sceneObject.FindById<Button>("RateUsBtn".Make());
            _closeBtn = _sceneObject.FindById<Button>("CloseBtn".Make());
            // The label is searched under the rate button rather than the root, so this must run
            // after _rateUsBtn is assigned.
            _btnName = _rateUsBtn.FindById<TextSceneObject>("BtnName".Make());
            base.InitializeComponents();
        }
    }

}
