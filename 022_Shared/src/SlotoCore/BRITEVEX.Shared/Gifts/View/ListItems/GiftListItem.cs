/*
 * Binds one row of a scrollable gifts list to either a gift from a friend or a friend-invite
 * entry. It picks which buttons, texts and avatar the row shows by posting named state-machine
 * events to scene nodes. Construction looks up every child node in InitializeComponents, wires the
 * button clicks and sets fixed button captions. Each SetData overload then hides leftover overlay
 * avatars, stores its model and posts one ButtonsContainer event chosen from the model's state.
 * Button clicks go back through FireProcess to the model passed to the latest matching SetData
 * call, with a role or state value. The remaining public methods each post one fixed event name to
 * one node.
 */
#region Imports

using System;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Graphics.Effects;
using Effect = Evtero.Graphics.Effect;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model.ListItems;
using BRITEVEX.TextResources;
using BRITEVEX.CommonViews.Scroll;

#endregion

namespace BRITEVEX.Shared.Gifts.View.ListItems
{
    /// <summary>
    /// The attribute binds the class to its scene resource; the ids searched in
    /// InitializeComponents refer to nodes of this scene.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/sceneFriendsGiftItem.object", ScreenConstructor.SharedCM)]
    public class GiftListItem : ScrollItemNode, IDataView<GiftItemModel>, IDataView<InviteFriendItemModel>
    {
        /// <summary>
        /// Cap on the friend's name in the invite row; longer names are cut to their first 13
        /// characters before the invite prefix is added.
        /// </summary>
        private const int MaxFriendNameLength = 13;
        /// <summary>
        /// Child of _userAva that loads the avatar picture from a URL; the constructor creates it
        /// with the mask-and-glow effect, and its Loaded event drives _defaultIcon.
        /// </summary>
        private readonly WebImageNode _webImageControl;
        /// <summary>
        /// Model from the latest invite SetData call, read by the invite and no-thanks handlers;
        /// neither SetData overload clears the other overload's model field.
        /// </summary>
        private InviteFriendItemModel _inviteFriendModel;
        /// <summary>
        /// Model from the latest gift SetData call, read by the collect, gift-back and
        /// collect-and-gift-back handlers.
        /// </summary>
        private GiftItemModel _giftModel;

        #region Conroll Fields
        // ReSharper disable NotNullMemberIsNotInitialized
        public ControlNode _promotion;
        public ControlNode _slotoBattlesAva;
        public ControlNode _compensationAva;
        public ControlNode _dailyChallengesAva;
        public ControlNode _auctionAva;
        public ControlNode _gemsGiftAva;
        public ControlNode _gameManiaAva;
        public ControlNode _bonusManiaAva;
        public ControlNode _bonusManiaRoyalFlip;
        public ControlNode _wildCardAva;
        public ControlNode _pachinkoAva;
        public ControlNode _ballinkoHeatAva;
        public ControlNode _silverLionTapGameAva;
        public ControlNode _cardPackAva;
        public ControlNode _promotionAva;
        public WidgetNode _userAva;
        public ControlNode _lucyAva;
        public ControlNode _mole_ava;
        public ControlNode _slotoBoss_ava;
        public ControlNode _rubyVsPearl_ava;
        public ControlNode _slotoCash;
        public ControlNode _starDiceBooster;
        public ControlNode _coinsMini;
        public ControlNode _buttonsContainer;
        public ControlNode _stampCardAva;
        public ControlNode _cashbackIcon;
        public ControlNode _goldenBonusIcon;
        public ControlNode _lottoBonusPremium;
        public ControlNode _clanIndication;
        public ControlNode _triviaManiaIcon;
        public ControlNode _sCBingoIcon;
        public ControlNode _goFourIt;
        public ControlNode _leprechaunAva;
        public ControlNode _rafflesIndication;
        public ControlNode _tournamaniaPrizeIcon;
        public ControlNode _genericRecoveryBonusIcon;
        public ControlNode _defaultIcon;
        public ButtonNode _giftBackBtn;
        public BitmapTextNode _collectedTxt;
        public BitmapTextNode _giftLabel;
        public TtfTextNode _nameText;
        public ButtonNode _collectBtn;
        public BitmapTextNode _giftedBackTxt;
        public ButtonNode _collectAndGiftBackBtn;
        public ButtonNode _collectLeftBtn;
        public ButtonNode _inviteFriendBtn;
        public ButtonNode _noThanksBtn;
        public BitmapTextNode _inviteTxt;
        public ButtonNode _yellowCollectAndGiftBackBtn;
        public ButtonNode _yellowCollectBtn;
        public ControlNode _giftLabelContainer;
        public MultilineTtfTextNode _rafflesValue;
        public TtfTextNode _rafflesTitle;
        public ControlNode _tournamaniaLabelContainer;
        public ButtonNode _collectVideoBtn;
        public BitmapTextNode _messageTxt;
        public MultilineBitmapTextNode _giftLabelMultiline;
        public TtfTextNode _nameTextDynamic;
        public BitmapTextNode _tournamaniaPrizeTitle;
        public MultilineBitmapTextNode _tournamaniaPrizeValue;
        public BitmapTextNode _giftBackBtnBtnName;
        public BitmapTextNode _collectBtnBtnName;
        public BitmapTextNode _collectAndGiftBackBtnBtnName;
        public BitmapTextNode _collectLeftBtnBtnName;
        public BitmapTextNode _inviteFriendBtnBtnName;
        public BitmapTextNode _noThanksBtnBtnName;
        public BitmapTextNode _yellowCollectAndGiftBackBtnBtnName;
        public BitmapTextNode _yellowCollectBtnBtnName;
        // ReSharper restore NotNullMemberIsNotInitialized

