/*
 * Shows a general error popup whose title, body and button label come from a PopupTextDescriptor,
 * falling back to DefaultText. The constructor applies the default text at once, so a later
 * WithText call replaces it. When shown, an OopsPopupEvent carrying the body text goes to event
 * streaming if the title matches one of the Oops resource strings, and the popup is unregistered
 * from the navigation stack if WithoutCancellation was called earlier.
 */
using EventStreaming;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneGeneralErrorPopup@.object", ScreenConstructor.GameScreen)]
    public class GenericErrorPopup : Popup<Evtero.Unit>
    {
        private readonly NavigationStack _navigationStack;
        private readonly IEventStreaming _eventStreaming;

        protected Evtero.Scene.MultilineTextSceneObject _line1Txt;
        protected Evtero.Scene.TextSceneObject _titleTxt;
        protected Evtero.SceneV2.Widgets.Button _playBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.Scene.TextSceneObject _btnName;

        public GenericErrorPopup(Evtero.Scene.SceneObject rootSceneObject, NavigationStack navigationStack, IEventStreaming eventStreaming)
            : base(rootSceneObject)
        {
            _navigationStack = navigationStack;
            _eventStreaming = eventStreaming;
            this.WithText();

            HandleCloseButton(_closeBtn);

            // Clicking the play button closes the popup with Unit.Nothing as its result.
            _playBtn.Clicked += () => { this.DoClose(Evtero.Unit.Nothing); };
        }

        public override void OnShow()
        {
            if (IsOopsTitle())
            {
                _eventStreaming.SendEvent(new OopsPopupEvent(_line1Txt.Text));
            }

            if (!_canCancel)
            {
                _navigationStack.Unregister(this);
            }
        }

        private bool IsOopsTitle()
        {
            // The check reads the label's current text, so it sees whatever WithText last set; a
            // null or empty title never counts as Oops.
            string s = _titleTxt.Text;
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            return 
                s == AppResources.Popups_title_Oops ||
                s == AppResources.Popups_title_OopsEMark ||
                s == AppResources.Popups_title_OopsEMark_upper ||
                s == AppResources.Popups_title_OopsWithDots ||
                s == AppResources.Popups_title_SpaceOopsDots;
        }

        /// <summary>
        /// The body joins two resource lines with CRLF. These strings are read once when the type
        /// is initialized, so later changes to the AppResources values don't reach DefaultText.
        /// </summary>
        public static readonly PopupTextDescriptor DefaultText
            = new PopupTextDescriptor
            (
                title: AppResources.Popups_title_Oops,
                body: AppResources.Popups_line_SomethingBadHappened
                      + "\r\n"
                      + AppResources.Popups_line_PleaseTryAgainLater,
                buttonName: AppResources.Popups_btnName_Ok
            );

        public GenericErrorPopup WithText(PopupTextDescriptor textDescriptor = null)
        {
            // A null argument, including a call with no argument, applies DefaultText.
            textDescriptor = textDescriptor ?? DefaultText;

            _btnName.Text = textDescriptor.ButtonName;
            _titleTxt.Text = textDescriptor.Title;
            _line1Txt.Text = textDescriptor.Body;
            return this;
        }

        /// <summary>
        /// Defaults to true; only WithoutCancellation clears it, and OnShow reads it.
        /// </summary>
        private bool _canCancel = true;
        public GenericErrorPopup WithoutCloseButton()
        {
            _closeBtn.Active = _closeBtn.Visible = false;

            return this;
        }

        public GenericErrorPopup WithoutCancellation()
        {
            _canCancel = false;

            return this;
        }

        protected override void InitializeComponents()
        {
            this._line1Txt = _sceneObject.FindById<Evtero.Scene.MultilineTextSceneObject>(Evtero.FastString.Make("Line1Txt"));
            this._titleTxt = _sceneObject.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("TitleTxt"));
            this._playBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("PlayBtn"));
            this._closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // _btnName is looked up inside _playBtn, so _playBtn must be found first.
            this._btnName = _playBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            base.InitializeComponents();
        }

    }
}
