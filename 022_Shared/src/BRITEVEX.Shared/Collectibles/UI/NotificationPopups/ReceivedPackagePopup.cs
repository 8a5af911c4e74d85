/*
 * Shows the cards a player has just received, either straight away or inside a pack the player
 * taps to open, and then lets the player close the popup, share, or go on to the series or ace
 * view. The caller configures it with the With* methods, and order matters: WithModel reads
 * _withPackage, _triggerType and _hiddenAceGameCover when it builds the cards, the animator and
 * the ribbon text, so those values must be set first. StartAnimation plays the headline. In direct
 * mode it then flies the cards in; in pack mode PackageClick does that once the pack is tapped.
 * When the cards are done, OnAllCardsShown either closes the popup or fades in the buttons and
 * sets _pendingClose, which AutoClose checks. Each close path logs an analytics event and returns
 * a NotificationResultPopup value, with Share combined into it when the checkbox is ticked.
 */
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using Evtero.Ext.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.Shared.Collectibles.UI.Card;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.SlotoCards.API.Model;
using EventStreaming;
using BRITEVEX.Shared.Collectibles.UI.NotificationPopups.PackageReceivedBehavior;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    /// <summary>
    /// Two scene variants are registered. The constants below, 0 and 1, match the positions of the
    /// two scene paths listed in the first attribute.
    /// </summary>
    [MultiSceneResource(SceneVersion.V1, "SlotoCardsVer2/Popups/LegacyCardsPackage/scenePackageOfCardsPopup@.object", "SlotoCardsVer2/Popups/LegacyCardsPackage/sceneAcePackageOfCardsPopup@.object")]
    [SceneResource("SlotoCardsVer2/Popups/LegacyCardsPackage/scenePackageOfCardsPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public class ReceivedPackagePopup : PopupV3<NotificationResultPopup>, IAutoClosable
    {
        public const int SceneDefault = 0;
        public const int SceneAce = 1;

        /// <summary>
        /// Multiplied by the popup height to get the radius of the card fly-in arc. For example, a
        /// height of 200 gives a radius of 600.
        /// </summary>
        private const int RadiusFactor = 3;

        private readonly UIFactory _factory;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Set by WithModel and matched index for index with _cardAnimations. PackageClick reads
        /// element 0, so the pack flow needs at least one model.
        /// </summary>
        private CardModel[] _models;
        /// <summary>
        /// One hidden animation per model, created in WithModel and added as children of the popup.
        /// OnDeinitialize loops over this array without a null check, so WithModel must run before
        /// the popup is torn down.
        /// </summary>
        private SmallCardAnimation[] _cardAnimations;
        /// <summary>
        /// Chooses the pack flow over the direct flow. WithModel passes it to the animator it
        /// creates, so WithPackage has no effect on the animator if called after WithModel.
        /// </summary>
        private bool _withPackage;
        /// <summary>
        /// When true, OnAllCardsShown closes the popup with None as soon as the cards are shown,
        /// and the buttons never appear.
        /// </summary>
        private bool _autoClose;
        /// <summary>
        /// Becomes true only after the button row has finished fading in. Until then AutoClose
        /// returns without doing anything.
        /// </summary>
        private bool _pendingClose;
        /// <summary>
        /// Set once every card has been shown. CloseClick returns Share only when this flag and the
        /// checkbox are both set.
        /// </summary>
        private bool _shareWasShown;
        /// <summary>
        /// Sent with every analytics event. It stays empty unless WithMessageId is called.
        /// </summary>
        private string _messageId = string.Empty;
        /// <summary>
        /// Compared against the fixed strings FINISH_TUTORIAL, WILD_CARD, GIFT and MERGE, and
        /// passed to the text provider. An empty value matches none of them.
        /// </summary>
        private string _triggerType = string.Empty;
        /// <summary>
        /// Read by UpdateAceCard while WithModel builds the cards, so it must be set before
        /// WithModel.
        /// </summary>
        private bool _hiddenAceGameCover;

        private readonly ISlotoCardsReceiveTextsProvider _slotoCardsReceiveTextsProvider;
        /// <summary>
        /// Created by WithModel. ShowCardsAnimation and CloseWithAnim both depend on it, so neither
        /// can run before WithModel.
        /// </summary>
        private IPackageReceivedAnimator _animator;
        /// <summary>
        /// Stays null unless WithShareValueHolder is called, which is why every use goes through ?.
        /// </summary>
        private CheckBoxStateDecorator _checkBoxStateDecorator;

        /// <summary>
        /// The scene nodes below are filled in by InitializeComponents using id lookups, and they
        /// stay null until it has run.
        /// </summary>
        public ControlNode _blueGlow;
        public ButtonNode _closeBtn;
        public ControlNode _headLine;
        public ControlNode _lucyPack;
        public ControlNode _fakeHolder_1;
        public ControlNode _fakeHolder_2;
        public ControlNode _fakeHolder_0;
        public ControlNode _aceButton;
        public ControlNode _pRASButton;
        public ControlNode _button;
        public ControlNode _outCardSound;
        public ControlNode _introSound;
        public ControlNode _ohYeahSound;
        public ControlNode _shineOnSound;
        public ControlNode _wowSound;
        public ControlNode _showPackSound;
        public ControlNode _openPackSound;
        public ControlNode _cardSlider;
        public ControlNode _getCardSound;
        public RenderTargetNode _wowRibbon_1;
        public RenderTargetNode _titleAnim;
        public RenderTargetNode _ribbon;
        public RenderTargetNode _ohYeahTitle;
        public ButtonNode _lucysPackBtn;
        public CheckBoxNode _ckx_share;
        public BitmapTextNode _checkboxText_shareWithFriends;
        public ButtonNode _checkBtn;
        public RenderStatesNode _packOfCardsTxt_texts;
        public RenderStatesNode _numberOfCardsTxt;
        public ContainerNode _card;
        public BitmapTextNode _btnText_checkItOut;
        public BitmapTextNode _packOfCardsTxt;
        public BitmapTextNode _numberOfCardsTxtnumberOfCardsTxt;
        public ContainerNode _cardContainer;
        public ContainerNode _packOfCardsTxt_textstexts;
        public ContainerNode _numberOfCardsTxttexts;
        public BitmapTextNode _packOfCardsTxt_recivedAcePack;
        public BitmapTextNode _packOfCardsTxt_stringAppearanceWow;
        public BitmapTextNode _packOfCardsTxt_stringAppearanceWowBigRibbon;
        public BitmapTextNode _numberOfCardsTxt_receivedCards;
        public BitmapTextNode _numberOfCardsTxt_cardAddedToAlbum;

        /// <summary>
        /// The tutorial trigger changes which ribbon label receives the text, and it also lets
        /// AutoClose work in pack mode.
        /// </summary>
        private bool IsTutorial => _triggerType == "FINISH_TUTORIAL";

        /// <summary>
        /// In pack mode, a wild-card trigger is the other case besides the tutorial that lets
        /// AutoClose close the popup.
        /// </summary>
        private bool IsWildCard => _triggerType == "WILD_CARD";

        public ReceivedPackagePopup(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory factory, RenvatraAnalytics analytics, ISlotoCardsReceiveTextsProvider slotoCardsReceiveTextsProvider) : base(rootNode, contentManager)
        {   
            _factory = factory;
            _analytics = analytics;
            _slotoCardsReceiveTextsProvider = slotoCardsReceiveTextsProvider;
        }

        /// <summary>
        /// Makes ace cards hide their game cover. It must be called before WithModel, which applies
        /// it.
        /// </summary>
        public ReceivedPackagePopup WithHiddenAceGameCover()
        {
            _hiddenAceGameCover = true;
            return this;
        }

        /// <summary>
        /// Binds the share checkbox to the given setting. _ckx_share is passed here, so this must
        /// be called after InitializeComponents has found that node.
        /// </summary>
        public ReceivedPackagePopup WithShareValueHolder(SettingProperty<bool> shareValueHolder)
        {
            _checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, _ckx_share);
            return this;
        }

        /// <summary>
        /// Switches to the pack flow. It must be called before WithModel so the animator is created
        /// in pack mode.
        /// </summary>
        public ReceivedPackagePopup WithPackage()
        {
            _withPackage = true;
            return this;
        }

        /// <summary>
        /// Must be called before WithModel, because the gold-bonus flag and the ribbon text are
        /// chosen from this value while the cards are built.
        /// </summary>
        public ReceivedPackagePopup WithTriggerType(string triggerType)
        {
            _triggerType = triggerType;
            return this;
        }

        /// <summary>
        /// Builds one SmallCard inside a hidden SmallCardAnimation for each model, places every
        /// card at _fakeHolder_0, and sets the ribbon text. For example, three models produce three
        /// animations with DrawOrder 0, 1 and 2, all hidden and all at the same starting point. A
        /// null array throws at models.Length.
        /// </summary>
        public ReceivedPackagePopup WithModel(CardModel[] models, bool autoClose)
        {
            _models = models;
            _autoClose = autoClose;
            // The animator is created here, so the pack flag is fixed at whatever value it has at
            // this moment.
            _animator = CreateAnimator(FramePulse, _withPackage);
            _cardAnimations = new SmallCardAnimation[models.Length];

            for (var i = 0; i < _cardAnimations.Length; i++)
            {
                var cardControl = new SmallCard(Game, _factory);
                // Reads _triggerType, which WithTriggerType must already have set.
                ConfigureGoldBonusIndication(cardControl);
                var viewModel = new CardViewModel(_models[i]);
                cardControl.BlockEvents = true;
                cardControl.SetReceivePopupState(true);
                cardControl.SetData(viewModel);
                if (viewModel.Model.IsAceCard)
                {
                    // Ace cards have their shake animation hidden, and their game cover is shown
                    // or hidden according to _hiddenAceGameCover.
                    UpdateAceCard(cardControl);
                }
                var cardAnimation = _factory.CreateAndInitialize<SmallCardAnimation>();
                // The cards start hidden. They are revealed later by the animator, and by
                // PackageClick for the first card.
                cardAnimation.Hidden = true;
                cardAnimation.AddCard(cardControl);

                // Every card starts from the same point, _fakeHolder_0, and the animator moves
                // them from there.
                cardAnimation.TransformModel.Position = _fakeHolder_0.TransformModel.Position;

                cardAnimation.DrawOrder = i;
                _cardAnimations[i] = cardAnimation;
                AddChild(cardAnimation);
            }

            // Runs after _models is assigned, because the text depends on whether any card is an
            // ace and on the card count.
            UpdateRibbonTexts();
            return this;
        }

        public ReceivedPackagePopup WithMessageId(string messageId)
        {
            _messageId = messageId;
            return this;
        }

        /// <summary>
        /// Returns early unless the buttons have already faded in. In pack mode it also returns
        /// unless the trigger is the tutorial or a wild card, because &amp;&amp; binds tighter than
        /// ||. For example, with a pack, trigger GIFT and _pendingClose true, it returns; with
        /// trigger FINISH_TUTORIAL it closes.
        /// </summary>
        public void AutoClose()
        {
            if (!_pendingClose || _withPackage && !IsTutorial && !IsWildCard)
            {
                return;
            }

            var builder = _analytics
                .CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.Collectibles, GameFeatureDialogTypes.LottoFreeResultsScreen, GameFeatureDialogActionTypes.AutoClose, _messageId))
                .ApplyFunnel("collectibles_received_cards");
            _analytics.LogEvent(builder.Build());
            // The close Task is not awaited here, so AutoClose returns before the close animation
            // finishes.
            CloseWithAnim(NotificationResultPopup.None);
        }

        /// <summary>
        /// Refreshes the checkbox from its bound setting each time the popup is shown, then logs an
        /// impression.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            _checkBoxStateDecorator?.UpdateCheckBoxState();
            var builder = _analytics
                .CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(GameFeatureTypes.Collectibles, GameFeatureDialogTypes.LottoFreeResultsScreen, _messageId))
                .ApplyFunnel("collectibles_received_cards");
            _analytics.LogEvent(builder.Build());
        }

        /// <summary>
        /// Plays the intro sound, awaits the headline state (Wow for a pack, OhYeah otherwise),
        /// then shows the glow. It then either awaits the pack's appearance, after which the cards
        /// wait for PackageClick, or flies the cards in straight away.
        /// </summary>
        public async Task StartAnimation()
        {
            IntroSound_Play();

            if (_withPackage)
            {
                WowSound_Start();
                await _headLine.PostStateMachineEventAsync("ShowAppearanceWow");
            }
            else
            {
                OhYeahSound_SoundOhyeah();
                await _headLine.PostStateMachineEventAsync("ShowAppearanceOhYeah");
            }

            BlueGlow_ShowGlow();

            if (_withPackage)
            {
                ShowPackSound_Play();
                await _lucyPack.PostStateMachineEventAsync("ShowAppearanceLucyPack");
            }
            else
            {
                await ShowCardsAnimation(_cardAnimations);
            }
        }

        /// <summary>
        /// These three handlers are removed again in Dispose.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _lucysPackBtn.Clicked += PackageClick;
            _checkBtn.Clicked += ButtonClick;
            _closeBtn.Clicked += CloseClick;
        }

        /// <summary>
        /// Detaches the card animations that WithModel added with AddChild. Parent?. skips any card
        /// that is already detached.
        /// </summary>
        protected override void OnDeinitialize()
        {
            foreach (var cardAnimation in _cardAnimations)
            {
                cardAnimation.Parent?.RemoveChild(cardAnimation);
            }

            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            _lucysPackBtn.Clicked -= PackageClick;
            _checkBtn.Clicked -= ButtonClick;
            _closeBtn.Clicked -= CloseClick;

            _checkBoxStateDecorator?.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The back button behaves like the close button, including its analytics event and its
        /// share result.
        /// </summary>
        protected override void OnBackButton()
        {
            CloseClick();
        }

        /// <summary>
        /// The gold bonus indication is off only for GIFT and MERGE. For example, WILD_CARD or an
        /// empty trigger leaves it on.
        /// </summary>
        private void ConfigureGoldBonusIndication(SmallCard cardControl)
        {
            var isGoldBonusIndicationEnabled = _triggerType != "GIFT" && _triggerType != "MERGE";
            cardControl.View.IsGoldenBonusIndicationEnabled = isGoldBonusIndicationEnabled;
        }

        /// <summary>
        /// If any card is an ace, the ace text is used for the whole popup, even when the other
        /// cards are regular.
        /// </summary>
        private void UpdateRibbonTexts()
        {
            var acesCardExists = _models.Any(card => card.IsAceCard);
            if (acesCardExists)
            {
                HandleAceRibbonText();
            }
            else
            {
                HandleDefaultRibbonText();
            }
        }

        /// <summary>
        /// The provider gets the trigger and the card count, for example 3 for three models. The
        /// tutorial text goes into the pack-of-cards label, and every other trigger uses the
        /// number-of-cards label.
        /// </summary>
        private void HandleDefaultRibbonText()
        {
            var ribbonText = _slotoCardsReceiveTextsProvider.GetRegularText(_triggerType, _models.Length);
            if (IsTutorial)
            {
                _packOfCardsTxt.TextLineRenderer.Text = ribbonText;
            }
            else
            {
                _numberOfCardsTxtnumberOfCardsTxt.TextLineRenderer.Text = ribbonText;
            }
        }

        /// <summary>
        /// The ace text depends only on the trigger, not on how many cards there are.
        /// </summary>
        private void HandleAceRibbonText()
        {
            _packOfCardsTxt.TextLineRenderer.Text = _slotoCardsReceiveTextsProvider.GetAceText(_triggerType);
        }

        private void UpdateAceCard(SmallCard cardControl)
        {
            cardControl.View.HideShakeAceAnimation();
            if (_hiddenAceGameCover)
            {
                cardControl.HideAceGameCover();
            }
            else
            {
                cardControl.ShowAceGameCover();
            }
        }

        /// <summary>
        /// Computes the arc values and hands the cards to the animator, together with the sound
        /// node and two callbacks. For example, with a height of 300 and _fakeHolder_1 at X 400.7,
        /// the radius is 900 and the center is (int)400.7 + 120 = 520.
        /// </summary>
        private async Task ShowCardsAnimation(SmallCardAnimation[] cardAnimations)
        {
            var radius = BoundingRect.Height * RadiusFactor;
            var center = (int)_fakeHolder_1.TransformModel.Position.X + 120;
            
            await _animator.ShowCardsAnimation(cardAnimations, radius, center, _getCardSound, CardSlider_Play, OnAllCardsShown);
        }

        /// <summary>
        /// Unsubscribes first so that a second tap cannot run the opening again. It shows the first
        /// model inside the pack, awaits the Open state, then hides the pack's card and reveals the
        /// first animated card in its place before the rest fly in. As an async void handler, any
        /// exception it throws is not returned to the caller.
        /// </summary>
        private async void PackageClick()
        {
            _lucysPackBtn.Clicked -= PackageClick;
            var cardControl = new SmallCard(Game, _factory);
            cardControl.SetReceivePopupState(true);
            cardControl.SetData(new CardViewModel(_models[0]));
            cardControl.View.HideShakeAceAnimation();
            _cardContainer.AddChild(cardControl);
            OpenPackSound_SoundOpenPack();
            await _lucysPackBtn.PostStateMachineEventAsync("Open");
            _card.Hidden = true;
            _cardAnimations[0].Hidden = false;

            await ShowCardsAnimation(_cardAnimations);
        }

        /// <summary>
        /// Closes without the out animation. It returns Share only when the cards have all been
        /// shown and the checkbox is ticked, and None in every other case.
        /// </summary>
        private void CloseClick()
        {
            var builder = _analytics
                .CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.Collectibles, GameFeatureDialogTypes.LottoFreeResultsScreen, GameFeatureDialogActionTypes.Close, _messageId))
                .ApplyFunnel("collectibles_received_cards");
            _analytics.LogEvent(builder.Build());
            var result = _shareWasShown && _ckx_share.Checked ? NotificationResultPopup.Share : NotificationResultPopup.None;
            DoClose(result);
        }

        /// <summary>
        /// The main button gives Ace if any received card is an ace, and Series otherwise.
        /// CloseWithAnim may add Share to that result.
        /// </summary>
        private async void ButtonClick()
        {
            var builder = _analytics
                .CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.Collectibles, GameFeatureDialogTypes.LottoFreeResultsScreen, GameFeatureDialogActionTypes.ActionOne, _messageId))
                .ApplyFunnel("collectibles_received_cards");
            _analytics.LogEvent(builder.Build());
            var hasAceCard = _models.Any(card => card.IsAceCard);
            await CloseWithAnim(hasAceCard ? NotificationResultPopup.Ace : NotificationResultPopup.Series);
        }

        /// <summary>
        /// Called by the animator after the last card. It marks sharing as available, then either
        /// closes at once or shows the button row.
        /// </summary>
        private async Task OnAllCardsShown()
        {
            _shareWasShown = true;

            if (_autoClose)
            {
                var builder = _analytics
                    .CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.Collectibles, GameFeatureDialogTypes.LottoFreeResultsScreen, GameFeatureDialogActionTypes.AutoClose, _messageId))
                    .ApplyFunnel("collectibles_received_cards");
                _analytics.LogEvent(builder.Build());
                await CloseWithAnim(NotificationResultPopup.None);
                return;
            }
            await _button.PostStateMachineEventAsync("ShowButtonFadeIn");
            // Set only after the fade-in is awaited, so AutoClose cannot close the popup while the
            // buttons are still appearing.
            _pendingClose = true;
        }

        /// <summary>
        /// Plays the out-card sound, then runs the close animation. In its callback the checkbox
        /// alone decides whether Share is added. For example, Series with the box ticked closes
        /// with Series | Share.
        /// </summary>
        private async Task CloseWithAnim(NotificationResultPopup result)
        {
            OutCardSound_Play();
            await _animator.ShowCloseAnimation(result, () =>
            {
                if (_ckx_share.Checked)
                {
                    result |= NotificationResultPopup.Share;
                }
                DoClose(result);
            });
        }

        /// <summary>
        /// Wraps the constructor so WithModel can build the animator from the frame pulse and the
        /// pack flag.
        /// </summary>
        private IPackageReceivedAnimator CreateAnimator(IFramePulse framePulse, bool withPackage)
        {
            return new PackageReceivedAnimator(framePulse, withPackage);
        }

        /// <summary>
        /// Each helper below posts one named event to a scene node's state machine and does not
        /// wait for it, unlike the awaited posts in StartAnimation.
        /// </summary>
        public void BlueGlow_HideGlow()
        {
            _blueGlow.PostStateMachineEvent("HideGlow");
        }

        public void BlueGlow_ShowGlow()
        {
            _blueGlow.PostStateMachineEvent("ShowGlow");
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        public void HeadLine_HideHeadLine()
        {
            _headLine.PostStateMachineEvent("HideHeadLine");
        }

        public void HeadLine_ShowAppearanceWow()
        {
            _headLine.PostStateMachineEvent("ShowAppearanceWow");
        }

        public void HeadLine_ShowAppearanceWowBigRibbon()
        {
            _headLine.PostStateMachineEvent("ShowAppearanceWowBigRibbon");
        }

        public void HeadLine_ShowAppearanceOhYeah()
        {
            _headLine.PostStateMachineEvent("ShowAppearanceOhYeah");
        }

        public void HeadLine_ShowAppearanceShineOn()
        {
            _headLine.PostStateMachineEvent("ShowAppearanceShineOn");
        }

        public void LucyPack_HideLucyPack()
        {
            _lucyPack.PostStateMachineEvent("HideLucyPack");
        }

        public void LucyPack_ShowAppearanceLucyPack()
        {
            _lucyPack.PostStateMachineEvent("ShowAppearanceLucyPack");
        }

        public void LucysPackBtn_Up()
        {
            _lucysPackBtn.PostStateMachineEvent("up");
        }

        public void LucysPackBtn_Open()
        {
            _lucysPackBtn.PostStateMachineEvent("Open");
        }

        public void Button_HideButton()
        {
            _button.PostStateMachineEvent("HideButton");
        }

        public void Button_ShowButtonFadeIn()
        {
            _button.PostStateMachineEvent("ShowButtonFadeIn");
        }

        public void Ckx_share_NoSoundHover()
        {
            _ckx_share.PostStateMachineEvent("noSoundHover");
        }

        public void Ckx_share_YesSoundHover()
        {
            _ckx_share.PostStateMachineEvent("yesSoundHover");
        }

        public void Ckx_share_Up()
        {
            _ckx_share.PostStateMachineEvent("up");
        }

        public void CheckBtn_NoSoundHover()
        {
            _checkBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CheckBtn_YesSoundHover()
        {
            _checkBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CheckBtn_Up()
        {
            _checkBtn.PostStateMachineEvent("up");
        }

        public void OutCardSound_Off()
        {
            _outCardSound.PostStateMachineEvent("off");
        }

        /// <summary>
        /// Used by CloseWithAnim just before the close animation starts.
        /// </summary>
        public void OutCardSound_Play()
        {
            _outCardSound.PostStateMachineEvent("play");
        }

        public void IntroSound_Off()
        {
            _introSound.PostStateMachineEvent("off");
        }

        /// <summary>
        /// Used by StartAnimation as its first step.
        /// </summary>
        public void IntroSound_Play()
        {
            _introSound.PostStateMachineEvent("play");
        }

        public void OhYeahSound_Off()
        {
            _ohYeahSound.PostStateMachineEvent("off");
        }

        public void OhYeahSound_Start()
        {
            _ohYeahSound.PostStateMachineEvent("start");
        }

        public void OhYeahSound_SoundOhyeah()
        {
            _ohYeahSound.PostStateMachineEvent("sound_ohyeah");
        }

        public void OhYeahSound_SoundRibbon()
        {
            _ohYeahSound.PostStateMachineEvent("sound_ribbon");
        }

        public void ShineOnSound_Off()
        {
            _shineOnSound.PostStateMachineEvent("off");
        }

        public void ShineOnSound_Start()
        {
            _shineOnSound.PostStateMachineEvent("start");
        }

        public void ShineOnSound_SoundShineOn()
        {
            _shineOnSound.PostStateMachineEvent("sound_shineOn");
        }

        public void ShineOnSound_SoundRibbon()
        {
            _shineOnSound.PostStateMachineEvent("sound_ribbon");
        }

        public void WowSound_Off()
        {
            _wowSound.PostStateMachineEvent("off");
        }

        public void WowSound_Start()
        {
            _wowSound.PostStateMachineEvent("start");
        }

        public void WowSound_SoundWow()
        {
            _wowSound.PostStateMachineEvent("sound_wow");
        }

        public void WowSound_SoundRibbon()
        {
            _wowSound.PostStateMachineEvent("sound_ribbon");
        }

        public void ShowPackSound_Off()
        {
            _showPackSound.PostStateMachineEvent("off");
        }

        public void ShowPackSound_Play()
        {
            _showPackSound.PostStateMachineEvent("play");
        }

        public void OpenPackSound_Off()
        {
            _openPackSound.PostStateMachineEvent("off");
        }

        public void OpenPackSound_SoundOpenPack()
        {
            // Used by PackageClick before it awaits the pack's Open state.
            _openPackSound.PostStateMachineEvent("sound_open_pack");
        }

        public void OpenPackSound_SoundIntro2()
        {
            _openPackSound.PostStateMachineEvent("sound_intro2");
        }

        public void CardSlider_Off()
        {
            _cardSlider.PostStateMachineEvent("off");
        }

        public void CardSlider_Play()
        {
            // Passed to the animator as a callback by ShowCardsAnimation.
            _cardSlider.PostStateMachineEvent("play");
        }

        public void GetCardSound_Off()
        {
            _getCardSound.PostStateMachineEvent("off");
        }

        /// <summary>
        /// The animator gets the _getCardSound node itself. These helpers post the per-count sound
        /// events to that same node from code.
        /// </summary>
        public void GetCardSound_SoundOneCard()
        {
            _getCardSound.PostStateMachineEvent("sound_one_card");
        }

        public void GetCardSound_SoundTwoCard()
        {
            _getCardSound.PostStateMachineEvent("sound_two_card");
        }

        public void GetCardSound_SoundThreeCard()
        {
            _getCardSound.PostStateMachineEvent("sound_three_card");
        }

        public void GetCardSound_SoundFourCard()
        {
            _getCardSound.PostStateMachineEvent("sound_four_card");
        }

        public void GetCardSound_SoundFiveCard()
        {
            _getCardSound.PostStateMachineEvent("sound_five_card");
        }

        public void GetCardSound_SoundSixCard()
        {
            _getCardSound.PostStateMachineEvent("sound_six_card");
        }


        #region auto-generated code

        /// <summary>
        /// Finds each node by id. Nested nodes are searched under their parent, so each parent must
        /// be assigned before its children, and the base call runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _blueGlow = _sceneObject.FindById<ControlNode>("BlueGlow");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _headLine = _sceneObject.FindById<ControlNode>("HeadLine");
            _lucyPack = _sceneObject.FindById<ControlNode>("LucyPack");
            _fakeHolder_1 = _sceneObject.FindById<ControlNode>("fakeHolder_1");
            _fakeHolder_2 = _sceneObject.FindById<ControlNode>("fakeHolder_2");
            _fakeHolder_0 = _sceneObject.FindById<ControlNode>("fakeHolder_0");
            _aceButton = _sceneObject.FindById<ControlNode>("aceButton");
            _pRASButton = _sceneObject.FindById<ControlNode>("PRASButton");
            _button = _sceneObject.FindById<ControlNode>("Button");
            _outCardSound = _sceneObject.FindById<ControlNode>("OutCardSound");
            _introSound = _sceneObject.FindById<ControlNode>("IntroSound");
            _ohYeahSound = _sceneObject.FindById<ControlNode>("OhYeahSound");
            _shineOnSound = _sceneObject.FindById<ControlNode>("ShineOnSound");
            _wowSound = _sceneObject.FindById<ControlNode>("WowSound");
            _showPackSound = _sceneObject.FindById<ControlNode>("ShowPackSound");
            _openPackSound = _sceneObject.FindById<ControlNode>("OpenPackSound");
            _cardSlider = _sceneObject.FindById<ControlNode>("CardSlider");
            _getCardSound = _sceneObject.FindById<ControlNode>("GetCardSound");
            _wowRibbon_1 = _headLine.FindById<RenderTargetNode>("WowRibbon_1");
            _titleAnim = _headLine.FindById<RenderTargetNode>("TitleAnim");
            _ribbon = _headLine.FindById<RenderTargetNode>("Ribbon");
            _ohYeahTitle = _headLine.FindById<RenderTargetNode>("OhYeahTitle");
            _lucysPackBtn = _lucyPack.FindById<ButtonNode>("LucysPackBtn");
            _ckx_share = _button.FindById<CheckBoxNode>("ckx_share");
            _checkboxText_shareWithFriends = _button.FindById<BitmapTextNode>("checkboxText_shareWithFriends");
            _checkBtn = _button.FindById<ButtonNode>("CheckBtn");
            _packOfCardsTxt_texts = _wowRibbon_1.FindById<RenderStatesNode>("packOfCardsTxt_texts");
            _numberOfCardsTxt = _ribbon.FindById<RenderStatesNode>("numberOfCardsTxt");
            _card = _lucysPackBtn.FindById<ContainerNode>("card");
            _btnText_checkItOut = _checkBtn.FindById<BitmapTextNode>("btnText_checkItOut");
            _packOfCardsTxt = _packOfCardsTxt_texts.FindById<BitmapTextNode>("packOfCardsTxt");
            // The id numberOfCardsTxt is used twice, once for the states node and once for the
            // text node inside it. The lookup is scoped to that parent, so it returns the inner
            // text node.
            _numberOfCardsTxtnumberOfCardsTxt = _numberOfCardsTxt.FindById<BitmapTextNode>("numberOfCardsTxt");
            _cardContainer = _card.FindById<ContainerNode>("CardContainer");
            // Both parents contain a child with the id texts, and each lookup is scoped to its own
            // parent to tell them apart.
            _packOfCardsTxt_textstexts = _packOfCardsTxt_texts.FindById<ContainerNode>("texts");
            _numberOfCardsTxttexts = _numberOfCardsTxt.FindById<ContainerNode>("texts");
            _packOfCardsTxt_recivedAcePack = _packOfCardsTxt_textstexts.FindById<BitmapTextNode>("packOfCardsTxt_recivedAcePack");
            _packOfCardsTxt_stringAppearanceWow = _packOfCardsTxt_textstexts.FindById<BitmapTextNode>("packOfCardsTxt_stringAppearanceWow");
            _packOfCardsTxt_stringAppearanceWowBigRibbon = _packOfCardsTxt_textstexts.FindById<BitmapTextNode>("packOfCardsTxt_stringAppearanceWowBigRibbon");
            _numberOfCardsTxt_receivedCards = _numberOfCardsTxttexts.FindById<BitmapTextNode>("numberOfCardsTxt_receivedCards");
            _numberOfCardsTxt_cardAddedToAlbum = _numberOfCardsTxttexts.FindById<BitmapTextNode>("numberOfCardsTxt_cardAddedToAlbum");

            base.InitializeComponents();
        }

        /// <summary>
        /// Each property reads the visible text of one label in the scene, so it needs
        /// InitializeComponents to have found that label.
        /// </summary>
        public string PackOfCardsTxtRecivedAcePackText => _packOfCardsTxt_recivedAcePack.GetVisualText();

        public string PackOfCardsTxtStringAppearanceWowText => _packOfCardsTxt_stringAppearanceWow.GetVisualText();

        public string PackOfCardsTxtStringAppearanceWowBigRibbonText => _packOfCardsTxt_stringAppearanceWowBigRibbon.GetVisualText();

        public string NumberOfCardsTxtReceivedCardsText => _numberOfCardsTxt_receivedCards.GetVisualText();

        public string NumberOfCardsTxtCardAddedToAlbumText => _numberOfCardsTxt_cardAddedToAlbum.GetVisualText();

        #endregion
    }
}