        #endregion
        #region .ctor
        public GiftListItem(AbstractNode rootNode, WebImageLoader webImageLoader, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // The body dereferences _userAva and the button fields, so InitializeComponents must
            // already have assigned them by the time the base constructor returns. The
            // mask-and-glow effect is built from the content manager and set on the web image, so
            // every loaded picture is drawn through it.
            Effect maskGlowEffect = MvcUtils.CreateMaskAndGlowEffect(ContentManager, rootNode.Game);
            _webImageControl = new WebImageNode(rootNode.Game, webImageLoader, true);
            _webImageControl.RenderStates.Effect = maskGlowEffect;
            _webImageControl.Loaded += WebImageControlOnLoaded;
            // The avatar image becomes a child of _userAva, whose bounding rectangle later sets
            // the requested avatar size in the gift SetData.
            _userAva.AddChild(_webImageControl);

            // These captions stay fixed for the life of the row; only _yellowCollectBtnBtnName is
            // written later, in the MysteryGift branches of the gift SetData.
            _collectBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
            _collectLeftBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
            _giftBackBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_GiftBack;
            _collectAndGiftBackBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_CollectAndGiftBack;
            _yellowCollectAndGiftBackBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_CollectAndGiftBack;

            // Three buttons share the collect handler and two share the collect-and-gift-back
            // handler, so the visual variant on screen does not change the role sent to the model.
            _collectBtn.Clicked += CollectButtonClicked;
            _collectLeftBtn.Clicked += CollectButtonClicked;
            _giftBackBtn.Clicked += GiftBackButtonClicked;
            _collectAndGiftBackBtn.Clicked += CollectAndGiftBackButtonClicked;
            _inviteFriendBtn.Clicked += InviteFriendButtonClicked;
            _noThanksBtn.Clicked += NoThanksButtonClicked;
            _yellowCollectAndGiftBackBtn.Clicked += CollectAndGiftBackButtonClicked;
            _yellowCollectBtn.Clicked += CollectButtonClicked;
        }

        /// <summary>
        /// Runs when an avatar load finishes: on success the default icon is hidden behind the
        /// loaded picture, on failure it stays shown. SetData unhides it before each new URL, so it
        /// is also shown while the picture loads.
        /// </summary>
        private void WebImageControlOnLoaded(bool isSuccess)
        {
            _defaultIcon.Hidden = isSuccess;
        }

        /// <summary>
        /// Reports the GiftBack role to the gift model through FireProcess; nothing in the view
        /// changes here.
        /// </summary>
        private void GiftBackButtonClicked()
        {
            _giftModel.FireProcess(GiftButtonRole.GiftBack);
        }

        /// <summary>
        /// Shared by _collectBtn, _collectLeftBtn and _yellowCollectBtn.
        /// </summary>
        private void CollectButtonClicked()
        {
            _giftModel.FireProcess(GiftButtonRole.Collect);
        }
        #endregion

