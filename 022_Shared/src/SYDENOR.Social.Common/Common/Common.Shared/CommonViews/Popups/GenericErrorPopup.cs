/*
 * Shows an error popup whose title, body and button label are strings read from hidden text nodes
 * in the scene, so the wording comes from the scene rather than from code. Callers chain the
 * fluent methods returned through IGenericErrorPopup: a preset or WithText fills the three visible
 * text fields, and the Without methods hide buttons or block cancellation. InitializeComponents
 * must have resolved every node before the constructor body runs, because the constructor reads
 * those nodes to build the default text and wire the buttons. When the popup is shown, OnShow
 * checks the title against the known oops variants to decide whether to log an analytics event,
 * and then applies any cancellation lock.
 */
namespace BRITEVEX.CommonViews.Popups
{
    using Analytics;
    using ContentSystem.Scenes;
    using Evtero;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.MetaProvider;
    using SYDENOR.Common.Navigation;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.Utils;

    [SceneResource("Popups/CommonPopups/sceneGeneralErrorPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class GenericErrorPopup : PopupV3<Unit>, IGenericErrorPopup
    {
        /// <summary>
        /// Used only in OnShow, to take this popup off the stack when cancellation is blocked.
        /// </summary>
        private readonly INavigationStack _navigationStack;
        private readonly IRenvatraAnalytics _analytics;
        /// <summary>
        /// The default title, body and button text are resolved once at construction from the
        /// scene's hidden nodes. WithText falls back to them when it is given null.
        /// </summary>
        private readonly PopupTextDescriptor DefaultText;
        /// <summary>
        /// Assigned in InitializeComponents. The nodes from _spaceOopsDotsTitle down hold the
        /// localized strings that the Text properties at the end of the class read.
        /// </summary>
        public ButtonNode _closeBtn;
        public ButtonNode _playBtn;
        public ControlNode _titleTxt_loc;
        public ControlNode _line1Txt_loc;
        public ContainerNode _btnName_loc;
        public BitmapTextNode _titleTxt;
        public MultilineBitmapTextNode _line1Txt;
        public ControlNode _titleTxt_loctexts;
        public ControlNode _line1Txt_loctexts;
        public ContainerNode _texts;
        public BitmapTextNode _btnName;
        public BitmapTextNode _spaceOopsDotsTitle;
        public BitmapTextNode _oopsWithDotsTitle;
        public BitmapTextNode _oopsEMarkUpperTitle;
        public BitmapTextNode _oopsEMarkTitle;
        public BitmapTextNode _oopsTitle;
        public MultilineBitmapTextNode _somethingHappened;
        public MultilineBitmapTextNode _savingProfileError;
        public MultilineBitmapTextNode _editProfileError;
        public MultilineBitmapTextNode _loadProfileAvatarsError;
        public MultilineBitmapTextNode _slotoBucksGiftUnavailable;
        public MultilineBitmapTextNode _pleaseTryAgainLater;
        public MultilineBitmapTextNode _somethingWentWrongRewardsError;
        public MultilineBitmapTextNode _connectionLostRewardsError;
        public MultilineBitmapTextNode _slotoCardsMaintenance;
        public MultilineBitmapTextNode _somethingWentWrongExitSlotoQuest;
        public MultilineBitmapTextNode _somethingWentWrong;
        public MultilineBitmapTextNode _anErrorOccurred;
        public BitmapTextNode _btnName_ok;
        /// <summary>
        /// Stays true unless WithoutCancellation is called. It is read only in OnShow, so it has to
        /// be set before the popup is shown.
        /// </summary>
        private bool _canCancel = true;

        public GenericErrorPopup(ContainerNode node, INavigationStack navigationStack, IRenvatraAnalytics analytics,
            IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            // DefaultText must exist before the WithText() call below, which falls back to it. Its
            // strings come from nodes that must already be found by the time this body runs.
            DefaultText = new PopupTextDescriptor(OopsTitleText, AnErrorOccurredText, BtnNameOkText);
            _navigationStack = navigationStack;
            _analytics = analytics;
            // Applies the default oops title, AnErrorOccurredText body and OK label, so a popup
            // shown without a preset still has text.
            WithText();
            HandleCloseButton(_closeBtn);
            // The main button closes with Unit.Nothing, the only result value this popup type
            // carries.
            _playBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        public override void OnShow()
        {
            // Analytics fires only for oops-style titles. Every preset below sets one of them,
            // while a custom descriptor passed to WithText may not.
            if (IsOopsTitle())
            {
                // Logs the body text, so the event records which message was displayed.
                _analytics.LogEvent(Analytics.EventStreaming.Events.ES.OopsPopupEvent(_line1Txt.TextBlockRenderer.Text));
            }

            // Cancellation is blocked by unregistering from the navigation stack here, so calling
            // WithoutCancellation after OnShow has run has no effect.
            if (!_canCancel)
            {
                _navigationStack.Unregister(this);
            }
        }

        /// <summary>
        /// Compares the current title with the five localized oops variants. The match is exact
        /// string equality, so a title that differs in casing or spacing returns false.
        /// </summary>
        private bool IsOopsTitle()
        {
            var titleTxt = _titleTxt.TextLineRenderer.Text;
            // A null or empty title returns false early, which also stops it from matching a
            // variant whose node text is empty.
            if (string.IsNullOrEmpty(titleTxt))
            {
                return false;
            }

            return titleTxt == OopsTitleText || 
                titleTxt == OopsEMarkTitleText || 
                titleTxt == OopsEMarkUpperTitleText ||
                titleTxt == OopsWithDotsTitleText || 
                titleTxt == SpaceOopsDotsTitleText;
        }

        /// <summary>
        /// Sets button, title and body from the descriptor in one call, and null uses DefaultText.
        /// For example, WithText() gives OopsTitleText, AnErrorOccurredText and BtnNameOkText.
        /// </summary>
        public IGenericErrorPopup WithText(PopupTextDescriptor textDescriptor = null)
        {
            textDescriptor = textDescriptor ?? DefaultText;
            _btnName.TextLineRenderer.Text = textDescriptor.ButtonName;
            _titleTxt.TextLineRenderer.Text = textDescriptor.Title;
            _line1Txt.TextBlockRenderer.Text = textDescriptor.Body;

            return this;
        }
        
        /// <summary>
        /// This and each preset below overwrite all three text fields and return this for chaining,
        /// so whichever text call runs last before showing decides what is displayed.
        /// </summary>
        public IGenericErrorPopup SomethingWentWrong()
        {
            _titleTxt.TextLineRenderer.Text = OopsTitleText;
            _line1Txt.TextBlockRenderer.Text = SomethingWentWrongText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SomethingWentWrongExitSlotoQuest()
        {
            _titleTxt.TextLineRenderer.Text = OopsTitleText;
            _line1Txt.TextBlockRenderer.Text = SomethingWentWrongExitSlotoQuestText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SlotoCardsMaintenance()
        {
            // The maintenance, retry, gift and profile presets use the exclamation title variant
            // instead of the plain oops title. IsOopsTitle accepts both, so all of them trigger
            // the analytics event.
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = SlotoCardsMaintenanceText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup ConnectionLostRewardsError()
        {
            _titleTxt.TextLineRenderer.Text = OopsTitleText;
            _line1Txt.TextBlockRenderer.Text = ConnectionLostRewardsErrorText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SomethingWentWrongRewardsError()
        {
            _titleTxt.TextLineRenderer.Text = OopsTitleText;
            _line1Txt.TextBlockRenderer.Text = SomethingWentWrongRewardsErrorText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup PleaseTryAgainLater()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = PleaseTryAgainLaterText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SlotoBucksGiftUnavailable()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = SlotoBucksGiftUnavailableText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup LoadProfileAvatarsError()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = LoadProfileAvatarsErrorText; 
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup EditProfileError()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = EditProfileErrorText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SavingProfileError()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText;
            _line1Txt.TextBlockRenderer.Text = SavingProfileErrorText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public IGenericErrorPopup SomethingHappened()
        {
            _titleTxt.TextLineRenderer.Text = OopsEMarkTitleText; 
            _line1Txt.TextBlockRenderer.Text = SomethingHappenedText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }


        /// <summary>
        /// Clears both Active and Visible, so the close button is disabled as well as hidden.
        /// </summary>
        public IGenericErrorPopup WithoutCloseButton()
        {
            _closeBtn.Active = _closeBtn.Visible = false;
            return this;
        }

        /// <summary>
        /// Only records the flag; the navigation stack change happens later in OnShow.
        /// </summary>
        public IGenericErrorPopup WithoutCancellation()
        {
            _canCancel = false;
            return this;
        }

        /// <summary>
        /// Hides the close button through WithoutCloseButton and then the main button the same way,
        /// so neither on-screen button can close the popup.
        /// </summary>
        public IGenericErrorPopup WithoutButtons()
        {
            WithoutCloseButton();
            _playBtn.Active = _playBtn.Visible = false;
            return this;
        }
            
        /// <summary>
        /// These forward a named event, passed through unchanged, to the close button's scene state
        /// machine.
        /// </summary>
        public void CloseBtn_NoSoundHover() => _closeBtn.PostStateMachineEvent("noSoundHover"); 
        public void CloseBtn_YesSoundHover() => _closeBtn.PostStateMachineEvent("yesSoundHover");
        public void CloseBtn_Up() => _closeBtn.PostStateMachineEvent("up");

        /// <summary>
        /// Same forwarding for the main button's state machine.
        /// </summary>
        public void PlayBtn_NoSoundHover() => _playBtn.PostStateMachineEvent("noSoundHover"); 
        public void PlayBtn_YesSoundHover() => _playBtn.PostStateMachineEvent("yesSoundHover");
        public void PlayBtn_Up() => _playBtn.PostStateMachineEvent("up"); 

        /// <summary>
        /// Nodes are looked up by id with parents before children, because most lookups search
        /// inside a node found earlier. The id "texts" occurs under three different parents, so
        /// each of those lookups is scoped to its own parent node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _playBtn = _sceneObject.FindById<ButtonNode>("PlayBtn");
            _titleTxt_loc = _sceneObject.FindById<ControlNode>("titleTxt_loc");
            _line1Txt_loc = _sceneObject.FindById<ControlNode>("line1Txt_loc");
            // The button label container is found inside the main button, so _playBtn must be
            // assigned first.
            _btnName_loc = _playBtn.FindById<ContainerNode>("btnName_loc");
            _titleTxt = _titleTxt_loc.FindById<BitmapTextNode>("titleTxt");
            _line1Txt = _line1Txt_loc.FindById<MultilineBitmapTextNode>("line1Txt");
            _titleTxt_loctexts = _titleTxt_loc.FindById<ControlNode>("texts");
            _line1Txt_loctexts = _line1Txt_loc.FindById<ControlNode>("texts");
            _texts = _btnName_loc.FindById<ContainerNode>("texts");
            _btnName = _btnName_loc.FindById<BitmapTextNode>("btnName");
            _spaceOopsDotsTitle = _titleTxt_loctexts.FindById<BitmapTextNode>("spaceOopsDotsTitle");
            _oopsWithDotsTitle = _titleTxt_loctexts.FindById<BitmapTextNode>("oopsWithDotsTitle");
            _oopsEMarkUpperTitle = _titleTxt_loctexts.FindById<BitmapTextNode>("oopsEMarkUpperTitle");
            _oopsEMarkTitle = _titleTxt_loctexts.FindById<BitmapTextNode>("oopsEMarkTitle");
            _oopsTitle = _titleTxt_loctexts.FindById<BitmapTextNode>("oopsTitle");
            _somethingHappened = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("somethingHappened");
            _savingProfileError = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("savingProfileError");
            _editProfileError = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("editProfileError");
            _loadProfileAvatarsError = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("loadProfileAvatarsError");
            _slotoBucksGiftUnavailable = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("slotoBucksGiftUnavailable");
            _pleaseTryAgainLater = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("pleaseTryAgainLater");
            _somethingWentWrongRewardsError = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("somethingWentWrongRewardsError");
            _connectionLostRewardsError = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("connectionLostRewardsError");
            _slotoCardsMaintenance = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("slotoCardsMaintenance");
            _somethingWentWrongExitSlotoQuest = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("somethingWentWrongExitSlotoQuest");
            _somethingWentWrong = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("somethingWentWrong");
            _anErrorOccurred = _line1Txt_loctexts.FindById<MultilineBitmapTextNode>("anErrorOccurred");
            _btnName_ok = _texts.FindById<BitmapTextNode>("btnName_ok");
            // Runs the base initialization only after every field here has been assigned.
            base.InitializeComponents();
        }

        /// <summary>
        /// Each property reads its node's text at call time through TextHelpers.GetVisualText, so
        /// it returns the scene's current localized string rather than a constant.
        /// </summary>
        public string BtnNameOkText => TextHelpers.GetVisualText(_btnName_ok);
        public string SpaceOopsDotsTitleText => TextHelpers.GetVisualText(_spaceOopsDotsTitle);
        public string OopsWithDotsTitleText => TextHelpers.GetVisualText(_oopsWithDotsTitle);
        public string OopsEMarkUpperTitleText => TextHelpers.GetVisualText(_oopsEMarkUpperTitle);
        public string OopsEMarkTitleText => TextHelpers.GetVisualText(_oopsEMarkTitle);
        public string OopsTitleText => TextHelpers.GetVisualText(_oopsTitle);
        public string SomethingHappenedText => TextHelpers.GetVisualText(_somethingHappened);
        public string SavingProfileErrorText => TextHelpers.GetVisualText(_savingProfileError);
        public string EditProfileErrorText => TextHelpers.GetVisualText(_editProfileError);
        public string LoadProfileAvatarsErrorText => TextHelpers.GetVisualText(_loadProfileAvatarsError);
        public string SlotoBucksGiftUnavailableText => TextHelpers.GetVisualText(_slotoBucksGiftUnavailable);
        public string PleaseTryAgainLaterText => TextHelpers.GetVisualText(_pleaseTryAgainLater);
        public string SomethingWentWrongRewardsErrorText => TextHelpers.GetVisualText(_somethingWentWrongRewardsError);
        public string ConnectionLostRewardsErrorText => TextHelpers.GetVisualText(_connectionLostRewardsError);
        public string SlotoCardsMaintenanceText => TextHelpers.GetVisualText(_slotoCardsMaintenance);
        public string SomethingWentWrongExitSlotoQuestText => TextHelpers.GetVisualText(_somethingWentWrongExitSlotoQuest);
        public string SomethingWentWrongText => TextHelpers.GetVisualText(_somethingWentWrong);
        public string AnErrorOccurredText => TextHelpers.GetVisualText(_anErrorOccurred);
    }
}
