/*
 * Binds a payment-option card scene to code. InitializeComponents resolves named scene nodes into
 * fields, walking down from ppOptionContainer so that each lookup runs on a parent found earlier
 * in the same method. Callers then drive the card in two ways. Setter methods write text straight
 * into text renderers or flip sprite visibility. One-line invokers post named events to the state
 * machines of container and button nodes, which pick layouts, icons, badges and hover behaviour.
 * Clicks on the five purchase buttons are folded into three events, and Disposing lets listeners
 * react before base disposal runs.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Model;
using SYDENOR.Common.UI;
using System;
using System.Collections.Generic;
using ContentSystem.Scenes;

#pragma warning disable 1591, 0108, 0114, 0169, 0219, 0414, 1998, 108, 114
namespace PaymentPageTemplate.View
{
	using BRITEVEX.Presenters.Presenter;
	
	#region Views
	
	/// <summary>
	/// The card is registered under two object paths for SceneVersion.Version1 through
	/// MultiSceneResource, and one of those paths again through SceneResource with
	/// ScreenConstructor.SharedCM. The ids in InitializeComponents are searched in whichever scene
	/// is loaded, so each listed scene is expected to carry the same node ids.
	/// </summary>
	[MultiSceneResource(SceneVersion.Version1, new[] { "PaymentPageFacelift/Main/scenePaymentPageFaceliftOption.object", "SlotoPaymentPageFacelift/Main/scenePaymentPageFaceliftOption.object" })]
	[SceneResource("PaymentPageFacelift/Main/scenePaymentPageFaceliftOption.object", ScreenConstructor.SharedCM, SceneVersion.Version1)]
	public class PaymentPageTemplateCardView : UIControlV3, IPaymentPageTemplateCardView, IPresenterView
	{
	    #region Child nodes
	
	    // Root of every lookup chain. Every other node field is found beneath it, either directly
	    // or through a node that was itself found under it earlier.
	    public ControlNode _ppOptionContainer;
	    // Benefits area. Its state machine takes keyBenefitsOnly, expandBenefits and
	    // shrinkBenefits, and the expand arrow, the purchase container and both benefit containers
	    // are looked up under it.
	    public ControlNode _body;
	    public ControlNode _txtContainer;
	    public ControlNode _buy;
	    // Pure state node switched among default, luckySpin and coctailBonus. No child lookups
	    // hang off it.
	    public ControlNode _mgapContainer;
	    public Evtero.Scene.V3.Widgets.ButtonNode _infoBtn;
	    public ControlNode _containerBadges;
	    public ControlNode _iconContainer;
	    public ControlNode _containerBadgesSalePrice;
	    public Evtero.Scene.V3.Widgets.ButtonNode _btn_back;
	    public ControlNode _descriptionTxt;
	    public RasterizerNode _keyBenefitsContainer;
	    public Evtero.Scene.V3.Widgets.ButtonNode _btn_expandArrow;
	    public ContainerNode _purchase;
	    public RasterizerNode _extraBenefitsContainer;
	    public ContainerNode _line1_texts;
	    public ContainerNode _line0_texts;
	    // These five purchase buttons sit under the buy node. The Buy_* events are posted to that
	    // parent, and the constructor maps the buttons' clicks onto three public events.
	    public Evtero.Scene.V3.Widgets.ButtonNode _buyBtnRegular;
	    public Evtero.Scene.V3.Widgets.ButtonNode _buyBtnDiscountSmall;
	    public Evtero.Scene.V3.Widgets.ButtonNode _leftBuyButton;
	    public Evtero.Scene.V3.Widgets.ButtonNode _rightBuyButton;
	    public Evtero.Scene.V3.Widgets.ButtonNode _buyBtnWihtDescription;
	    public ContainerNode _extra;
	    public SpriteNode _mostPopular;
	    public SpriteNode _bestValue;
	    public SpriteNode _special;
	    public ControlNode _coupon;
	    public ControlNode _icons;
	    // Container with id badgeDiscountPercent. A text node with that same id inside it is held
	    // in _badgeDiscountPercentbadgeDiscountPercent, whose name joins the parent and child ids.
	    public ContainerNode _badgeDiscountPercent;
	    public BitmapTextNode _txt_back;
	    public ContainerNode _text_loc;
	    public MultilineBitmapTextNode _boosterInfoFootnote;
	    public BitmapTextNode _txtSeeMore;
	    public BitmapTextNode _txtSeeLess;
	    public BitmapTextNode _txtPurchaseBenefits;
	    public BitmapTextNode _title_line1;
	    public MultilineBitmapTextNode _title_line0;
	    public ControlNode _slotoBucksIndication;
	    public ControlNode _priceTxtContainer;
	    public BitmapTextNode _txt_price;
	    public BitmapTextNode _discountTxt_price;
	    public ControlNode _percentContainer;
	    public BitmapTextNode _txt_price_2;
	    public MultilineBitmapTextNode _extraText;
	    public BitmapTextNode _extraTextMore;
	    public ContainerNode _couponEvent;
	    public ControlNode _coinsContainer;
	    public ControlNode _gemsContainer;
	    public ContainerNode _placeIconContainer;
	    public BitmapTextNode _badgeDiscountText;
	    public BitmapTextNode _badgeDiscountPercentbadgeDiscountPercent;
	    public MultilineBitmapTextNode _boosterInfo;
	    // Three distinct nodes that all have id texts. They are told apart only by the parent each
	    // one was searched under (line1_texts, line0_texts, text_loc).
	    public ContainerNode _line1_textstexts;
	    public ContainerNode _line0_textstexts;
	    public ContainerNode _text_loctexts;
	    public BitmapTextNode _leftBuyButtonPrice;
	    public BitmapTextNode _rightBuyButtonPrice;
	    public BitmapTextNode _leftBuyButtondescription;
	    public BitmapTextNode _rightBuyButtondescription;
	    public BitmapTextNode _buyBtnWihtDescriptiondescription;
	    // Six plural-form templates for a day count, each exposed as a string through a
	    // Plural*Text property. Nothing in this class picks a form, so the caller chooses one for
	    // a given number.
	    public BitmapTextNode _plural_day_zero;
	    public BitmapTextNode _plural_day_one;
	    public BitmapTextNode _plural_day_two;
	    public BitmapTextNode _plural_day_few;
	    public BitmapTextNode _plural_day_many;
	    public BitmapTextNode _plural_day_other;
	    public BitmapTextNode _expires;
	    public BitmapTextNode _title_line1_was;
	    public BitmapTextNode _title_line1_coins;
	    public BitmapTextNode _title_line1_booster;
	    public BitmapTextNode _title_line1_gems;
	    public MultilineBitmapTextNode _title_line0_mega;
	    public MultilineBitmapTextNode _title_line0_level;
	    public MultilineBitmapTextNode _title_line0_star;
	    // These live inside the regular buy button's priceTxtContainer. They share the ids
	    // Txt_price and discountTxt_price with _txt_price and _discountTxt_price, which are looked
	    // up under BuyBtnDiscountSmall instead.
	    public BitmapTextNode _priceTxtContainerTxt_price;
	    public BitmapTextNode _priceTxtContainerdiscountTxt_price;
	    public BitmapTextNode _discountPercent;
	    public BitmapTextNode _applied;
	    public BitmapTextNode _text_coupon;
	    public MultilineBitmapTextNode _boosterInfo_2;
	    public MultilineBitmapTextNode _boosterInfo_1;
	    public MultilineBitmapTextNode _boosterInfo_0;
	    // Every node with id coupon under couponEvent, gathered with FindAllById rather than a
	    // single FindById. The shown code stores the collection but never reads it.
	    public IReadOnlyCollection<BitmapTextNode> _couponEventcoupon;

	    #endregion
	
	    #region Construction and initialization
	
	    // Each event starts with an empty handler, so raising it needs no null check and does
	    // nothing when no one has subscribed.
	    public event Action BuyButtonClicked = () => { };
	    public event Action LeftBuyButtonClicked = () => { };
	    public event Action RightBuyButtonClicked = () => { };
	    public event Action Disposing = () => { };
	
	    // Click forwarding is attached right after the base constructor returns. The button fields
	    // must already be filled by then, and InitializeComponents is the only shown code that
	    // sets them. Each handler is a lambda that reads the event at click time, so it reaches
	    // whatever subscribers are attached when the click happens, not a snapshot taken here.
	    public PaymentPageTemplateCardView(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager)
	        : base(node, contentManager)
	    {
	        // Three layouts share one purchase action: the regular, small discount and
	        // with-description buttons all raise BuyButtonClicked. A subscriber therefore cannot
	        // tell which of the three was pressed.
	        _buyBtnRegular.Clicked += () => { BuyButtonClicked(); }; 
	        _buyBtnDiscountSmall.Clicked += () => { BuyButtonClicked(); }; 
	        _buyBtnWihtDescription.Clicked += () => { BuyButtonClicked(); }; 
	        // The left and right buttons keep their own events, so the two choices they offer stay
	        // distinguishable to subscribers.
	        _leftBuyButton.Clicked += () => { LeftBuyButtonClicked(); }; 
	        _rightBuyButton.Clicked += () => { RightBuyButtonClicked(); };
	    }
	
	    // Raises Disposing only on the managed path, when disposing is true. It runs before
	    // base.Dispose, so listeners see the view before base cleanup. A call with disposing false
	    // skips the event and goes straight to the base.
	    protected override void Dispose(bool disposing)
	    {
	        if (disposing)
	        {
	            Disposing();
	        }
	        base.Dispose(disposing);
	    }
	
	    #endregion
	
	    #region Property accesors
	
	    #region Child Nodes
	
	    // Read-only accessors for a subset of the node fields. The fields themselves are public
	    // too, so callers can reach either form.
	    public ControlNode PpOptionContainer
	    {
	        get { return _ppOptionContainer; }
	    }
	
	    public ControlNode TxtContainer
	    {
	        get { return _txtContainer; }
	    }
	
	    public Evtero.Scene.V3.Widgets.ButtonNode InfoBtn
	    {
	        get { return _infoBtn; }
	    }
	
	    public Evtero.Scene.V3.Widgets.ButtonNode BtnBack
	    {
	        get { return _btn_back; }
	    }
	
	    public RasterizerNode KeyBenefitsContainer
	    {
	        get { return _keyBenefitsContainer; }
	    }
	
	    public Evtero.Scene.V3.Widgets.ButtonNode BtnexpandArrow
	    {
	        get { return _btn_expandArrow; }
	    }
	
	    public RasterizerNode ExtraBenefitsContainer
	    {
	        get { return _extraBenefitsContainer; }
	    }
	
	    public void SetTitleLine1Text(string message)
	    {
	        _title_line1.TextLineRenderer.Text = message;
	    }
	
	    public void SetTitleLine1WasAmountText(string amount)
	    {
	        // Formats with the template read from the title_line1_was node. With a template such
	        // as Was {0} and amount 1,000, the line shows Was 1,000. A template with a placeholder
	        // beyond {0} makes string.Format throw FormatException, and a template with no
	        // placeholder shows the template alone.
	        _title_line1.TextLineRenderer.Text = string.Format(TitleLine1WasText, amount);
	    }
	
	    public void SetTitleLine1BoosterTimerText(string timeString)
	    {
	        // Same pattern with the expires template as the format string. Nothing here updates
	        // the text over time, so a ticking timer needs one call per new timeString.
	        _title_line1.TextLineRenderer.Text = string.Format(ExpiresText, timeString);
	    }
	
	    public void SetTitleLine0Text(SkuId skuId, string value = "")
	    {
	        var text = string.Empty;
	
	        switch (skuId)
	        {
	            case SkuId.Coins:
	            case SkuId.Gems:
	                text = value;
	                break;
	            case SkuId.StarDice:
	                text = TitleLine0StarText;
	                break;
	            case SkuId.LevelBoom:
	                text = TitleLine0LevelText;
	                break;
	            case SkuId.MegaBonanza:
	                text = TitleLine0MegaText;
	                break;
	        }
	
	        _title_line0.TextBlockRenderer.Text = text;
	    }
	
	    public void SetTitleLine0CountingText(string value)
	    {
	        _title_line0.TextBlockRenderer.Text = value;
	    }
	
	    public ContainerNode Extra
	    {
	        get { return _extra; }
	    }
	
	    public SpriteNode Special
	    {
	        get { return _special; }
	    }
	
	    public ControlNode Coupon
	    {
	        get { return _coupon; }
	    }
	
	    public MultilineBitmapTextNode BoosterInfo
	    {
	        get { return _boosterInfo; }
	    }
	
	    public MultilineBitmapTextNode ExtraText
	    {
	        get { return _extraText; }
	    }
	
	    public ContainerNode PlaceIconContainer
	    {
	        get { return _placeIconContainer; }
	    }
	
	    // Named Text but returns the text_coupon node inside couponEvent.
	    public BitmapTextNode Text
	    {
	        get { return _text_coupon; }
	    }
	
	    // Exposes the inherited Game member under another name.
	    public Evtero.Game GameInstance
	    {
	        get { return Game; }
	    }
	
	    #endregion
	
	    #region Text properties
	    // Each text property calls TextHelpers.GetVisualText on its node at every access. The
	    // strings therefore come from the loaded scene content and are not cached in this class.
	    public string PluralDayZeroText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_zero); }
	    }
	
	    public string PluralDayOneText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_one); }
	    }
	
	    public string PluralDayTwoText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_two); }
	    }
	
	    public string PluralDayFewText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_few); }
	    }
	
	    public string PluralDayManyText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_many); }
	    }
	
	    public string PluralDayOtherText
	    {
	        get { return TextHelpers.GetVisualText(_plural_day_other); }
	    }
	
	    public string ExpiresText
	    {
	        get { return TextHelpers.GetVisualText(_expires); }
	    }
	
	    public string TitleLine1WasText
	    {
	        get { return TextHelpers.GetVisualText(_title_line1_was); }
	    }
	
	    public string TitleLine1CoinsText
	    {
	        get { return TextHelpers.GetVisualText(_title_line1_coins); }
	    }
	
	    public string TitleLine1BoosterText
	    {
	        get { return TextHelpers.GetVisualText(_title_line1_booster); }
	    }
	
	    public string TitleLine1GemsText
	    {
	        get { return TextHelpers.GetVisualText(_title_line1_gems); }
	    }
	
	    public string TitleLine0MegaText
	    {
	        get { return TextHelpers.GetVisualText(_title_line0_mega); }
	    }
	
	    public string TitleLine0LevelText
	    {
	        get { return TextHelpers.GetVisualText(_title_line0_level); }
	    }
	
	    public string TitleLine0StarText
	    {
	        get { return TextHelpers.GetVisualText(_title_line0_star); }
	    }
	
	    public string BoosterInfo2Text
	    {
	        get { return TextHelpers.GetVisualText(_boosterInfo_2); }
	    }
	
	    public string BoosterInfo1Text
	    {
	        get { return TextHelpers.GetVisualText(_boosterInfo_1); }
	    }
	
	    public string BoosterInfo0Text
	    {
	        get { return TextHelpers.GetVisualText(_boosterInfo_0); }
	    }
	
	
	    // The price and description setters below each write one single-line renderer directly.
	    // The caller must pick the setter that matches the layout chosen with the Buy_* events,
	    // since each one targets a node inside a specific button.
	    public void SetRegularBuyButtonPriceText(string price)
	    {
	        _priceTxtContainerTxt_price.TextLineRenderer.Text = price;
	    }
	
	    // Despite its name, this writes the discountTxt_price node inside the regular button's
	    // priceTxtContainer. That container's regularPrice and discountPrice states are posted by
	    // the PriceTxtContainer_* methods.
	    public void SetBuyButtonWithDescriptionOldPriceText(string oldPrice)
	    {
	        _priceTxtContainerdiscountTxt_price.TextLineRenderer.Text = oldPrice;
	    }
	
	    // Writes Txt_price under BuyBtnDiscountSmall, not the node with the same id inside the
	    // regular button.
	    public void SetDiscountedBuyButtonPriceText(string price)
	    {
	        _txt_price.TextLineRenderer.Text = price;
	    }
	
	    // Sets DiscountPercent under percentContainer. The position of that container is switched
	    // separately with ShiftDiscountForMGAP and ResetShiftDiscountForMGAP.
	    public void SetPercentageDiscountText(string percentageDiscount)
	    {
	        _discountPercent.TextLineRenderer.Text = percentageDiscount;
	    }
	
	    public void SetWithDescriptionBuyButtonPriceText(string price)
	    {
	        _txt_price_2.TextLineRenderer.Text = price;
	    }
	
	    public void SetLeftBuyButtonPriceText(string price)
	    {
	        _leftBuyButtonPrice.TextLineRenderer.Text = price;
	    }
	
	    public void SetRightBuyButtonPriceText(string price)
	    {
	        _rightBuyButtonPrice.TextLineRenderer.Text = price;
	    }
	
	    public void SetBuyButtonDescriptionText(string msg)
	    {
	        _buyBtnWihtDescriptiondescription.TextLineRenderer.Text = msg;
	    }
	
	    // Writes discountTxt_price under BuyBtnDiscountSmall, the twin of the node set by
	    // SetBuyButtonWithDescriptionOldPriceText.
	    public void SetBuyButtonWithPriceDiscountDescriptionText(string msg)
	    {
	        _discountTxt_price.TextLineRenderer.Text = msg;
	    }
	
	    public void SetLeftBuyButtonDescriptionText(string msg)
	    {
	        _leftBuyButtondescription.TextLineRenderer.Text = msg;
	    }
	
	    public void SetRightBuyButtonDescriptionText(string msg)
	    {
	        _rightBuyButtondescription.TextLineRenderer.Text = msg;
	    }
	
	    // These badge methods set Hidden directly on the sprites, with no state machine event
	    // involved.
	    public void ShowMostPopular()
	    {
	        _mostPopular.Hidden = false;
	    }
	
	    public void HideMostPopular()
	    {
	        _mostPopular.Hidden = true;
	    }
	
	    public void ShowBestValue()
	    {
	        _bestValue.Hidden = false;
	    }
	
	    public void HideBestValue()
	    {
	        _bestValue.Hidden = true;
	    }
	
	    // Shows the discount badge with the given text and, in the same call, hides the
	    // most-popular, best-value and special sprites. HidePriceDiscount only hides the badge and
	    // does not restore those three. Callers who want them back must call ShowMostPopular,
	    // ShowBestValue or clear Special.Hidden themselves.
	    public void ShowPriceDiscount(string percentage)
	    {
	        _badgeDiscountPercent.Hidden = false;
	        _badgeDiscountPercentbadgeDiscountPercent.TextLineRenderer.Text = percentage;
	
	        HideBestValue();
	        HideMostPopular();
	        // Special has no Show/Hide pair of its own, so its Hidden flag is set through the
	        // accessor.
	        Special.Hidden = true;
	    }
	
	    public void HidePriceDiscount()
	    {
	        _badgeDiscountPercent.Hidden = true;
	    }
	
	    // Thin wrapper: the shift is the withMgap state of percentContainer, and
	    // ResetShiftDiscountForMGAP posts withoutMgap.
	    public void ShiftDiscountForMGAP()
	    {
	        PercentContainer_WithMgap();
	    }
	
	    public void ResetShiftDiscountForMGAP()
	    {
	        PercentContainer_WithoutMgap();
	    }
	
	    // The SubTitle and booster-info methods return the scene templates under sku names. For
	    // boosters, LevelBoom maps to boosterInfo_0, MegaBonanza to boosterInfo_1 and StarDice to
	    // boosterInfo_2.
	    public string SubTitleGemsText()
	    {
	        return TitleLine1GemsText;
	    }
	
	    public string SubTitleCoinsText()
	    {
	        return TitleLine1CoinsText;
	    }
	
	    public string SubTitleBoosterText()
	    {
	        return TitleLine1BoosterText;
	    }
	
	    public string LevelBoomBoosterInfoText()
	    {
	        return BoosterInfo0Text;
	    }
	
	    public string MegaBonanzaBoosterInfoText()
	    {
	        return BoosterInfo1Text;
	    }
	
	    public string StarDiceBoosterInfoText()
	    {
	        return BoosterInfo2Text;
	    }
	
	    // Showing posts show, while hiding posts default rather than a hide event. Hiding is
	    // therefore a return to the node's default state.
	    public void ShowSlotoBucksIndication()
	    {
	        SlotoBucksIndication_Show();
	    }
	
	    public void HideSlotoBucksIndication()
	    {
	        SlotoBucksIndication_Default();
	    }
	
	    #endregion
	
	    #endregion
	
	    #region Event invokers
	
	    // Each invoker posts one named event to one node's state machine and returns. The strings
	    // are passed exactly as written, mixed casing included (coins beside Gems, static beside
	    // Middle), so changing one changes which scene event is requested. Nothing here tracks the
	    // current state or orders the calls.
	    public void PpOptionContainer_Static()
	    {
	        _ppOptionContainer.PostStateMachineEvent("static");
	    }
	
	    public void PpOptionContainer_PpShow()
	    {
	        _ppOptionContainer.PostStateMachineEvent("ppShow");
	    }
	
	    public void PpOptionContainer_PpHide()
	    {
	        _ppOptionContainer.PostStateMachineEvent("ppHide");
	    }
	
	    // The body states toggle between showing key benefits only and expanding or shrinking the
	    // extra benefits.
	    public void Body_KeyBenefitsOnly()
	    {
	        _body.PostStateMachineEvent("keyBenefitsOnly");
	    }
	
	    public void Body_ExpandBenefits()
	    {
	        _body.PostStateMachineEvent("expandBenefits");
	    }
	
	    public void Body_ShrinkBenefits()
	    {
	        _body.PostStateMachineEvent("shrinkBenefits");
	    }
	
	
	    // Buttons share the noSoundHover, yesSoundHover and up events. The expand arrow adds
	    // expand, up1, shrink and shrink2 on top of those.
	    public void Btn_expandArrow_NoSoundHover()
	    {
	        _btn_expandArrow.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void Btn_expandArrow_YesSoundHover()
	    {
	        _btn_expandArrow.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void Btn_expandArrow_Up()
	    {
	        _btn_expandArrow.PostStateMachineEvent("up");
	    }
	
	    public void Btn_expandArrow_Expand()
	    {
	        _btn_expandArrow.PostStateMachineEvent("expand");
	    }
	
	    public void Btn_expandArrow_Up1()
	    {
	        _btn_expandArrow.PostStateMachineEvent("up1");
	    }
	
	    public void Btn_expandArrow_Shrink()
	    {
	        _btn_expandArrow.PostStateMachineEvent("shrink");
	    }
	
	    public void Btn_expandArrow_Shrink2()
	    {
	        _btn_expandArrow.PostStateMachineEvent("shrink2");
	    }
	
	
	    // The text container takes Middle, TopShow, MiddleShow and MiddleAnim; these are the only
	    // capitalized event names among its siblings.
	    public void TxtContainer_Middle()
	    {
	        _txtContainer.PostStateMachineEvent("Middle");
	    }
	
	    public void TxtContainer_TopShow()
	    {
	        _txtContainer.PostStateMachineEvent("TopShow");
	    }
	
	    public void TxtContainer_MiddleShow()
	    {
	        _txtContainer.PostStateMachineEvent("MiddleShow");
	    }
	
	    public void TxtContainer_MiddleAnim()
	    {
	        _txtContainer.PostStateMachineEvent("MiddleAnim");
	    }
	
	
	    // The four Buy_* events are posted to the buy node, which is the parent of all five
	    // purchase buttons.
	    public void Buy_BuyButtonRegular()
	    {
	        _buy.PostStateMachineEvent("BuyButtonRegular");
	    }
	
	    public void Buy_BuyButtonWithDiscountPercent()
	    {
	        _buy.PostStateMachineEvent("BuyButtonWithDiscountPercent");
	    }
	
	    public void Buy_BuyButtonTwoWithDescription()
	    {
	        _buy.PostStateMachineEvent("BuyButtonTwoWithDescription");
	    }
	
	    public void Buy_BuyButtonWithDescription()
	    {
	        _buy.PostStateMachineEvent("BuyButtonWithDescription");
	    }
	
	
	    public void BuyBtnRegular_NoSoundHover()
	    {
	        _buyBtnRegular.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void BuyBtnRegular_YesSoundHover()
	    {
	        _buyBtnRegular.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void BuyBtnRegular_Up()
	    {
	        _buyBtnRegular.PostStateMachineEvent("up");
	    }
	
	
	    public void SlotoBucksIndication_Default()
	    {
	        _slotoBucksIndication.PostStateMachineEvent("default");
	    }
	
	    public void SlotoBucksIndication_Show()
	    {
	        _slotoBucksIndication.PostStateMachineEvent("show");
	    }
	
	
	    // Switches the regular button's price container between its regularPrice and discountPrice
	    // states. The price nodes for each state are filled by the setters above.
	    public void PriceTxtContainer_RegularPrice()
	    {
	        _priceTxtContainer.PostStateMachineEvent("regularPrice");
	    }
	
	    public void PriceTxtContainer_DiscountPrice()
	    {
	        _priceTxtContainer.PostStateMachineEvent("discountPrice");
	    }
	
	
	    public void BuyBtnDiscountSmall_NoSoundHover()
	    {
	        _buyBtnDiscountSmall.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void BuyBtnDiscountSmall_YesSoundHover()
	    {
	        _buyBtnDiscountSmall.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void BuyBtnDiscountSmall_Up()
	    {
	        _buyBtnDiscountSmall.PostStateMachineEvent("up");
	    }
	
	
	    public void PercentContainer_WithoutMgap()
	    {
	        _percentContainer.PostStateMachineEvent("withoutMgap");
	    }
	
	    public void PercentContainer_WithMgap()
	    {
	        _percentContainer.PostStateMachineEvent("withMgap");
	    }
	
	
	    public void LeftBuyButton_NoSoundHover()
	    {
	        _leftBuyButton.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void LeftBuyButton_YesSoundHover()
	    {
	        _leftBuyButton.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void LeftBuyButton_Up()
	    {
	        _leftBuyButton.PostStateMachineEvent("up");
	    }
	
	
	    public void RightBuyButton_NoSoundHover()
	    {
	        _rightBuyButton.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void RightBuyButton_YesSoundHover()
	    {
	        _rightBuyButton.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void RightBuyButton_Up()
	    {
	        _rightBuyButton.PostStateMachineEvent("up");
	    }
	
	
	    public void BuyBtnWihtDescription_Up()
	    {
	        _buyBtnWihtDescription.PostStateMachineEvent("up");
	    }
	
	    public void BuyBtnWihtDescription_NoSoundHover()
	    {
	        _buyBtnWihtDescription.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void BuyBtnWihtDescription_YesSoundHover()
	    {
	        _buyBtnWihtDescription.PostStateMachineEvent("yesSoundHover");
	    }
	
	
	    // Posts the MgapContainer states. The companion percentContainer shift is handled by the
	    // PercentContainer_* methods.
	    public void MgapContainer_Default()
	    {
	        _mgapContainer.PostStateMachineEvent("default");
	    }
	
	    public void MgapContainer_LuckySpin()
	    {
	        _mgapContainer.PostStateMachineEvent("luckySpin");
	    }
	
	    public void MgapContainer_CoctailBonus()
	    {
	        _mgapContainer.PostStateMachineEvent("coctailBonus");
	    }
	
	
	    public void InfoBtn_NoSoundHover()
	    {
	        _infoBtn.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void InfoBtn_YesSoundHover()
	    {
	        _infoBtn.PostStateMachineEvent("yesSoundHover");
	    }
	
	    public void InfoBtn_Up()
	    {
	        _infoBtn.PostStateMachineEvent("up");
	    }
	
	
	    // The badge container and the sale-price badge container each take static, hide and show.
	    // These are separate from the direct sprite Hidden flags set by the badge methods.
	    public void ContainerBadges_Static()
	    {
	        _containerBadges.PostStateMachineEvent("static");
	    }
	
	    public void ContainerBadges_Hide()
	    {
	        _containerBadges.PostStateMachineEvent("hide");
	    }
	
	    public void ContainerBadges_Show()
	    {
	        _containerBadges.PostStateMachineEvent("show");
	    }
	
	
	    // Four coupon states: plain shimmer and applied, each with and without extra.
	    public void Coupon_CouponShimmer()
	    {
	        _coupon.PostStateMachineEvent("CouponShimmer");
	    }
	
	    public void Coupon_CouponApplied()
	    {
	        _coupon.PostStateMachineEvent("CouponApplied");
	    }
	
	    public void Coupon_CouponWithExtra()
	    {
	        _coupon.PostStateMachineEvent("CouponWithExtra");
	    }
	
	    public void Coupon_CouponWithExtraApplied()
	    {
	        _coupon.PostStateMachineEvent("CouponWithExtraApplied");
	    }
	
	
	    // The icon container adds a couponApplied state beside static, hide and show.
	    public void IconContainer_Static()
	    {
	        _iconContainer.PostStateMachineEvent("static");
	    }
	
	    public void IconContainer_Hide()
	    {
	        _iconContainer.PostStateMachineEvent("hide");
	    }
	
	    public void IconContainer_Show()
	    {
	        _iconContainer.PostStateMachineEvent("show");
	    }
	
	    public void IconContainer_CouponApplied()
	    {
	        _iconContainer.PostStateMachineEvent("couponApplied");
	    }
	
	
	    // Icons_* post one event per icon set to the Icons node. Gems is the only capitalized name
	    // in this group.
	    public void Icons_Default()
	    {
	        _icons.PostStateMachineEvent("default");
	    }
	
	    public void Icons_Coins()
	    {
	        _icons.PostStateMachineEvent("coins");
	    }
	
	    public void Icons_Gems()
	    {
	        _icons.PostStateMachineEvent("Gems");
	    }
	
	    public void Icons_LevelBoom()
	    {
	        _icons.PostStateMachineEvent("levelBoom");
	    }
	
	    public void Icons_MegaBananza()
	    {
	        _icons.PostStateMachineEvent("megaBananza");
	    }
	
	    public void Icons_StarDice()
	    {
	        _icons.PostStateMachineEvent("starDice");
	    }
	
	    public void Icons_Holder()
	    {
	        _icons.PostStateMachineEvent("holder");
	    }
	
	
	    // Nine numbered coin states, coins1 through coins9, and further below six gem states,
	    // Gems1 through Gems6. No method here takes a number, so mapping an amount to a tier is
	    // left to callers.
	    public void CoinsContainer_Coins1()
	    {
	        _coinsContainer.PostStateMachineEvent("coins1");
	    }
	
	    public void CoinsContainer_Coins2()
	    {
	        _coinsContainer.PostStateMachineEvent("coins2");
	    }
	
	    public void CoinsContainer_Coins3()
	    {
	        _coinsContainer.PostStateMachineEvent("coins3");
	    }
	
	    public void CoinsContainer_Coins4()
	    {
	        _coinsContainer.PostStateMachineEvent("coins4");
	    }
	
	    public void CoinsContainer_Coins5()
	    {
	        _coinsContainer.PostStateMachineEvent("coins5");
	    }
	
	    public void CoinsContainer_Coins6()
	    {
	        _coinsContainer.PostStateMachineEvent("coins6");
	    }
	
	    public void CoinsContainer_Coins7()
	    {
	        _coinsContainer.PostStateMachineEvent("coins7");
	    }
	
	    public void CoinsContainer_Coins8()
	    {
	        _coinsContainer.PostStateMachineEvent("coins8");
	    }
	
	    public void CoinsContainer_Coins9()
	    {
	        _coinsContainer.PostStateMachineEvent("coins9");
	    }
	
	
	    public void GemsContainer_Gems1()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems1");
	    }
	
	    public void GemsContainer_Gems2()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems2");
	    }
	
	    public void GemsContainer_Gems3()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems3");
	    }
	
	    public void GemsContainer_Gems4()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems4");
	    }
	
	    public void GemsContainer_Gems5()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems5");
	    }
	
	    public void GemsContainer_Gems6()
	    {
	        _gemsContainer.PostStateMachineEvent("Gems6");
	    }
	
	
	    public void ContainerBadgesSalePrice_Static()
	    {
	        _containerBadgesSalePrice.PostStateMachineEvent("static");
	    }
	
	    public void ContainerBadgesSalePrice_Hide()
	    {
	        _containerBadgesSalePrice.PostStateMachineEvent("hide");
	    }
	
	    public void ContainerBadgesSalePrice_Show()
	    {
	        _containerBadgesSalePrice.PostStateMachineEvent("show");
	    }
	
	
	    // Posts the back button's up and hover events. Its label text is the txt_back node found
	    // beneath it.
	    public void Btn_back_Up()
	    {
	        _btn_back.PostStateMachineEvent("up");
	    }
	
	    public void Btn_back_NoSoundHover()
	    {
	        _btn_back.PostStateMachineEvent("noSoundHover");
	    }
	
	    public void Btn_back_YesSoundHover()
	    {
	        _btn_back.PostStateMachineEvent("yesSoundHover");
	    }
	
	
	    // Each method posts the state for one booster's description block. The matching text comes
	    // from the booster-info methods above.
	    public void DescriptionTxt_LevelBoomTxt()
	    {
	        _descriptionTxt.PostStateMachineEvent("LevelBoomTxt");
	    }
	
	    public void DescriptionTxt_MegaBananzaTxt()
	    {
	        _descriptionTxt.PostStateMachineEvent("MegaBananzaTxt");
	    }
	
	    public void DescriptionTxt_StarDiceTxt()
	    {
	        _descriptionTxt.PostStateMachineEvent("StarDiceTxt");
	    }
	
	
	    #endregion
	
	    #region Node lookup
	
	    // Resolves every node field from the scene in top-down order. Each FindById runs on a node
	    // assigned earlier in this method, so moving a line above the one that fills its parent
	    // would call FindById on a null field. base.InitializeComponents runs only after all
	    // fields are filled.
	    protected override void InitializeComponents()
	    {
	        // _sceneObject is used only for the root. Every other search is scoped inside
	        // ppOptionContainer or one of its found descendants.
	        _ppOptionContainer = _sceneObject.FindById<ControlNode>("ppOptionContainer");
	        _body = _ppOptionContainer.FindById<ControlNode>("body");
	        _txtContainer = _ppOptionContainer.FindById<ControlNode>("txtContainer");
	        _buy = _ppOptionContainer.FindById<ControlNode>("buy");
	        _mgapContainer = _ppOptionContainer.FindById<ControlNode>("MgapContainer");
	        _infoBtn = _ppOptionContainer.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("infoBtn");
	        _containerBadges = _ppOptionContainer.FindById<ControlNode>("ContainerBadges");
	        _iconContainer = _ppOptionContainer.FindById<ControlNode>("IconContainer");
	        _containerBadgesSalePrice = _ppOptionContainer.FindById<ControlNode>("ContainerBadgesSalePrice");
	        _btn_back = _ppOptionContainer.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("btn_back");
	        _descriptionTxt = _ppOptionContainer.FindById<ControlNode>("DescriptionTxt");
	        _keyBenefitsContainer = _body.FindById<RasterizerNode>("keyBenefitsContainer");
	        _btn_expandArrow = _body.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("btn_expandArrow");
	        _purchase = _body.FindById<ContainerNode>("purchase");
	        _extraBenefitsContainer = _body.FindById<RasterizerNode>("extraBenefitsContainer");
	        _line1_texts = _txtContainer.FindById<ContainerNode>("line1_texts");
	        _line0_texts = _txtContainer.FindById<ContainerNode>("line0_texts");
	        _buyBtnRegular = _buy.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("BuyBtnRegular");
	        _buyBtnDiscountSmall = _buy.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("BuyBtnDiscountSmall");
	        _leftBuyButton = _buy.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("leftBuyButton");
	        _rightBuyButton = _buy.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("rightBuyButton");
	        _buyBtnWihtDescription = _buy.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("BuyBtnWihtDescription");
	        _extra = _containerBadges.FindById<ContainerNode>("Extra");
	        _mostPopular = _containerBadges.FindById<SpriteNode>("MostPopular");
	        _bestValue = _containerBadges.FindById<SpriteNode>("BestValue");
	        _special = _containerBadges.FindById<SpriteNode>("Special");
	        _coupon = _containerBadges.FindById<ControlNode>("Coupon");
	        _icons = _iconContainer.FindById<ControlNode>("Icons");
	        _badgeDiscountPercent = _containerBadgesSalePrice.FindById<ContainerNode>("badgeDiscountPercent");
	        _txt_back = _btn_back.FindById<BitmapTextNode>("txt_back");
	        _text_loc = _descriptionTxt.FindById<ContainerNode>("text_loc");
	        _boosterInfoFootnote = _descriptionTxt.FindById<MultilineBitmapTextNode>("boosterInfoFootnote");
	        _txtSeeMore = _btn_expandArrow.FindById<BitmapTextNode>("txtSeeMore");
	        _txtSeeLess = _btn_expandArrow.FindById<BitmapTextNode>("txtSeeLess");
	        _txtPurchaseBenefits = _purchase.FindById<BitmapTextNode>("txtPurchaseBenefits");
	        _title_line1 = _line1_texts.FindById<BitmapTextNode>("title_line1");
	        _title_line0 = _line0_texts.FindById<MultilineBitmapTextNode>("title_line0");
	        _slotoBucksIndication = _buyBtnRegular.FindById<ControlNode>("slotoBucksIndication");
	        _priceTxtContainer = _buyBtnRegular.FindById<ControlNode>("priceTxtContainer");
	        // These use the same ids as the priceTxtContainer lookups further down. Scoping the
	        // search to BuyBtnDiscountSmall returns this button's nodes rather than those in the
	        // regular button.
	        _txt_price = _buyBtnDiscountSmall.FindById<BitmapTextNode>("Txt_price");
	        _discountTxt_price = _buyBtnDiscountSmall.FindById<BitmapTextNode>("discountTxt_price");
	        _percentContainer = _buyBtnDiscountSmall.FindById<ControlNode>("percentContainer");
	        _txt_price_2 = _buyBtnWihtDescription.FindById<BitmapTextNode>("Txt_price_2");
	        _extraText = _extra.FindById<MultilineBitmapTextNode>("ExtraText");
	        _extraTextMore = _extra.FindById<BitmapTextNode>("ExtraTextMore");
	        _couponEvent = _coupon.FindById<ContainerNode>("couponEvent");
	        _coinsContainer = _icons.FindById<ControlNode>("CoinsContainer");
	        _gemsContainer = _icons.FindById<ControlNode>("GemsContainer");
	        _placeIconContainer = _icons.FindById<ContainerNode>("PlaceIconContainer");
	        _badgeDiscountText = _badgeDiscountPercent.FindById<BitmapTextNode>("badgeDiscountText");
	        // Searches for id badgeDiscountPercent inside the container of the same id, so the
	        // result is the inner text node.
	        _badgeDiscountPercentbadgeDiscountPercent = _badgeDiscountPercent.FindById<BitmapTextNode>("badgeDiscountPercent");
	        _boosterInfo = _text_loc.FindById<MultilineBitmapTextNode>("boosterInfo");
	        // The same id, texts, is searched under three different parents. Each result is a
	        // different node, and each is the parent of the template lookups that follow.
	        _line1_textstexts = _line1_texts.FindById<ContainerNode>("texts");
	        _line0_textstexts = _line0_texts.FindById<ContainerNode>("texts");
	        _text_loctexts = _text_loc.FindById<ContainerNode>("texts");
	        // Price and description repeat across the left, right and with-description buttons.
	        // The button searched decides which node is returned.
	        _leftBuyButtonPrice = _leftBuyButton.FindById<BitmapTextNode>("Price");
	        _rightBuyButtonPrice = _rightBuyButton.FindById<BitmapTextNode>("Price");
	        _leftBuyButtondescription = _leftBuyButton.FindById<BitmapTextNode>("description");
	        _rightBuyButtondescription = _rightBuyButton.FindById<BitmapTextNode>("description");
	        _buyBtnWihtDescriptiondescription = _buyBtnWihtDescription.FindById<BitmapTextNode>("description");
	        _plural_day_zero = _line1_textstexts.FindById<BitmapTextNode>("plural_day_zero");
	        _plural_day_one = _line1_textstexts.FindById<BitmapTextNode>("plural_day_one");
	        _plural_day_two = _line1_textstexts.FindById<BitmapTextNode>("plural_day_two");
	        _plural_day_few = _line1_textstexts.FindById<BitmapTextNode>("plural_day_few");
	        _plural_day_many = _line1_textstexts.FindById<BitmapTextNode>("plural_day_many");
	        _plural_day_other = _line1_textstexts.FindById<BitmapTextNode>("plural_day_other");
	        _expires = _line1_textstexts.FindById<BitmapTextNode>("expires");
	        _title_line1_was = _line1_textstexts.FindById<BitmapTextNode>("title_line1_was");
	        _title_line1_coins = _line1_textstexts.FindById<BitmapTextNode>("title_line1_coins");
	        _title_line1_booster = _line1_textstexts.FindById<BitmapTextNode>("title_line1_booster");
	        _title_line1_gems = _line1_textstexts.FindById<BitmapTextNode>("title_line1_gems");
	        _title_line0_mega = _line0_textstexts.FindById<MultilineBitmapTextNode>("title_line0_mega");
	        _title_line0_level = _line0_textstexts.FindById<MultilineBitmapTextNode>("title_line0_level");
	        _title_line0_star = _line0_textstexts.FindById<MultilineBitmapTextNode>("title_line0_star");
	        _priceTxtContainerTxt_price = _priceTxtContainer.FindById<BitmapTextNode>("Txt_price");
	        _priceTxtContainerdiscountTxt_price = _priceTxtContainer.FindById<BitmapTextNode>("discountTxt_price");
	        _discountPercent = _percentContainer.FindById<BitmapTextNode>("DiscountPercent");
	        _applied = _couponEvent.FindById<BitmapTextNode>("applied");
	        _text_coupon = _couponEvent.FindById<BitmapTextNode>("text_coupon");
	        _boosterInfo_2 = _text_loctexts.FindById<MultilineBitmapTextNode>("boosterInfo_2");
	        _boosterInfo_1 = _text_loctexts.FindById<MultilineBitmapTextNode>("boosterInfo_1");
	        _boosterInfo_0 = _text_loctexts.FindById<MultilineBitmapTextNode>("boosterInfo_0");
	        // The only multi-node lookup. Every coupon node under couponEvent is returned as a
	        // read-only collection.
	        _couponEventcoupon = _couponEvent.FindAllById<BitmapTextNode>("coupon");
	        
	        // Called last, so base initialization runs with every node field already assigned.
	        base.InitializeComponents();
	    }
	
	    #endregion
	}
	#endregion
}
#pragma warning restore