        /// <summary>
        /// Fills the row for a friend's gift. It first resets the overlays and the gifted-back
        /// caption so nothing from an earlier call survives, then picks the button layout from
        /// CollectedState and SendState, and finally sets the name, gift label and avatar URL.
        /// </summary>
        public void SetData(GiftItemModel model, int tag)
        {
            // The default icon is shown again until the new avatar's Loaded callback reports
            // success.
            _defaultIcon.Hidden = false;
            _lucyAva.Visible = _promotionAva.Visible = _compensationAva.Visible = _genericRecoveryBonusIcon.Visible = false;
            _userAva.Visible = true;
            // Restored on each call because the NotCollected, Disabled, MysteryGift branch below
            // blanks it; without this reset a later gift shown in the same row would keep the
            // blank caption.
            _giftedBackTxt.TextLineRenderer.Text = AppResources.Popup_line_GiftedBack;
            _stampCardAva.Visible = false;
            _gemsGiftAva.Visible = false;
            _leprechaunAva.Visible = false;
            _gameManiaAva.Visible = false;
            _bonusManiaAva.Visible = false;
            _cardPackAva.Visible = false;
            _goFourIt.Visible = false;
            _wildCardAva.Visible = false;
            _mole_ava.Visible = false;
            _slotoBoss_ava.Visible = false;
            _rubyVsPearl_ava.Visible = false;
            _slotoCash.Visible = false;
            _silverLionTapGameAva.Visible = false;
            _bonusManiaRoyalFlip.Visible = false;

            // Stored before the layout switch. An unsupported CollectedState throws below after
            // this assignment, which leaves the name, label and avatar from the previous call.
            _giftModel = model;

            // The outer state says whether the gift is collected and the inner SendState whether a
            // gift back is open or done. MysteryGift coupons get their own yellow or alternate
            // layouts in several of these cells.
            switch (_giftModel.CollectedState)
            {
                case FriendGiftCollectState.NotCollected:
                    switch (_giftModel.SendState)
                    {
                        case FriendGiftSendState.Disabled:
                            // Example: a MysteryGift with sending disabled shows the yellow
                            // collect layout, captions its button Collect and blanks the
                            // gifted-back line; any other coupon shows only a collect button.
                            if (_giftModel.CouponType.Equals(CouponKind.MysteryGift))
                            {
                                ButtonsContainer_ShowYellowCollectGiftedBack();
                                _yellowCollectBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
                                _giftedBackTxt.TextLineRenderer.Text = string.Empty;
                            }
                            else
                            {
                                ButtonsContainer_ShowCollectOnly();
                            }
                            break;
                        // With a gift back still open, MysteryGift gets its own
                        // collect-and-gift-back layout and all other coupons get the regular pair
                        // of buttons.
                        case FriendGiftSendState.NotSent:
                            if (_giftModel.CouponType.Equals(CouponKind.MysteryGift))
                            {
                                ButtonsContainer_ShowMysteryGiftCollectAndGiftBack();
                            }
                            else
                            {
                                ButtonsContainer_ShowCollectAndGiftBackButtons();
                            }
                            break;
                        // SentToday and SentNow are handled alike. MysteryGift gets the yellow
                        // collect layout with the Collect caption but keeps the gifted-back text;
                        // other coupons get ShowGiftBack.
                        case FriendGiftSendState.SentToday:
                        case FriendGiftSendState.SentNow:
                            if (_giftModel.CouponType.Equals(CouponKind.MysteryGift))
                            {
                                ButtonsContainer_ShowYellowCollectGiftedBack();
                                _yellowCollectBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
                            }
                            else
                            {
                                ButtonsContainer_ShowGiftBack();
                            }
                            break;
                        // Any other SendState, such as SendingFailed, falls to
                        // ShowLucyCollectButton while the gift is uncollected.
                        default:
                            ButtonsContainer_ShowLucyCollectButton();
                            break;
                    }
                    break;
                case FriendGiftCollectState.Collected:
                   switch (_giftModel.SendState)
                    {
                        // Once collected, NotSent and SendingFailed share one layout.
                        case FriendGiftSendState.NotSent:
                        case FriendGiftSendState.SendingFailed:
                            ButtonsContainer_ShowGiftBackAndCollectedText();
                            break;
                        case FriendGiftSendState.Disabled:
                            // MysteryGift with sending disabled gets ShowLucyCollectedText; every
                            // other collected combination, including SentToday and SentNow through
                            // the default case, uses ShowGiftBackAndCollectText.
                            if (_giftModel.CouponType.Equals(CouponKind.MysteryGift))
                            {
                                ButtonsContainer_ShowLucyCollectedText();
                            }
                            else
                            {
                                ButtonsContainer_ShowGiftBackAndCollectText();
                            }
                            break;
                        default:
                            ButtonsContainer_ShowGiftBackAndCollectText();
                            break;
                    }
                    break;
                default:
                    // Only the two known collect states are handled; any other value throws
                    // NotSupportedException before the name, label or avatar are updated.
                    throw new NotSupportedException();
            }

            // The raw sender name goes to SetTrimmedText; unlike the invite row, no fixed
            // character cap is applied first.
            _nameText.SetTrimmedText(model.SenderName);

            // The gift label depends only on CouponType; coupon kinds other than these four leave
            // _giftLabel with whatever text it already had.
            if (model.CouponType.Equals(CouponKind.FreeCoins))
            {
                // The coin amount is formatted with ToCommaSeparatedString before it is placed
                // into the resource format string.
                _giftLabel.TextLineRenderer.Text = string.Format(AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins,
                                                                 model.CoinsAmount.ToCommaSeparatedString());
            }
            else if (model.CouponType.Equals(CouponKind.FreeSpins5))
            {
                // The spin count is a literal for each coupon kind: FreeSpins5 passes 5 and
                // FreeSpins10 passes 10 into the same format string.
                _giftLabel.TextLineRenderer.Text = string.Format(
                    AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins, 5);
            }
            else if (model.CouponType.Equals(CouponKind.FreeSpins10))
            {
                _giftLabel.TextLineRenderer.Text = string.Format(
                    AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins, 10);
            }
            else if (model.CouponType.Equals(CouponKind.MysteryGift))
            {
                _giftLabel.TextLineRenderer.Text = AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouMysteryGift;
            }

            // The avatar URI is built for the current size of _userAva, read from its bounding
            // rectangle, so the requested picture matches the slot it is drawn into. Setting Url
            // starts the load that later raises Loaded.
            Size itemSize = new Size();
            _userAva.BoundingRect.ToSize(ref itemSize);
            _webImageControl.Url = model.GetAvatarUri(itemSize);
        }

