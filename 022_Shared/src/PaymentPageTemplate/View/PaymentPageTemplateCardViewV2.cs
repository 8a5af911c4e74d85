/*
 * Drives an offer payment card built from a scene resource. InitializeComponents binds named scene
 * nodes to fields, and the constructor then wires the plural timer text resolver, the four benefit
 * placeholders, the dynamic asset handlers and the buy button. The public methods change texts,
 * swap node children or post named events to the state machines of those nodes. Callers supply
 * price, discount, timer and purchase-count values, choose a benefits layout and a coupon badge
 * state, and pass downloaded streams to the CustomGraphicAssetsHandlers entry for each asset key.
 * Outward signals go through BuyButtonClicked, Expired and Disposing.
 */
namespace PaymentPageTemplate.View
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ContentSystem.Scenes;
    using Core;
    using Evtero.Components;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Graphics;
    using Evtero.Renderers;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls.V3;
    using SYDENOR.Common.UI.SceneResources;
    using SYDENOR.Common.Utils;
    using BRITEVEX.DynamicAssets.API;
    using SM.Localization.API.PluralText;

    [SceneResource(@"PaymentPageTemplateOption/sceneOfferPaymentPage.object", ScreenConstructor.SharedCM, SceneVersion.Version_1)]
    public class PaymentPageTemplateCardViewV2
        : UIControlV3, IPaymentPageTemplateCardViewV2
    {
        /// <summary>
        /// Format template with one {0} slot. The six txtTimer_day_* nodes bound in
        /// InitializeComponents carry the suffixes zero, one, two, few, many and other, the plural
        /// category names. The template is passed to InitFromArt together with the timer node.
        /// </summary>
        private const string PluralDayTemplate = "txtTimer_day_{0}";

        /// <summary>
        /// Created once in the constructor and kept as the only child of _iconImage;
        /// SetDynamicMainIcon only swaps its stream, and Dispose disposes it.
        /// </summary>
        private readonly WebImageNode _dynamicMainIcon;
        /// <summary>
        /// Maps an asset key to the handler that applies a downloaded image stream. It is filled in
        /// the constructor with the keys background and main_icon and exposed as is through
        /// CustomGraphicAssetsHandlers.
        /// </summary>
        private readonly Dictionary<string, Action<Stream>> _customGraphicAssetsHandlers;
        /// <summary>
        /// Starts empty in this class. As a field initializer it exists before the base constructor
        /// runs, and callers reach it through CustomTextsAssetsHandlers.
        /// </summary>
        private readonly Dictionary<string, Action<string>> _customTextsAssetsHandlers = new Dictionary<string, Action<string>>();

        /// <summary>
        /// Maps benefit slot indexes 0 to 3 to their placeholder containers; SetBenefit uses the
        /// keys to skip any index outside that range.
        /// </summary>
        private readonly Dictionary<int, ContainerNode> _placeholders;

        private readonly IPluralTextResolver _textResolver;

        /// <summary>
        /// The body reads _timer, the benefit placeholders, _iconImage and _buyBtnRegular, which
        /// are only assigned in InitializeComponents, so they have to be set by the time the base
        /// constructor returns. Without that they would still be null here.
        /// </summary>
        public PaymentPageTemplateCardViewV2(ContainerNode node, IHierarchicContentManager contentManager, SYDENOR.Common.Network.IWebImageLoader webImageLoader, IPluralTextResolver textResolver)
            : base(node, contentManager)
        {
            _textResolver = textResolver
                .InitFromArt(_timer, PluralDayTemplate);

            _placeholders = new Dictionary<int, ContainerNode>
                            {
                                {0, _benefitPlaceholder_0},
                                {1, _benefitPlaceholder_1},
                                {2, _benefitPlaceholder_2},
                                {3, _benefitPlaceholder_3}
                            };

            _customGraphicAssetsHandlers = new Dictionary<string, Action<Stream>>
                {
                    {"background", SetDynamicBackground},
                    {"main_icon", SetDynamicMainIcon}
                };

            // Any art children of _iconImage are removed and replaced by the web image node, so
            // later icon updates only need to set this node's stream.
            _dynamicMainIcon = new WebImageNode(Game, webImageLoader, true);
            ReplaceContainerChildren(_iconImage, _dynamicMainIcon);
            // The lambda reads the BuyButtonClicked field at click time, so handlers added after
            // construction are still called. The event's empty default delegate keeps the call
            // from hitting null.
            _buyBtnRegular.Clicked += () => BuyButtonClicked();
        }

        public void SetPrice(string text)
        {
            _txt_price.TextLineRenderer.Text = text;
        }

        public void SetDiscountPercentage(double percentage)
        {
            // The cast truncates toward zero, so 33.9 shows as 33; nothing is rounded or appended
            // to the number.
            _txtSaleBig.TextRenderer.Text = ((int)percentage).ToString();
        }

        public void ShowSlotoBucksIndication()
        {
            SlotoBucksIndication_Show();
        }

        public void ShowLuckySpinIndication()
        {
            LuckySpinIndication_LuckySpin();
        }

        /// <summary>
        /// The single-coupon and multiple-coupon badges each have an idle event, posted by the
        /// plain methods, and a show event, posted by the Animated variants.
        /// </summary>
        public void ShowSingleCouponBadge()
        {
            Coupon_IdleCouponApplied();
        }

        public void ShowSingleCouponBadgeAnimated()
        {
            Coupon_ShowCouponApplied();
        }

        public void ShowMultipleCouponsBadge()
        {
            Coupon_IdleCouponsApplied();
        }

        public void ShowMultipleCouponsBadgeAnimated()
        {
            Coupon_ShowCouponsApplied();
        }

        public void ShowCouponParticlesAnimation()
        {
            ParticleAnim_ShowAnim();
        }

        public ControlNode Coupon
        {
            get { return _coupon; }
        }

        public Dictionary<string, Action<Stream>> CustomGraphicAssetsHandlers
        {
            get
            {
                return _customGraphicAssetsHandlers;
            }
        }

        public Dictionary<string, Action<string>> CustomTextsAssetsHandlers
        {
            get
            {
                return _customTextsAssetsHandlers;
            }
        }

        /// <summary>
        /// Each call builds a new ImageStreamNode and replaces whatever the dynamic background
        /// container held, so only the latest stream remains. The default sprite is then hidden,
        /// and no method in this class shows it again.
        /// </summary>
        private void SetDynamicBackground(Stream image)
        {
            var dynamicImage = new ImageStreamNode(Game);
            dynamicImage.SetStream(image);

            ReplaceContainerChildren(_dynamicBackground, dynamicImage);
            HideDefaultBackground();
        }

        /// <summary>
        /// Sets the stream on the reused icon node, then gives its sprite renderer center stretch
        /// mode with centered horizontal and vertical alignment.
        /// </summary>
        private void SetDynamicMainIcon(Stream image)
        {
            _dynamicMainIcon.Stream = image;
            _dynamicMainIcon.SpriteReferenceNode.NormalSpriteRenderer.StretchMode = StretchMode.Center;
            _dynamicMainIcon.SpriteReferenceNode.NormalSpriteRenderer.HorizontalAlignment = HAlignment.Center;
            _dynamicMainIcon.SpriteReferenceNode.NormalSpriteRenderer.VerticalAlignment = VAlignment.Middle;
        }

        /// <summary>
        /// Clears every existing child first, so the container ends up with exactly this one child.
        /// </summary>
        private static void ReplaceContainerChildren(ContainerNode container, AbstractNode child)
        {
            container.RemoveAllChildren();
            container.AddChild(child);
        }

        private void HideDefaultBackground()
        {
            _defaultBackground.Hidden = true;
        }

        /// <summary>
        /// Each layout method posts the matching event to the benefits state machine. The layout is
        /// independent of SetBenefit, so filling placeholders does not change it by itself.
        /// </summary>
        public void WithOneBenefit()
        {
            Benefits_OneBenefit();
        }

        public void WithTwoBenefits()
        {
            Benefits_TwoBenefits();
        }

        public void WithThreeBenefits()
        {
            Benefits_ThreeBenefits();
        }

        public void WithFourBenefits()
        {
            Benefits_FourBenefits();
        }

        /// <summary>
        /// Replaces the placeholder's content with the given icon. An index such as 4 or -1 is not
        /// a key and is ignored without error. Calling twice for the same index keeps only the last
        /// icon.
        /// </summary>
        public void SetBenefit(int index, ContainerNode icon)
        {
            if (_placeholders.ContainsKey(index))
            {
                _placeholders[index].RemoveAllChildren();
                _placeholders[index].AddChild(icon);
            }
        }

        /// <summary>
        /// Formats the remaining time from its tick count, using the plural resolver set up in the
        /// constructor, and writes the result into the timer text node.
        /// </summary>
        public void SetTimerText(TimeSpan timeToFinish)
        {
            var text = TimeFormatter.FormatTimeToEndExtendedHoursTextResolver(timeToFinish.Ticks, 24, _textResolver);
            _txtTimer.TextRenderer.Text = text;
        }

        public void SetRemainingPurchaseCount(int count)
        {
            _txtAvailable.TextRenderer.Text = count.ToString();
        }

        public void SetShowTimerAndPurchaseLimitState()
        {
            Timer_TimerAvailabilityAnim();
        }

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event Action BuyButtonClicked = () => { };

        // Event sent as a result of running out of time in the offer
        public event Action Expired = () => { };

        public event Action Disposing = () => { };

        public void FireTimerEnded()
        {
            Expired();
        }

        public void ShowSaleBadge()
        {
            _saleBadgeBig.Hidden = false;
        }

        public void HideSaleBadge()
        {
            _saleBadgeBig.Hidden = true;
        }

        /// <summary>
        /// The web icon node is disposed before the base class. Disposing is raised only when
        /// disposing is true, and only after the base cleanup has finished.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _dynamicMainIcon.DisposeIfNotNull();

            base.Dispose(disposing);

            if (disposing)
            {
                Disposing();
            }
        }

        /// <summary>
        /// Each of these methods posts one named event to a scene node's state machine. The string
        /// must match an event defined in the scene art, and the method names follow the pattern
        /// node_event.
        /// </summary>
        public void OfferPaymentPage_Show()
        {
            _offerPaymentPage.PostStateMachineEvent("show");
        }

        public void OfferPaymentPage_Default()
        {
            _offerPaymentPage.PostStateMachineEvent("default");
        }

        public void Benefits_OneBenefit()
        {
            _benefits.PostStateMachineEvent("oneBenefit");
        }

        public void Benefits_TwoBenefits()
        {
            _benefits.PostStateMachineEvent("twoBenefits");
        }

        public void Benefits_ThreeBenefits()
        {
            _benefits.PostStateMachineEvent("threeBenefits");
        }

        public void Benefits_FourBenefits()
        {
            _benefits.PostStateMachineEvent("fourBenefits");
        }

        public void Benefits_Default()
        {
            _benefits.PostStateMachineEvent("default");
        }

        public void ParticleAnim_Default()
        {
            _particleAnim.PostStateMachineEvent("default");
        }

        public void ParticleAnim_ShowAnim()
        {
            _particleAnim.PostStateMachineEvent("showAnim");
        }

        public void Timer_StaticTimer()
        {
            _timer.PostStateMachineEvent("staticTimer");
        }

        public void Timer_TimerAvailabilityAnim()
        {
            _timer.PostStateMachineEvent("timerAvailabilityAnim");
        }

        public void Coupon_Default()
        {
            _coupon.PostStateMachineEvent("default");
        }

        public void Coupon_ShowCoupon()
        {
            _coupon.PostStateMachineEvent("showCoupon");
        }

        public void Coupon_IdleCoupon()
        {
            _coupon.PostStateMachineEvent("idleCoupon");
        }

        public void Coupon_ShowCouponApplied()
        {
            _coupon.PostStateMachineEvent("showCouponApplied");
        }

        public void Coupon_IdleCouponApplied()
        {
            _coupon.PostStateMachineEvent("idleCouponApplied");
        }

        public void Coupon_ShowCouponsApplied()
        {
            _coupon.PostStateMachineEvent("showCouponsApplied");
        }

        public void Coupon_IdleCouponsApplied()
        {
            _coupon.PostStateMachineEvent("idleCouponsApplied");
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

        public void LuckySpinIndication_Default()
        {
            _luckySpinIndication.PostStateMachineEvent("default");
        }

        public void LuckySpinIndication_LuckySpin()
        {
            _luckySpinIndication.PostStateMachineEvent("luckySpin");
        }

        /// <summary>
        /// Looks nodes up by id under their parent node rather than from the scene root, so an id
        /// used twice, such as texts at the root and under the timer, resolves to different nodes.
        /// Parents must be assigned before their children are searched. base.InitializeComponents
        /// runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            this._offerPaymentPage = this._sceneObject.FindById<ControlNode>("offerPaymentPage");
            this._txt = this._sceneObject.FindById<BitmapTextNode>("txt");
            this._texts = this._sceneObject.FindById<ControlNode>("texts");
            this._defaultBackground = this._offerPaymentPage.FindById<SpriteNode>("defaultBackground");
            this._dynamicBackground = this._offerPaymentPage.FindById<ContainerNode>("dynamicBackground");
            this._benefits = this._offerPaymentPage.FindById<ControlNode>("benefits");
            this._timer = this._offerPaymentPage.FindById<ControlNode>("timer");
            this._saleBadgeBig = this._offerPaymentPage.FindById<ContainerNode>("saleBadgeBig");
            this._coupon = this._offerPaymentPage.FindById<ControlNode>("Coupon");
            this._buyBtnRegular = this._offerPaymentPage.FindById<ButtonNode>("BuyBtnRegular");
            this._luckySpinIndication = this._offerPaymentPage.FindById<ControlNode>("luckySpinIndication");
            this._txt_slotoCards = this._texts.FindById<BitmapTextNode>("txt_slotoCards");
            this._iconImage = this._benefits.FindById<ContainerNode>("iconImage");
            this._benefitPlaceholder_0 = this._benefits.FindById<ContainerNode>("benefitPlaceholder_0");
            this._particleAnim = this._benefits.FindById<ControlNode>("particleAnim");
            this._benefitPlaceholder_1 = this._benefits.FindById<ContainerNode>("benefitPlaceholder_1");
            this._benefitPlaceholder_2 = this._benefits.FindById<ContainerNode>("benefitPlaceholder_2");
            this._benefitPlaceholder_3 = this._benefits.FindById<ContainerNode>("benefitPlaceholder_3");
            this._txtTimer = this._timer.FindById<BitmapTextNode>("txtTimer");
            this._timertexts = this._timer.FindById<ContainerNode>("texts");
            this._txtAvailable = this._timer.FindById<BitmapTextNode>("txtAvailable");
            this._txtMoreBig = this._saleBadgeBig.FindById<BitmapTextNode>("txtMoreBig");
            this._txtSaleBig = this._saleBadgeBig.FindById<BitmapTextNode>("txtSaleBig");
            this._slotoBucksIndication = this._buyBtnRegular.FindById<ControlNode>("slotoBucksIndication");
            this._txt_price = this._buyBtnRegular.FindById<BitmapTextNode>("Txt_price");
            // FindAllById gathers every node with that id under the coupon node into a read-only
            // collection.
            this._couponcoupon = this._coupon.FindAllById<BitmapTextNode>("coupon");
            this._couponcoupons = this._coupon.FindAllById<BitmapTextNode>("coupons");
            this._coupontext_coupon = this._coupon.FindAllById<BitmapTextNode>("text_coupon");
            this._couponapplied = this._coupon.FindAllById<BitmapTextNode>("applied");
            this._txtTimer_day_zero = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_zero");
            this._txtTimer_day_one = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_one");
            this._txtTimer_day_two = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_two");
            this._txtTimer_day_few = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_few");
            this._txtTimer_day_many = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_many");
            this._txtTimer_day_other = this._timertexts.FindById<BitmapTextNode>("txtTimer_day_other");

            base.InitializeComponents();
        }

        /// <summary>
        /// These getters return the text currently shown by the art nodes, which is what the scene
        /// resource defines unless other code changes those nodes.
        /// </summary>
        public string TxtTimerDayZeroText
        {
            get { return _txtTimer_day_zero.GetVisualText(); }
        }

        public string TxtTimerDayOneText
        {
            get { return _txtTimer_day_one.GetVisualText(); }
        }

        public string TxtTimerDayTwoText
        {
            get { return _txtTimer_day_two.GetVisualText(); }
        }

        public string TxtTimerDayFewText
        {
            get { return _txtTimer_day_few.GetVisualText(); }
        }

        public string TxtTimerDayManyText
        {
            get { return _txtTimer_day_many.GetVisualText(); }
        }

        public string TxtTimerDayOtherText
        {
            get { return _txtTimer_day_other.GetVisualText(); }
        }

        public string TxtSlotoCardsText
        {
            get { return _txt_slotoCards.GetVisualText(); }
        }

        /// <summary>
        /// Public scene node references, all assigned in InitializeComponents and unset before it
        /// runs.
        /// </summary>
        public ControlNode _offerPaymentPage;

        public BitmapTextNode _txt;

        public ControlNode _texts;

        public SpriteNode _defaultBackground;

        public ContainerNode _dynamicBackground;

        public ControlNode _benefits;

        public ControlNode _timer;

        public ContainerNode _saleBadgeBig;

        public ControlNode _coupon;

        public ButtonNode _buyBtnRegular;

        public ControlNode _luckySpinIndication;

        public BitmapTextNode _txt_slotoCards;

        public ContainerNode _iconImage;

        public ContainerNode _benefitPlaceholder_0;

        public ControlNode _particleAnim;

        public ContainerNode _benefitPlaceholder_1;

        public ContainerNode _benefitPlaceholder_2;

        public ContainerNode _benefitPlaceholder_3;

        public BitmapTextNode _txtTimer;

        public ContainerNode _timertexts;

        public BitmapTextNode _txtAvailable;

        public BitmapTextNode _txtMoreBig;

        public BitmapTextNode _txtSaleBig;

        public ControlNode _slotoBucksIndication;

        public BitmapTextNode _txt_price;

        public IReadOnlyCollection<BitmapTextNode> _couponcoupon;

        public IReadOnlyCollection<BitmapTextNode> _couponcoupons;

        public IReadOnlyCollection<BitmapTextNode> _coupontext_coupon;

        public IReadOnlyCollection<BitmapTextNode> _couponapplied;

        public BitmapTextNode _txtTimer_day_zero;

        public BitmapTextNode _txtTimer_day_one;

        public BitmapTextNode _txtTimer_day_two;

        public BitmapTextNode _txtTimer_day_few;

        public BitmapTextNode _txtTimer_day_many;

        public BitmapTextNode _txtTimer_day_other;
    }
}
