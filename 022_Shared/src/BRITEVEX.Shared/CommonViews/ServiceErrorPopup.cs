/*
 * Shows an error popup with a title, a body, a main button that closes it and a contact-support
 * button that raises an event. The constructor builds the default oops texts, applies them through
 * WithText and wires the buttons. Callers can then replace the texts, or remove the close button
 * or cancellation, through chained With methods. OnShow logs an analytics event when the title is
 * one of the oops titles, and unregisters the popup from the navigation stack when cancellation
 * was turned off.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.CommonViews.Init;
using Evtero.Scene.V3.Layout;
using Evtero.Ext.Utils;

namespace BRITEVEX.CommonViews.Popups
#line 22 "CommonViews\Popups\ServiceErrorPopup.cs"
{
    [SceneResource("Popups/sceneServiceErrorPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Local", Justification = "Initializer assigns them.")]
    public class ServiceErrorPopup : PopupV3<Unit>
#line 25 "CommonViews\Popups\ServiceErrorPopup.cs"
    {
        readonly INavigationStack _navigationStack;
        readonly RenvatraAnalytics _analytics;
        readonly ICommonTextResources _textResources;

        /// <summary>
        /// Used by WithText whenever no descriptor is passed.
        /// </summary>
        readonly PopupTextDescriptor DefaultText;

        public ControlNode _popupContent;
        public BitmapTextNode _titleTxt;
        public MultilineBitmapTextNode _line1Txt;
        public ButtonNode _closeBtn;
        public ButtonNode _playBtn;
        public ButtonNode _contactSupportBtn;
        public BitmapTextNode _playBtnBtnName;
        public BitmapTextNode _contactSupportBtnBtnName;

        public event System.Action OnContactSupport;

        /// <summary>
        /// Starts true. Only WithoutCancellation clears it, and it is read once in OnShow.
        /// </summary>
        bool _canCancel = true;

        public ServiceErrorPopup(ContainerNode node, INavigationStack navigationStack, RenvatraAnalytics analytics, IHierarchicContentManager contentManager, ICommonTextResources textResources)
            : base(node, contentManager)
#line 48 "CommonViews\Popups\ServiceErrorPopup.cs"
        {
            // DefaultText must be assigned before WithText is called below. WithText falls back to
            // it and would otherwise dereference a null descriptor.
            DefaultText = new PopupTextDescriptor(textResources.OopsTitle, textResources.AnErrorOccurred, textResources.OkButtonTxt);

            _navigationStack = navigationStack;
            _analytics = analytics;
            _textResources = textResources;

            WithText();

            HandleCloseButton(_closeBtn);
            _playBtn.Clicked += () => DoClose(Unit.Nothing);
            _contactSupportBtn.Clicked += OnContactSupportClicked;
        }

        public override void OnShow() {
            if (IsOopsTitle()) {
                // The event carries the body text currently shown, so it reflects any text set
                // through WithText.
                _analytics.LogEvent(Analytics.EventStreaming.Events.ES.OopsPopupEvent(_line1Txt.TextBlockRenderer.Text));
            }

            if (!_canCancel) {
                _navigationStack.Unregister(this);
            }
        }

        bool IsOopsTitle() {
            var title = _titleTxt.TextLineRenderer.Text;
            if (string.IsNullOrEmpty(title)) {
                return false;
            }

            // The comparisons are exact and case-sensitive, so a title matches only if it equals
            // one of these five resource strings character for character.
            return title == _textResources.OopsTitle
                || title == _textResources.OopsWithDotsTitle
                || title == _textResources.SpaceOopsDotsTitle
                || title == _textResources.OopsEMarkTitle
                || title == _textResources.OopsEMarkUpperTitle;
        }

        public ServiceErrorPopup WithText(PopupTextDescriptor textDescriptor = null) {
            var text = textDescriptor ?? DefaultText;

            _playBtnBtnName.TextLineRenderer.Text = text.ButtonName;
            // The contact-support label is always the send-log text. A descriptor only sets the
            // title, the body and the main button label.
            _contactSupportBtnBtnName.TextLineRenderer.Text = _textResources.SendLogButtonTxt;
            _titleTxt.TextLineRenderer.Text = text.Title;
            _line1Txt.TextBlockRenderer.Text = text.Body;
            return this;
        }

        public ServiceErrorPopup WithoutCloseButton() {
            // Sets both Active and Visible to false. It does not change _canCancel, so the popup
            // stays in the navigation stack unless WithoutCancellation is also called.
            _closeBtn.Active = _closeBtn.Visible = false;
            return this;
        }

        public ServiceErrorPopup WithoutCancellation() {
            // This has an effect only if called before the popup is shown, because OnShow reads
            // the flag.
            _canCancel = false;
            return this;
        }

        public void OnContactSupportClicked() {
            // The handler removes itself before raising the event, so clicks after the first one
            // no longer raise OnContactSupport.
            _contactSupportBtn.Clicked -= OnContactSupportClicked;
            OnContactSupport?.Invoke();
        }

        public void PopupContent_Default() { _popupContent.PostStateMachineEvent("default"); }
        public void PopupContent_WithContactSupportButtons() { _popupContent.PostStateMachineEvent("withContactSupportButtons"); }
        public void PopupContent_WithoutOkCloseButtons() { _popupContent.PostStateMachineEvent("withoutOkCloseButtons"); }
        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }
        public void PlayBtn_NoSoundHover() { _playBtn.PostStateMachineEvent("noSoundHover"); }
        public void PlayBtn_YesSoundHover() { _playBtn.PostStateMachineEvent("yesSoundHover"); }
        public void PlayBtn_Up() { _playBtn.PostStateMachineEvent("up"); }
        public void ContactSupportBtn_NoSoundHover() { _contactSupportBtn.PostStateMachineEvent("noSoundHover"); }
        public void ContactSupportBtn_YesSoundHover() { _contactSupportBtn.PostStateMachineEvent("yesSoundHover"); }
        public void ContactSupportBtn_Up() { _contactSupportBtn.PostStateMachineEvent("up"); }
        protected override void InitializeComponents() {
            _popupContent = _sceneObject.FindById<ControlNode>("popupContent");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
            _line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>("Line1Txt");
            _closeBtn = _popupContent.FindById<ButtonNode>("CloseBtn");
            _playBtn = _popupContent.FindById<ButtonNode>("PlayBtn");
            _contactSupportBtn = _popupContent.FindById<ButtonNode>("ContactSupportBtn");
            _playBtnBtnName = _playBtn.FindById<BitmapTextNode>("BtnName");
            // Both buttons have a child named BtnName, so each label is searched under its own
            // button to get the right node.
            _contactSupportBtnBtnName = _contactSupportBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