        /// <summary>
        /// Fills the same row for an invite entry. It resets the overlays, stores the model and
        /// posts the invited or not-yet-invited layout, then sets the prefixed name, a fixed label
        /// and the picture URL.
        /// </summary>
        public void SetData(InviteFriendItemModel model, int tag)
        {
            _nameText.Text = string.Empty;
            _defaultIcon.Hidden = false;
            _lucyAva.Visible = _promotionAva.Visible = _compensationAva.Visible = _genericRecoveryBonusIcon.Visible = false;
            _userAva.Visible = true;
            _stampCardAva.Visible = false;
            _gameManiaAva.Visible = false;
            _bonusManiaAva.Visible = false;
            _cardPackAva.Visible = false;
            _goFourIt.Visible = false;
            _wildCardAva.Visible = false;
            _mole_ava.Visible = false;
            _slotoBoss_ava.Visible = false;
            _rubyVsPearl_ava.Visible = false;
            _slotoCash.Visible = false;
            _silverLionTapGameAva.Visible = false;
            _bonusManiaRoyalFlip.Visible = false;
            _inviteFriendModel = model;

            // Only the Invited state shows ShowInviteWasSent; any other state, including Declined,
            // shows the invite button again.
            if (model.GetState() == InviteFriendState.Invited)
            {
                ButtonsContainer_ShowInviteWasSent();
            }
            else
            {
                ButtonsContainer_ShowInviteFriendsButton();
            }

            // Example: a 20-character friend name is cut to its first 13 characters, while a name
            // of 13 or fewer stays whole; the result is appended to the Popups_GCP_Invite_ prefix.
            _nameText.SetTrimmedText(AppResources.Popups_GCP_Invite_ +
                (model.FriendName.Length > MaxFriendNameLength ? model.FriendName.Substring(0, MaxFriendNameLength) : model.FriendName));
            // The same fixed label is used for every invite row.
            _giftLabel.TextLineRenderer.Text = AppResources.Popups_GCP_to_get_more_coins_gift;
            // The picture URL is taken from the model as it is, without the size-based URI built
            // for gifts.
            _webImageControl.Url = model.PictureUrl;
        }

        /// <summary>
        /// Reports Invited to the invite model through FireProcess; this handler does not post
        /// ShowInviteWasSent itself.
        /// </summary>
        private void InviteFriendButtonClicked()
        {
            _inviteFriendModel.FireProcess(InviteFriendState.Invited);
        }

        /// <summary>
        /// Reports Declined to the invite model through FireProcess.
        /// </summary>
        private void NoThanksButtonClicked()
        {
            _inviteFriendModel.FireProcess(InviteFriendState.Declined);
        }

        /// <summary>
        /// Shared by _collectAndGiftBackBtn and _yellowCollectAndGiftBackBtn; both send
        /// CollectAndGiftBack for the current gift.
        /// </summary>
        private void CollectAndGiftBackButtonClicked()
        {
            _giftModel.FireProcess(GiftButtonRole.CollectAndGiftBack);
        }

