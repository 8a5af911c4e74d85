/*
 * Binds the scene nodes of a popup to typed fields, and gives one method for each state-machine
 * event those nodes accept. InitializeComponents resolves every field by a string id. It walks
 * down from _sceneObject through _windowFrame, _bannerPanel, _collectAllNumber,
 * _slotoCardsMGContainer, _trsStatus and single buttons, assigning each parent before its children
 * are looked up, and then calls the base implementation. Each other method sends one fixed string
 * event to one node's StateMachine, and the other half of this partial class decides which of them
 * to call. The ids and event strings have to match the names defined in the scene, because nothing
 * here checks them.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
	using Evtero.Scene.V3.Widgets;
	using Evtero.Scene.V3;
	using Evtero.Events;
	using Evtero.Renderers;
	using Evtero.Components;
	using Evtero.Content;
	// Template generation code version 2
	public partial class FriendScoreboardGiftPopup: global::SYDENOR.Common.UI.PopupV3<global::Evtero.Unit>
	{
		/// <summary>
		/// The only field besides _windowFrame that is looked up on _sceneObject itself. The
		/// constructor in the other half of the class passes it to HandleCloseButton.
		/// </summary>
		public global::Evtero.Scene.V3.Widgets.ButtonNode _closeBtn;
		/// <summary>
		/// Parent node for most lookups below. Its state machine takes the Show*, Give* and
		/// ShowScrollBar* events, which the methods further down forward to switch the popup
		/// between layouts.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _windowFrame;
		public global::Evtero.Scene.V3.ControlNode _preloader;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _okBtn;
		/// <summary>
		/// _t3, _t2 and _t1 come from ids t3, t2 and t1 under _windowFrame. They are separate from
		/// _sendCoinsMGBtnt1 and its two siblings, which reuse the id t1 but are searched inside
		/// their own buttons and are multiline nodes.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _t3;
		public global::Evtero.Scene.V3.BitmapTextNode _t2;
		public global::Evtero.Scene.V3.BitmapTextNode _t1;
		public global::Evtero.Scene.V3.BitmapTextNode _titleTxt;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _connectBtn;
		/// <summary>
		/// These six widget nodes are looked up under _windowFrame and are neither read nor changed
		/// anywhere else in this class.
		/// </summary>
		public global::Evtero.Scene.V3.Widgets.WidgetNode _smallPlaceItem;
		public global::Evtero.Scene.V3.Widgets.WidgetNode _placeItemFbWithBonus;
		public global::Evtero.Scene.V3.Widgets.WidgetNode _placeItem;
		public global::Evtero.Scene.V3.Widgets.WidgetNode _trsPlaceItem;
		public global::Evtero.Scene.V3.Widgets.WidgetNode _placeItemPermissionWithBonus;
		public global::Evtero.Scene.V3.Widgets.WidgetNode _placeItemCollectAll;
		/// <summary>
		/// Container fields come in pairs and variants, such as ScrollBarContainer,
		/// ScrollBarContainerWithBonus and ScrollBarWithBonus. Each is a separate node found by its
		/// own id.
		/// </summary>
		public global::Evtero.Scene.V3.ContainerNode _scrollBarContainerFbWithBonus;
		public global::Evtero.Scene.V3.ContainerNode _scrollBarFbWithBonus;
		/// <summary>
		/// Parent of _trsStatus, the three banner buttons and the four category buttons. It is
		/// assigned before any of those lookups run.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _bannerPanel;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _inviteFriendsBtn;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _sendGiftsBtn;
		public global::Evtero.Scene.V3.ContainerNode _scrollBarContainer;
		public global::Evtero.Scene.V3.BitmapTextNode _titleText;
		public global::Evtero.Scene.V3.ContainerNode _trsScrollBarContainer;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _nextBtn;
		/// <summary>
		/// _line1Txt and _line1txt are two distinct fields, bound to ids that differ only in letter
		/// case (Line1Txt and Line1txt). _line2txt sits between them.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _line1Txt;
		public global::Evtero.Scene.V3.BitmapTextNode _line2txt;
		public global::Evtero.Scene.V3.BitmapTextNode _line1txt;
		public global::Evtero.Scene.V3.ContainerNode _scrollBarContainerWithBonus;
		public global::Evtero.Scene.V3.ContainerNode _scrollBarWithBonus;
		public global::Evtero.Scene.V3.ContainerNode _scrollBarContainerCollectAll;
		public global::Evtero.Scene.V3.BitmapTextNode _bottomFirstLineTxt;
		public global::Evtero.Scene.V3.BitmapTextNode _bottomSecondLineTxt;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _collectAllBtn;
		/// <summary>
		/// Holds _numberPinkCircle and _giftsNumber. CollectAllNumber_ShowElement and
		/// CollectAllNumber_HideElement toggle it through its state machine.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _collectAllNumber;
		/// <summary>
		/// Parent of the coins, mystery-gift and card buttons, their logos and the promotion node
		/// that the hand-written UpdateMysteryGift and Update*Button methods drive.
		/// </summary>
		public global::Evtero.Scene.V3.ContainerNode _slotoCardsMGContainer;
		public global::Evtero.Scene.V3.ControlNode _trsStatus;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _bannerBtn;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _giftCardsBannerBtn;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _inviteFriendsBannerBtn;
		/// <summary>
		/// Four category buttons indexed 0 to 3. Each index has a matching set of fields for its
		/// caption, indication node, pink circle and number, all found under that button.
		/// </summary>
		public global::Evtero.Scene.V3.Widgets.ButtonNode _categoryBtn0;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _categoryBtn1;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _categoryBtn2;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _categoryBtn3;
		public global::Evtero.Scene.V3.NinePatchNode _numberPinkCircle;
		public global::Evtero.Scene.V3.BitmapTextNode _giftsNumber;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _sendCoinsMGBtn;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _sendMysteryGiftBtn;
		public global::Evtero.Scene.V3.ControlNode _mysteryGiftlogoNew;
		public global::Evtero.Scene.V3.ControlNode _mysteryGiftPromotionSlotoCards;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _sendSlotoCardsBtn;
		public global::Evtero.Scene.V3.ControlNode _slotoCardslogoNew;
		/// <summary>
		/// Every *BtnName field is the child with id BtnName of its own button. The same id
		/// resolves to a different node each time because the search starts from a different
		/// parent.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _okBtnBtnName;
		public global::Evtero.Scene.V3.BitmapTextNode _connectBtnBtnName;
		public global::Evtero.Scene.V3.BitmapTextNode _inviteFriendsBtnBtnName;
		public global::Evtero.Scene.V3.BitmapTextNode _sendGiftsBtnBtnName;
		public global::Evtero.Scene.V3.BitmapTextNode _nextBtnBtnName;
		public global::Evtero.Scene.V3.BitmapTextNode _collectAllBtnBtnName;
		/// <summary>
		/// Text child of _trsStatus, so it can only be resolved once _trsStatus is set.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _trsText;
		public global::Evtero.Scene.V3.BitmapTextNode _freeCoinsText;
		/// <summary>
		/// The mystery-gift button's multiline description. UpdateMysteryGift fills it from Total
		/// and hides it when no count is available.
		/// </summary>
		public global::Evtero.Scene.V3.MultilineBitmapTextNode _mysteryGiftDescription;
		public global::Evtero.Scene.V3.BitmapTextNode _mysteryGiftsTitleTxt;
		/// <summary>
		/// Receives either the formatted Sent-of-Total text or the count-not-available text from
		/// UpdateMysteryGift.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _mysteryGiftCount;
		/// <summary>
		/// Multiline text inside the promotion node. UpdateMysteryGift formats it from the
		/// multiplier's tooltipText.
		/// </summary>
		public global::Evtero.Scene.V3.MultilineBitmapTextNode _promotionText;
		public global::Evtero.Scene.V3.BitmapTextNode _sLotoCardsTitleTxt;
		/// <summary>
		/// Caption nodes: one GiftCategoriesTxt per category button.
		/// </summary>
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn0GiftCategoriesTxt;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn1GiftCategoriesTxt;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn2GiftCategoriesTxt;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn3GiftCategoriesTxt;
		/// <summary>
		/// One GiftCategoriesIndication per category button. Each is the parent of the matching
		/// TopPinkCircle and GiftsNumber fields below, and each is shown or hidden by its own pair
		/// of methods.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _categoryBtn0GiftCategoriesIndication;
		public global::Evtero.Scene.V3.ControlNode _categoryBtn1GiftCategoriesIndication;
		public global::Evtero.Scene.V3.ControlNode _categoryBtn2GiftCategoriesIndication;
		public global::Evtero.Scene.V3.ControlNode _categoryBtn3GiftCategoriesIndication;
		/// <summary>
		/// t1 children of the three send buttons. They share the id t1 with _t1 but are multiline
		/// nodes found inside each button.
		/// </summary>
		public global::Evtero.Scene.V3.MultilineBitmapTextNode _sendCoinsMGBtnt1;
		public global::Evtero.Scene.V3.MultilineBitmapTextNode _sendMysteryGiftBtnt1;
		public global::Evtero.Scene.V3.MultilineBitmapTextNode _sendSlotoCardsBtnt1;
		/// <summary>
		/// Found inside the category's indication node, not inside the button itself, so the
		/// indication field has to be assigned first.
		/// </summary>
		public global::Evtero.Scene.V3.NinePatchNode _categoryBtn0GiftCategoriesIndicationTopPinkCircle;
		public global::Evtero.Scene.V3.NinePatchNode _categoryBtn1GiftCategoriesIndicationTopPinkCircle;
		public global::Evtero.Scene.V3.NinePatchNode _categoryBtn2GiftCategoriesIndicationTopPinkCircle;
		public global::Evtero.Scene.V3.NinePatchNode _categoryBtn3GiftCategoriesIndicationTopPinkCircle;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn0GiftCategoriesIndicationGiftsNumber;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn1GiftCategoriesIndicationGiftsNumber;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn2GiftCategoriesIndicationGiftsNumber;
		public global::Evtero.Scene.V3.BitmapTextNode _categoryBtn3GiftCategoriesIndicationGiftsNumber;
		/// <summary>
		/// Assigns every field in dependency order and then calls the base InitializeComponents. A
		/// lookup made on a parent field before that field is assigned would throw
		/// NullReferenceException, because an unassigned reference field is still null. New nodes
		/// must go after their parent's line.
		/// </summary>
		protected override void InitializeComponents()
		{
			// The two root-level lookups search _sceneObject. All later lookups search a node that
			// was found earlier.
			_closeBtn = _sceneObject.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CloseBtn");
			_windowFrame = _sceneObject.FindById<global::Evtero.Scene.V3.ControlNode>("WindowFrame");
			// Everything from here to _slotoCardsMGContainer is searched within _windowFrame,
			// which the previous line set.
			_preloader = _windowFrame.FindById<global::Evtero.Scene.V3.ControlNode>("Preloader");
			_okBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("OkBtn");
			_t3 = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("t3");
			_t2 = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("t2");
			_t1 = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("t1");
			_titleTxt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("TitleTxt");
			_connectBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("ConnectBtn");
			_smallPlaceItem = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("SmallPlaceItem");
			_placeItemFbWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("PlaceItemFbWithBonus");
			_placeItem = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("PlaceItem");
			_trsPlaceItem = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("TrsPlaceItem");
			_placeItemPermissionWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("PlaceItemPermissionWithBonus");
			_placeItemCollectAll = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.WidgetNode>("PlaceItemCollectAll");
			_scrollBarContainerFbWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarContainerFbWithBonus");
			_scrollBarFbWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarFbWithBonus");
			_bannerPanel = _windowFrame.FindById<global::Evtero.Scene.V3.ControlNode>("BannerPanel");
			_inviteFriendsBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("InviteFriendsBtn");
			_sendGiftsBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("SendGiftsBtn");
			_scrollBarContainer = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarContainer");
			_titleText = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("TitleText");
			_trsScrollBarContainer = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("TrsScrollBarContainer");
			_nextBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("NextBtn");
			_line1Txt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("Line1Txt");
			_line2txt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("Line2txt");
			_line1txt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("Line1txt");
			_scrollBarContainerWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarContainerWithBonus");
			_scrollBarWithBonus = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarWithBonus");
			_scrollBarContainerCollectAll = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("ScrollBarContainerCollectAll");
			_bottomFirstLineTxt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BottomFirstLineTxt");
			_bottomSecondLineTxt = _windowFrame.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BottomSecondLineTxt");
			_collectAllBtn = _windowFrame.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CollectAllBtn");
			_collectAllNumber = _windowFrame.FindById<global::Evtero.Scene.V3.ControlNode>("CollectAllNumber");
			_slotoCardsMGContainer = _windowFrame.FindById<global::Evtero.Scene.V3.ContainerNode>("SlotoCardsMGContainer");
			// Children of _bannerPanel. They depend on the _bannerPanel assignment made earlier in
			// the _windowFrame block.
			_trsStatus = _bannerPanel.FindById<global::Evtero.Scene.V3.ControlNode>("TrsStatus");
			_bannerBtn = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("BannerBtn");
			_giftCardsBannerBtn = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("GiftCardsBannerBtn");
			_inviteFriendsBannerBtn = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("InviteFriendsBannerBtn");
			_categoryBtn0 = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CategoryBtn0");
			_categoryBtn1 = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CategoryBtn1");
			_categoryBtn2 = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CategoryBtn2");
			_categoryBtn3 = _bannerPanel.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("CategoryBtn3");
			// These depend on _collectAllNumber. _giftsNumber uses the same id, GiftsNumber, as
			// the category indication numbers, but is searched under a different parent.
			_numberPinkCircle = _collectAllNumber.FindById<global::Evtero.Scene.V3.NinePatchNode>("NumberPinkCircle");
			_giftsNumber = _collectAllNumber.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftsNumber");
			// Children of _slotoCardsMGContainer, which was assigned just above. The button fields
			// set here are themselves parents for later lookups.
			_sendCoinsMGBtn = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("SendCoinsMGBtn");
			_sendMysteryGiftBtn = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("SendMysteryGiftBtn");
			_mysteryGiftlogoNew = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.ControlNode>("MysteryGiftlogoNew");
			_mysteryGiftPromotionSlotoCards = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.ControlNode>("MysteryGiftPromotionSlotoCards");
			_sendSlotoCardsBtn = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.Widgets.ButtonNode>("SendSlotoCardsBtn");
			_slotoCardslogoNew = _slotoCardsMGContainer.FindById<global::Evtero.Scene.V3.ControlNode>("SlotoCardslogoNew");
			// BtnName lookups need the six button fields, which all come from the _windowFrame
			// block.
			_okBtnBtnName = _okBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			_connectBtnBtnName = _connectBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			_inviteFriendsBtnBtnName = _inviteFriendsBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			_sendGiftsBtnBtnName = _sendGiftsBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			_nextBtnBtnName = _nextBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			_collectAllBtnBtnName = _collectAllBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("BtnName");
			// Third-level lookups: _trsStatus, _sendCoinsMGBtn, _sendMysteryGiftBtn,
			// _mysteryGiftPromotionSlotoCards and _sendSlotoCardsBtn each have to be set already.
			_trsText = _trsStatus.FindById<global::Evtero.Scene.V3.BitmapTextNode>("TrsText");
			_freeCoinsText = _sendCoinsMGBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("FreeCoinsText");
			_mysteryGiftDescription = _sendMysteryGiftBtn.FindById<global::Evtero.Scene.V3.MultilineBitmapTextNode>("MysteryGiftDescription");
			_mysteryGiftsTitleTxt = _sendMysteryGiftBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("MysteryGiftsTitleTxt");
			_mysteryGiftCount = _sendMysteryGiftBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("MysteryGiftCount");
			_promotionText = _mysteryGiftPromotionSlotoCards.FindById<global::Evtero.Scene.V3.MultilineBitmapTextNode>("PromotionText");
			_sLotoCardsTitleTxt = _sendSlotoCardsBtn.FindById<global::Evtero.Scene.V3.BitmapTextNode>("SLotoCardsTitleTxt");
			// Category captions and indications are looked up on the button fields assigned from
			// _bannerPanel.
			_categoryBtn0GiftCategoriesTxt = _categoryBtn0.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftCategoriesTxt");
			_categoryBtn1GiftCategoriesTxt = _categoryBtn1.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftCategoriesTxt");
			_categoryBtn2GiftCategoriesTxt = _categoryBtn2.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftCategoriesTxt");
			_categoryBtn3GiftCategoriesTxt = _categoryBtn3.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftCategoriesTxt");
			_categoryBtn0GiftCategoriesIndication = _categoryBtn0.FindById<global::Evtero.Scene.V3.ControlNode>("GiftCategoriesIndication");
			_categoryBtn1GiftCategoriesIndication = _categoryBtn1.FindById<global::Evtero.Scene.V3.ControlNode>("GiftCategoriesIndication");
			_categoryBtn2GiftCategoriesIndication = _categoryBtn2.FindById<global::Evtero.Scene.V3.ControlNode>("GiftCategoriesIndication");
			_categoryBtn3GiftCategoriesIndication = _categoryBtn3.FindById<global::Evtero.Scene.V3.ControlNode>("GiftCategoriesIndication");
			// The same id t1 under three different buttons gives three different nodes.
			_sendCoinsMGBtnt1 = _sendCoinsMGBtn.FindById<global::Evtero.Scene.V3.MultilineBitmapTextNode>("t1");
			_sendMysteryGiftBtnt1 = _sendMysteryGiftBtn.FindById<global::Evtero.Scene.V3.MultilineBitmapTextNode>("t1");
			_sendSlotoCardsBtnt1 = _sendSlotoCardsBtn.FindById<global::Evtero.Scene.V3.MultilineBitmapTextNode>("t1");
			// Fourth level: pink circles and numbers come from the indication nodes set just
			// above.
			_categoryBtn0GiftCategoriesIndicationTopPinkCircle = _categoryBtn0GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.NinePatchNode>("TopPinkCircle");
			_categoryBtn1GiftCategoriesIndicationTopPinkCircle = _categoryBtn1GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.NinePatchNode>("TopPinkCircle");
			_categoryBtn2GiftCategoriesIndicationTopPinkCircle = _categoryBtn2GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.NinePatchNode>("TopPinkCircle");
			_categoryBtn3GiftCategoriesIndicationTopPinkCircle = _categoryBtn3GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.NinePatchNode>("TopPinkCircle");
			_categoryBtn0GiftCategoriesIndicationGiftsNumber = _categoryBtn0GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftsNumber");
			_categoryBtn1GiftCategoriesIndicationGiftsNumber = _categoryBtn1GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftsNumber");
			_categoryBtn2GiftCategoriesIndicationGiftsNumber = _categoryBtn2GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftsNumber");
			_categoryBtn3GiftCategoriesIndicationGiftsNumber = _categoryBtn3GiftCategoriesIndication.FindById<global::Evtero.Scene.V3.BitmapTextNode>("GiftsNumber");
			// Runs after every field is assigned, so base-class initialization can use them.
			base.InitializeComponents();
		}
		/// <summary>
		/// Button events come in a shared set, noSoundHover, yesSoundHover and up, which the state
		/// machine of each button gets as written. Every call builds a new ParamEvent.
		/// </summary>
		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		/// <summary>
		/// The WindowFrame_* methods each send one layout event to _windowFrame. Inside this class
		/// only ShowSendSlotoCards is called, by AsSendSlotoCards.
		/// </summary>
		public void WindowFrame_ShowPreloader()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowPreloader"));
		}
		public void WindowFrame_ShowError()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowError"));
		}
		public void WindowFrame_ShowConnectToFbWithoutGift()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowConnectToFbWithoutGift"));
		}
		public void WindowFrame_ShowConnectToFb()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowConnectToFb"));
		}
		public void WindowFrame_ShowConnectToFbWithBonus()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowConnectToFbWithBonus"));
		}
		public void WindowFrame_ShowNoGiftsMode()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowNoGiftsMode"));
		}
		public void WindowFrame_ShowScrollBar()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowScrollBar"));
		}
		public void WindowFrame_ShowLucyAwesome()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowLucyAwesome"));
		}
		public void WindowFrame_ShowAddFriends()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowAddFriends"));
		}
		public void WindowFrame_ShowTrs()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowTrs"));
		}
		public void WindowFrame_GiveFriendPermission()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("GiveFriendPermission"));
		}
		public void WindowFrame_GiveFriendPermissionWithBonus()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("GiveFriendPermissionWithBonus"));
		}
		public void WindowFrame_GiveFriendPermissionWithoutGift()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("GiveFriendPermissionWithoutGift"));
		}
		public void WindowFrame_ShowScrollBarCollectAll()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowScrollBarCollectAll"));
		}
		public void WindowFrame_ShowSendSlotoCards()
		{
			_windowFrame.StateMachine.SendEvent(new ParamEvent<string>("ShowSendSlotoCards"));
		}
		/// <summary>
		/// The preloader takes lowercase show and hide, while the category indications further down
		/// take Show and Hide. The strings are sent exactly as written.
		/// </summary>
		public void Preloader_Show()
		{
			_preloader.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}
		public void Preloader_Hide()
		{
			_preloader.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}
		public void OkBtn_NoSoundHover()
		{
			_okBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void OkBtn_YesSoundHover()
		{
			_okBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void OkBtn_Up()
		{
			_okBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void ConnectBtn_NoSoundHover()
		{
			_connectBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void ConnectBtn_YesSoundHover()
		{
			_connectBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void ConnectBtn_Up()
		{
			_connectBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		/// <summary>
		/// Switches which banner content _bannerPanel shows. Each method sends its own event string
		/// and takes no arguments.
		/// </summary>
		public void BannerPanel_ShowEmpty()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowEmpty"));
		}
		public void BannerPanel_ShowTrs()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowTrs"));
		}
		public void BannerPanel_ShowStoreBonusBanner()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowStoreBonusBanner"));
		}
		public void BannerPanel_ShowGiftCardsBanner()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowGiftCardsBanner"));
		}
		public void BannerPanel_ShowCollectCards()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowCollectCards"));
		}
		public void BannerPanel_ShowInviteFriendsBanner()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowInviteFriendsBanner"));
		}
		public void BannerPanel_ShowGiftCategories()
		{
			_bannerPanel.StateMachine.SendEvent(new ParamEvent<string>("ShowGiftCategories"));
		}
		/// <summary>
		/// There are seven TrsStatus events, one per status name. Which one applies is decided by
		/// code outside this class.
		/// </summary>
		public void TrsStatus_ShowBlackDiamond()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowBlackDiamond"));
		}
		public void TrsStatus_ShowRoyalDiamond()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowRoyalDiamond"));
		}
		public void TrsStatus_ShowDiamond()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowDiamond"));
		}
		public void TrsStatus_ShowPlatinum()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowPlatinum"));
		}
		public void TrsStatus_ShowGold()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowGold"));
		}
		public void TrsStatus_ShowSilver()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowSilver"));
		}
		public void TrsStatus_ShowBronze()
		{
			_trsStatus.StateMachine.SendEvent(new ParamEvent<string>("ShowBronze"));
		}
		/// <summary>
		/// The three banner buttons expose only the up event, without the hover pair the window
		/// buttons have.
		/// </summary>
		public void BannerBtn_Up()
		{
			_bannerBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void GiftCardsBannerBtn_Up()
		{
			_giftCardsBannerBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void InviteFriendsBannerBtn_Up()
		{
			_inviteFriendsBannerBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		/// <summary>
		/// Each category button takes four events: up, disable, up1 and disable1. The same
		/// four-method pattern repeats for indexes 1 to 3.
		/// </summary>
		public void CategoryBtn0_Up()
		{
			_categoryBtn0.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void CategoryBtn0_Disable()
		{
			_categoryBtn0.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}
		public void CategoryBtn0_Up1()
		{
			_categoryBtn0.StateMachine.SendEvent(new ParamEvent<string>("up1"));
		}
		public void CategoryBtn0_Disable1()
		{
			_categoryBtn0.StateMachine.SendEvent(new ParamEvent<string>("disable1"));
		}
		/// <summary>
		/// Show and Hide for the number badge on category 0. Each index has its own pair, sent to
		/// its own indication node.
		/// </summary>
		public void CategoryBtn0GiftCategoriesIndication_Hide()
		{
			_categoryBtn0GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Hide"));
		}
		public void CategoryBtn0GiftCategoriesIndication_Show()
		{
			_categoryBtn0GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Show"));
		}
		public void CategoryBtn1_Up()
		{
			_categoryBtn1.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void CategoryBtn1_Disable()
		{
			_categoryBtn1.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}
		public void CategoryBtn1_Up1()
		{
			_categoryBtn1.StateMachine.SendEvent(new ParamEvent<string>("up1"));
		}
		public void CategoryBtn1_Disable1()
		{
			_categoryBtn1.StateMachine.SendEvent(new ParamEvent<string>("disable1"));
		}
		public void CategoryBtn1GiftCategoriesIndication_Hide()
		{
			_categoryBtn1GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Hide"));
		}
		public void CategoryBtn1GiftCategoriesIndication_Show()
		{
			_categoryBtn1GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Show"));
		}
		public void CategoryBtn2_Up()
		{
			_categoryBtn2.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void CategoryBtn2_Disable()
		{
			_categoryBtn2.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}
		public void CategoryBtn2_Up1()
		{
			_categoryBtn2.StateMachine.SendEvent(new ParamEvent<string>("up1"));
		}
		public void CategoryBtn2_Disable1()
		{
			_categoryBtn2.StateMachine.SendEvent(new ParamEvent<string>("disable1"));
		}
		public void CategoryBtn2GiftCategoriesIndication_Hide()
		{
			_categoryBtn2GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Hide"));
		}
		public void CategoryBtn2GiftCategoriesIndication_Show()
		{
			_categoryBtn2GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Show"));
		}
		public void CategoryBtn3_Up()
		{
			_categoryBtn3.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void CategoryBtn3_Disable()
		{
			_categoryBtn3.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}
		public void CategoryBtn3_Up1()
		{
			_categoryBtn3.StateMachine.SendEvent(new ParamEvent<string>("up1"));
		}
		public void CategoryBtn3_Disable1()
		{
			_categoryBtn3.StateMachine.SendEvent(new ParamEvent<string>("disable1"));
		}
		public void CategoryBtn3GiftCategoriesIndication_Hide()
		{
			_categoryBtn3GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Hide"));
		}
		public void CategoryBtn3GiftCategoriesIndication_Show()
		{
			_categoryBtn3GiftCategoriesIndication.StateMachine.SendEvent(new ParamEvent<string>("Show"));
		}
		/// <summary>
		/// Same hover and up trio as the other window buttons.
		/// </summary>
		public void InviteFriendsBtn_NoSoundHover()
		{
			_inviteFriendsBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void InviteFriendsBtn_YesSoundHover()
		{
			_inviteFriendsBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void InviteFriendsBtn_Up()
		{
			_inviteFriendsBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void SendGiftsBtn_NoSoundHover()
		{
			_sendGiftsBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void SendGiftsBtn_YesSoundHover()
		{
			_sendGiftsBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void SendGiftsBtn_Up()
		{
			_sendGiftsBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void NextBtn_NoSoundHover()
		{
			_nextBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void NextBtn_YesSoundHover()
		{
			_nextBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void NextBtn_Up()
		{
			_nextBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void CollectAllBtn_NoSoundHover()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void CollectAllBtn_YesSoundHover()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void CollectAllBtn_Up()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		/// <summary>
		/// Besides the shared trio, the collect-all button also takes up2, dis and disWithLock.
		/// </summary>
		public void CollectAllBtn_Up2()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("up2"));
		}
		public void CollectAllBtn_Dis()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}
		public void CollectAllBtn_DisWithLock()
		{
			_collectAllBtn.StateMachine.SendEvent(new ParamEvent<string>("disWithLock"));
		}
		/// <summary>
		/// These drive the node that holds _numberPinkCircle and _giftsNumber.
		/// </summary>
		public void CollectAllNumber_HideElement()
		{
			_collectAllNumber.StateMachine.SendEvent(new ParamEvent<string>("HideElement"));
		}
		public void CollectAllNumber_ShowElement()
		{
			_collectAllNumber.StateMachine.SendEvent(new ParamEvent<string>("ShowElement"));
		}
		/// <summary>
		/// Up and Sent are the two events UpdateCoinsButtonn picks between, for CanSend and
		/// AlreadySent.
		/// </summary>
		public void SendCoinsMGBtn_NoSoundHover()
		{
			_sendCoinsMGBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void SendCoinsMGBtn_YesSoundHover()
		{
			_sendCoinsMGBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void SendCoinsMGBtn_Up()
		{
			_sendCoinsMGBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void SendCoinsMGBtn_Sent()
		{
			_sendCoinsMGBtn.StateMachine.SendEvent(new ParamEvent<string>("sent"));
		}
		/// <summary>
		/// Up, Unavailable, Sent and MaxedOut correspond one-to-one to the cases of the
		/// SendMysteryGiftState switch in UpdateMysteryGift.
		/// </summary>
		public void SendMysteryGiftBtn_NoSoundHover()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void SendMysteryGiftBtn_YesSoundHover()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void SendMysteryGiftBtn_Up()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void SendMysteryGiftBtn_MaxedOut()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("maxedOut"));
		}
		public void SendMysteryGiftBtn_Unavailable()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("unavailable"));
		}
		public void SendMysteryGiftBtn_Sent()
		{
			_sendMysteryGiftBtn.StateMachine.SendEvent(new ParamEvent<string>("sent"));
		}
		/// <summary>
		/// Toggles the logo node on the mystery-gift side. _slotoCardslogoNew has the same
		/// HideNewLogo/ShowNewLogo pair.
		/// </summary>
		public void MysteryGiftlogoNew_HideNewLogo()
		{
			_mysteryGiftlogoNew.StateMachine.SendEvent(new ParamEvent<string>("HideNewLogo"));
		}
		public void MysteryGiftlogoNew_ShowNewLogo()
		{
			_mysteryGiftlogoNew.StateMachine.SendEvent(new ParamEvent<string>("ShowNewLogo"));
		}
		/// <summary>
		/// UpdateMysteryGift calls Show when the info carries a Multiplier and Hide when it does
		/// not.
		/// </summary>
		public void MysteryGiftPromotionSlotoCards_Hide()
		{
			_mysteryGiftPromotionSlotoCards.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}
		public void MysteryGiftPromotionSlotoCards_Show()
		{
			_mysteryGiftPromotionSlotoCards.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}
		/// <summary>
		/// UpdateSlotoCardsButton uses five events for this button: up, NoDuplicate, unavailable,
		/// maxedOut and sent. NoDuplicate is the only one that starts with a capital letter.
		/// </summary>
		public void SendSlotoCardsBtn_NoSoundHover()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void SendSlotoCardsBtn_YesSoundHover()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void SendSlotoCardsBtn_Up()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void SendSlotoCardsBtn_Sent()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("sent"));
		}
		public void SendSlotoCardsBtn_MaxedOut()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("maxedOut"));
		}
		public void SendSlotoCardsBtn_Unavailable()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("unavailable"));
		}
		public void SendSlotoCardsBtn_NoDuplicate()
		{
			_sendSlotoCardsBtn.StateMachine.SendEvent(new ParamEvent<string>("NoDuplicate"));
		}
		public void SlotoCardslogoNew_HideNewLogo()
		{
			_slotoCardslogoNew.StateMachine.SendEvent(new ParamEvent<string>("HideNewLogo"));
		}
		public void SlotoCardslogoNew_ShowNewLogo()
		{
			_slotoCardslogoNew.StateMachine.SendEvent(new ParamEvent<string>("ShowNewLogo"));
		}
	}
}