        /// <summary>
        /// Resolves every node field by id. Top-level nodes are searched from _sceneObject and
        /// nested ones inside their parent, so each parent must be assigned first: _userAva before
        /// _defaultIcon, _buttonsContainer before its buttons and texts, the label containers
        /// before their texts, and each button before its caption.
        /// </summary>
        protected override void InitializeComponents()
        {
            _promotion = _sceneObject.FindById<ControlNode>("Promotion");
            _slotoBattlesAva = _sceneObject.FindById<ControlNode>("SlotoBattlesAva");
            _compensationAva = _sceneObject.FindById<ControlNode>("CompensationAva");
            _dailyChallengesAva = _sceneObject.FindById<ControlNode>("DailyChallengesAva");
            _auctionAva = _sceneObject.FindById<ControlNode>("AuctionAva");
            _gemsGiftAva = _sceneObject.FindById<ControlNode>("GemsGiftAva");
            _gameManiaAva = _sceneObject.FindById<ControlNode>("GameManiaAva");
            _bonusManiaAva = _sceneObject.FindById<ControlNode>("BonusManiaAva");
            _bonusManiaRoyalFlip = _sceneObject.FindById<ControlNode>("BonusManiaRoyalFlip");
            _wildCardAva = _sceneObject.FindById<ControlNode>("WildCardAva");
            _pachinkoAva = _sceneObject.FindById<ControlNode>("PachinkoAva");
            _ballinkoHeatAva = _sceneObject.FindById<ControlNode>("BallinkoHeatAva");
            _silverLionTapGameAva = _sceneObject.FindById<ControlNode>("SilverLionTapGameAva");
            _cardPackAva = _sceneObject.FindById<ControlNode>("CardPackAva");
            _promotionAva = _sceneObject.FindById<ControlNode>("PromotionAva");
            _userAva = _sceneObject.FindById<WidgetNode>("UserAva");
            _lucyAva = _sceneObject.FindById<ControlNode>("LucyAva");
            _mole_ava = _sceneObject.FindById<ControlNode>("mole_ava");
            _slotoBoss_ava = _sceneObject.FindById<ControlNode>("SlotoBoss_ava");
            _rubyVsPearl_ava = _sceneObject.FindById<ControlNode>("rubyVsPearl_ava");
            _slotoCash = _sceneObject.FindById<ControlNode>("slotoCash");
            _starDiceBooster = _sceneObject.FindById<ControlNode>("StarDiceBooster");
            _coinsMini = _sceneObject.FindById<ControlNode>("CoinsMini");
            _buttonsContainer = _sceneObject.FindById<ControlNode>("ButtonsContainer");
            _stampCardAva = _sceneObject.FindById<ControlNode>("stampCardAva");
            _cashbackIcon = _sceneObject.FindById<ControlNode>("CashbackIcon");
            _goldenBonusIcon = _sceneObject.FindById<ControlNode>("GoldenBonusIcon");
            _lottoBonusPremium = _sceneObject.FindById<ControlNode>("LottoBonusPremium");
            _clanIndication = _sceneObject.FindById<ControlNode>("ClanIndication");
            _triviaManiaIcon = _sceneObject.FindById<ControlNode>("TriviaManiaIcon");
            _sCBingoIcon = _sceneObject.FindById<ControlNode>("SCBingoIcon");
            _goFourIt = _sceneObject.FindById<ControlNode>("goFourIt");
            _leprechaunAva = _sceneObject.FindById<ControlNode>("LeprechaunAva");
            _rafflesIndication = _sceneObject.FindById<ControlNode>("RafflesIndication");
            _tournamaniaPrizeIcon = _sceneObject.FindById<ControlNode>("TournamaniaPrizeIcon");
            _genericRecoveryBonusIcon = _sceneObject.FindById<ControlNode>("GenericRecoveryBonusIcon");
            // Searched inside _userAva, not in the whole scene.
            _defaultIcon = _userAva.FindById<ControlNode>("DefaultIcon");
            _giftBackBtn = _buttonsContainer.FindById<ButtonNode>("GiftBackBtn");
            _collectedTxt = _buttonsContainer.FindById<BitmapTextNode>("CollectedTxt");
            _giftLabel = _buttonsContainer.FindById<BitmapTextNode>("GiftLabel");
            _nameText = _buttonsContainer.FindById<TtfTextNode>("NameText");
            _collectBtn = _buttonsContainer.FindById<ButtonNode>("CollectBtn");
            _giftedBackTxt = _buttonsContainer.FindById<BitmapTextNode>("GiftedBackTxt");
            _collectAndGiftBackBtn = _buttonsContainer.FindById<ButtonNode>("CollectAndGiftBackBtn");
            _collectLeftBtn = _buttonsContainer.FindById<ButtonNode>("CollectLeftBtn");
            _inviteFriendBtn = _buttonsContainer.FindById<ButtonNode>("InviteFriendBtn");
            _noThanksBtn = _buttonsContainer.FindById<ButtonNode>("NoThanksBtn");
            _inviteTxt = _buttonsContainer.FindById<BitmapTextNode>("InviteTxt");
            _yellowCollectAndGiftBackBtn = _buttonsContainer.FindById<ButtonNode>("YellowCollectAndGiftBackBtn");
            _yellowCollectBtn = _buttonsContainer.FindById<ButtonNode>("YellowCollectBtn");
            _giftLabelContainer = _buttonsContainer.FindById<ControlNode>("GiftLabelContainer");
            _rafflesValue = _buttonsContainer.FindById<MultilineTtfTextNode>("RafflesValue");
            _rafflesTitle = _buttonsContainer.FindById<TtfTextNode>("RafflesTitle");
            _tournamaniaLabelContainer = _buttonsContainer.FindById<ControlNode>("TournamaniaLabelContainer");
            _collectVideoBtn = _buttonsContainer.FindById<ButtonNode>("CollectVideoBtn");
            _messageTxt = _buttonsContainer.FindById<BitmapTextNode>("MessageTxt");
            // These two texts and the two tournament texts below are searched inside their own
            // label containers.
            _giftLabelMultiline = _giftLabelContainer.FindById<MultilineBitmapTextNode>("GiftLabelMultiline");
            _nameTextDynamic = _giftLabelContainer.FindById<TtfTextNode>("NameTextDynamic");
            _tournamaniaPrizeTitle = _tournamaniaLabelContainer.FindById<BitmapTextNode>("TournamaniaPrizeTitle");
            _tournamaniaPrizeValue = _tournamaniaLabelContainer.FindById<MultilineBitmapTextNode>("TournamaniaPrizeValue");
            // Every button names its caption BtnName, so each caption is looked up inside its own
            // button to get the right node.
            _giftBackBtnBtnName = _giftBackBtn.FindById<BitmapTextNode>("BtnName");
            _collectBtnBtnName = _collectBtn.FindById<BitmapTextNode>("BtnName");
            _collectAndGiftBackBtnBtnName = _collectAndGiftBackBtn.FindById<BitmapTextNode>("BtnName");
            _collectLeftBtnBtnName = _collectLeftBtn.FindById<BitmapTextNode>("BtnName");
            _inviteFriendBtnBtnName = _inviteFriendBtn.FindById<BitmapTextNode>("BtnName");
            _noThanksBtnBtnName = _noThanksBtn.FindById<BitmapTextNode>("BtnName");
            _yellowCollectAndGiftBackBtnBtnName = _yellowCollectAndGiftBackBtn.FindById<BitmapTextNode>("BtnName");
            _yellowCollectBtnBtnName = _yellowCollectBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }

        /// <summary>
        /// Each wrapper below posts one fixed event name to one node's state machine. The strings
        /// are sent exactly as written, so an event renamed in the scene needs the same change
        /// here.
        /// </summary>
        public void Promotion_Default()
        {
            _promotion.PostStateMachineEvent(@"default");
        }

        public void Promotion_ShowMysteryGift()
        {
            _promotion.PostStateMachineEvent(@"ShowMysteryGift");
        }

        public void SlotoBattlesAva_Default()
        {
            _slotoBattlesAva.PostStateMachineEvent(@"default");
        }

        public void SlotoBattlesAva_ShowSlotoBattlesAva()
        {
            _slotoBattlesAva.PostStateMachineEvent(@"ShowSlotoBattlesAva");
        }

        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.PostStateMachineEvent(@"ShowManIcon");
        }

        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.PostStateMachineEvent(@"ShowWomanIcon");
        }

        /// <summary>
        /// ButtonsContainer events switch the whole button and caption layout of the row. Each
        /// SetData call posts exactly one of them, chosen by the model state, with no reset event
        /// posted before it.
        /// </summary>
        public void ButtonsContainer_ShowGiftBackAndCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowGiftBackAndCollectedText");
        }

        public void ButtonsContainer_ShowGiftBack()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowGiftBack");
        }

        public void ButtonsContainer_ShowGiftBackAndCollectText()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowGiftBackAndCollectText");
        }

        public void ButtonsContainer_ShowLucyCollectButton()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowLucyCollectButton");
        }

        public void ButtonsContainer_ShowLucyCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowLucyCollectedText");
        }

        public void ButtonsContainer_ShowCollectAndGiftBackButtons()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowCollectAndGiftBackButtons");
        }

        public void ButtonsContainer_ShowInviteFriendsButton()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowInviteFriendsButton");
        }

        public void ButtonsContainer_ShowInviteWasSent()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowInviteWasSent");
        }

        public void ButtonsContainer_ShowMysteryGiftCollectAndGiftBack()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowMysteryGiftCollectAndGiftBack");
        }

        public void ButtonsContainer_ShowCollectOnly()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowCollectOnly");
        }

        public void ButtonsContainer_ShowYellowCollectGiftedBack()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowYellowCollectGiftedBack");
        }

        public void ButtonsContainer_ShowDynamic()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowDynamic");
        }

        /// <summary>
        /// Several layouts come in pairs, one before and one after collecting, such as ShowRaffles
        /// and ShowRafflesCollected.
        /// </summary>
        public void ButtonsContainer_ShowRaffles()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowRaffles");
        }

        public void ButtonsContainer_ShowRafflesCollected()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowRafflesCollected");
        }

        public void ButtonsContainer_ShowLucyCollectedTextDynamic()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowLucyCollectedTextDynamic");
        }

        public void ButtonsContainer_ShowSlotoBattlesCollectButton()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowSlotoBattlesCollectButton");
        }

        public void ButtonsContainer_ShowSlotoBattlesCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowSlotoBattlesCollectedText");
        }

        public void ButtonsContainer_ShowTournamaniaPrize()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowTournamaniaPrize");
        }

        public void ButtonsContainer_ShowTournamaniaPrizeCollected()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowTournamaniaPrizeCollected");
        }

        public void ButtonsContainer_ShowGenericRecoveryBonus()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowGenericRecoveryBonus");
        }

        public void ButtonsContainer_ShowGenericRecoveryBonusCollected()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowGenericRecoveryBonusCollected");
        }

        public void ButtonsContainer_ShowRewardedVideoBonus()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowRewardedVideoBonus");
        }

        public void ButtonsContainer_ShowRewardedVideoBonusCollected()
        {
            _buttonsContainer.PostStateMachineEvent(@"ShowRewardedVideoBonusCollected");
        }

        /// <summary>
        /// Each button has three wrappers, noSoundHover, yesSoundHover and up, all posted to the
        /// button's own state machine rather than to _buttonsContainer.
        /// </summary>
        public void GiftBackBtn_NoSoundHover()
        {
            _giftBackBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void GiftBackBtn_YesSoundHover()
        {
            _giftBackBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void GiftBackBtn_Up()
        {
            _giftBackBtn.PostStateMachineEvent(@"up");
        }

        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent(@"up");
        }

        public void CollectAndGiftBackBtn_NoSoundHover()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void CollectAndGiftBackBtn_YesSoundHover()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void CollectAndGiftBackBtn_Up()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent(@"up");
        }

        public void CollectLeftBtn_NoSoundHover()
        {
            _collectLeftBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void CollectLeftBtn_YesSoundHover()
        {
            _collectLeftBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void CollectLeftBtn_Up()
        {
            _collectLeftBtn.PostStateMachineEvent(@"up");
        }

        public void InviteFriendBtn_NoSoundHover()
        {
            _inviteFriendBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void InviteFriendBtn_YesSoundHover()
        {
            _inviteFriendBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void InviteFriendBtn_Up()
        {
            _inviteFriendBtn.PostStateMachineEvent(@"up");
        }

        public void NoThanksBtn_NoSoundHover()
        {
            _noThanksBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void NoThanksBtn_YesSoundHover()
        {
            _noThanksBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void NoThanksBtn_Up()
        {
            _noThanksBtn.PostStateMachineEvent(@"up");
        }

        public void YellowCollectAndGiftBackBtn_NoSoundHover()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void YellowCollectAndGiftBackBtn_YesSoundHover()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void YellowCollectAndGiftBackBtn_Up()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent(@"up");
        }

        public void YellowCollectBtn_NoSoundHover()
        {
            _yellowCollectBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void YellowCollectBtn_YesSoundHover()
        {
            _yellowCollectBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void YellowCollectBtn_Up()
        {
            _yellowCollectBtn.PostStateMachineEvent(@"up");
        }

        /// <summary>
        /// Switches _giftLabelContainer between showOneLine and showMultiline; the container holds
        /// _giftLabelMultiline and _nameTextDynamic, which InitializeComponents finds inside it.
        /// </summary>
        public void GiftLabelContainer_ShowOneLine()
        {
            _giftLabelContainer.PostStateMachineEvent(@"showOneLine");
        }

        public void GiftLabelContainer_ShowMultiline()
        {
            _giftLabelContainer.PostStateMachineEvent(@"showMultiline");
        }

        /// <summary>
        /// Same pattern for the tournament label container, whose title and value nodes are found
        /// inside it; here the second state is named showTwoLines.
        /// </summary>
        public void TournamaniaLabelContainer_ShowOneLine()
        {
            _tournamaniaLabelContainer.PostStateMachineEvent(@"showOneLine");
        }

        public void TournamaniaLabelContainer_ShowTwoLines()
        {
            _tournamaniaLabelContainer.PostStateMachineEvent(@"showTwoLines");
        }

        public void CollectVideoBtn_NoSoundHover()
        {
            _collectVideoBtn.PostStateMachineEvent(@"noSoundHover");
        }

        public void CollectVideoBtn_YesSoundHover()
        {
            _collectVideoBtn.PostStateMachineEvent(@"yesSoundHover");
        }

        public void CollectVideoBtn_Up()
        {
            _collectVideoBtn.PostStateMachineEvent(@"up");
        }

        /// <summary>
        /// _cashbackIcon takes a default event plus six named variants, and each call posts just
        /// one of them.
        /// </summary>
        public void CashbackIcon_Default()
        {
            _cashbackIcon.PostStateMachineEvent(@"default");
        }

        public void CashbackIcon_ShowPaybackBasic()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowPaybackBasic");
        }

        public void CashbackIcon_ShowPaybackPlus()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowPaybackPlus");
        }

        public void CashbackIcon_ShowPaybackDeluxe()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowPaybackDeluxe");
        }

        public void CashbackIcon_ShowCashbackRegular()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowCashbackRegular");
        }

        public void CashbackIcon_ShowCashbackPrasInClub()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowCashbackPrasInClub");
        }

        public void CashbackIcon_ShowCashbackPras()
        {
            _cashbackIcon.PostStateMachineEvent(@"ShowCashbackPras");
        }

        /// <summary>
        /// The show and hide pairs spell their events differently: GoldenBonusIcon, TriviaManiaIcon
        /// and SCBingoIcon post Show with a capital letter and hide in lower case, while
        /// LottoBonusPremium posts show.
        /// </summary>
        public void GoldenBonusIcon_Hide()
        {
            _goldenBonusIcon.PostStateMachineEvent(@"hide");
        }

        public void GoldenBonusIcon_Show()
        {
            _goldenBonusIcon.PostStateMachineEvent(@"Show");
        }

        public void LottoBonusPremium_Hide()
        {
            _lottoBonusPremium.PostStateMachineEvent(@"hide");
        }

        public void LottoBonusPremium_Show()
        {
            _lottoBonusPremium.PostStateMachineEvent(@"show");
        }

        /// <summary>
        /// ClanIndication uses hideIndication and showIndication rather than plain hide and show.
        /// </summary>
        public void ClanIndication_HideIndication()
        {
            _clanIndication.PostStateMachineEvent(@"hideIndication");
        }

        public void ClanIndication_ShowIndication()
        {
            _clanIndication.PostStateMachineEvent(@"showIndication");
        }

        public void TriviaManiaIcon_Hide()
        {
            _triviaManiaIcon.PostStateMachineEvent(@"hide");
        }

        public void TriviaManiaIcon_Show()
        {
            _triviaManiaIcon.PostStateMachineEvent(@"Show");
        }

        public void SCBingoIcon_Hide()
        {
            _sCBingoIcon.PostStateMachineEvent(@"hide");
        }

        public void SCBingoIcon_Show()
        {
            _sCBingoIcon.PostStateMachineEvent(@"Show");
        }

        /// <summary>
        /// RafflesIndication switches between default and ShowRaffles.
        /// </summary>
        public void RafflesIndication_Default()
        {
            _rafflesIndication.PostStateMachineEvent(@"default");
        }

        public void RafflesIndication_ShowRaffles()
        {
            _rafflesIndication.PostStateMachineEvent(@"ShowRaffles");
        }

        /// <summary>
        /// _tournamaniaPrizeIcon takes five events: hide, default, ace, coins and aceCoins.
        /// </summary>
        public void TournamaniaPrizeIcon_Hide()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent(@"hide");
        }

        public void TournamaniaPrizeIcon_Default()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent(@"default");
        }

        public void TournamaniaPrizeIcon_Ace()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent(@"ace");
        }

        public void TournamaniaPrizeIcon_Coins()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent(@"coins");
        }

        /// <summary>
        /// aceCoins is a single combined event string, so it is posted as one event rather than as
        /// ace followed by coins.
        /// </summary>
        public void TournamaniaPrizeIcon_AceCoins()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent(@"aceCoins");
        }
    }
}
