/*
 * Implements a scene-backed UI control for one SKU item on a payment page. It is built from the
 * scene resource named in the attribute, and InitializeComponents binds its nodes by ID. The data
 * setters write strings into bitmap text nodes. The state methods post named events to the state
 * machines of the container, item, coupon and sale-badge nodes. Each public Set...State method
 * forwards to exactly one of those state methods. Disposing is raised after base disposal, and
 * only when disposing is true.
 */
using PaymentPageTemplate.API.View.Benefits;
namespace PaymentPageTemplate.View.Benefits
{
    using System.Collections.Generic;
    using ContentSystem.Scenes;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.Utils;
    using BRITEVEX.Presenters.Presenter;
    using BRITEVEX.SkuHandler.API.View;

    [SceneResource("PaymentPageTemplateOption/sceneSkuItem.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public class PaymentPageTemplateBenefitView : UIControlV3, IPaymentPageTemplateBenefitView, ISkuOwner, IPresenterView
    {
        /// <summary>
        /// The event starts with an empty handler, so Dispose can invoke it without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event System.Action Disposing = () => { };

        /// <summary>
        /// Clears the single-line and first multi-line descriptions at construction; _txt_1 is not
        /// cleared. These calls write to _txtMiddle and _txt_0, so they need those fields to be
        /// bound by the time the constructor body runs.
        /// </summary>
        public PaymentPageTemplateBenefitView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            this.SetSingleLineDescription(string.Empty);
            this.SetMultiLineDescription0(string.Empty);
        }

        #region Propeties implementation

        /// <summary>
        /// Exposes the coupon node found under _skuItem; it is null until InitializeComponents has
        /// run.
        /// </summary>
        public ControlNode Coupon
        {
            get { return _coupon; }
        }

        #endregion

        #region Methods and properties implementations

        #region Presenters

        public bool IsSupportText { get { return true; } }

        #endregion

        #region Setups

        /// <summary>
        /// Each Set...State method forwards to one state method below. For example,
        /// SetCoinsDefaultState posts "coins" to the _skuItem state machine, and
        /// SetGemsWithSaleState posts "gemsWithSale".
        /// </summary>
        public void SetCoinsDefaultState()
        {
            this.SkuItem_Coins();
        }

        public void SetCoinsWithSaleState()
        {
            this.SkuItem_CoinsWithSale();
        }

        public void SetCoinsApplyingCouponState()
        {
            this.SkuItem_CoinsApplyingCoupon();
        }

        public void SetGemsDefaultState()
        {
            this.SkuItem_Gems();
        }

        public void SetGemsWithSaleState()
        {
            this.SkuItem_GemsWithSale();
        }

        public void SetGemsApplyingCouponState()
        {
            this.SkuItem_GemsApplyingCoupon();
        }

        /// <summary>
        /// SkuItemContainer_SmallBenefit is the only container state with a Set alias.
        /// SkuItemContainer_BigBenefit is reached only by calling it directly.
        /// </summary>
        public void SetSmallBenefitState()
        {
            this.SkuItemContainer_SmallBenefit();
        }

        /// <summary>
        /// The hidden badge state maps to the badge's "default" event, and the visible state maps
        /// to "showBadge".
        /// </summary>
        public void SetSaleBadgeHiddenState()
        {
            this.SaleBadge_Default();
        }

        public void SetSaleBadgeVisibleState()
        {
            this.SaleBadge_ShowBadge();
        }

        /// <summary>
        /// The percentage coupon pair maps Appearing to "showCoupon" and Visible to "idleCoupon".
        /// The text pair below maps to "showCouponApplied" and "idleCouponApplied".
        /// </summary>
        public void SetCouponWithPercentageAppearingState()
        {
            this.Coupon_ShowCoupon();
        }

        public void SetCouponWithPercentageVisibleState()
        {
            this.Coupon_IdleCoupon();
        }

        public void SetCouponWithTextAppearingState()
        {
            this.Coupon_ShowCouponApplied();
        }

        public void SetCouponWithTextVisibleState()
        {
            this.Coupon_IdleCouponApplied();
        }

        #endregion

        #region Data Setups

        /// <summary>
        /// Places the SKU icon's node as a child of the _skuIcon container found under _skuItem.
        /// </summary>
        public void AddSku(ISkuIcon skuIcon)
        {
            this._skuIcon.AddChild(skuIcon.Icon);
        }

        /// <summary>
        /// Writes to the same node as SetSingleLineDescription, _txtMiddle, so the two setters
        /// overwrite each other.
        /// </summary>
        public void SetText(string description)
        {
            this.SetSingleLineDescription(description);
        }

        public void SetSingleLineDescription(string description)
        {
            this._txtMiddle.TextRenderer.Text = description;
        }

        /// <summary>
        /// Reads back whatever text _txtMiddle holds now, including the empty string set by the
        /// constructor.
        /// </summary>
        public string GetSingleLineDescription()
        {
            return this._txtMiddle.TextRenderer.Text;
        }

        public void SetMultiLineDescription0(string description)
        {
            this._txt_0.TextRenderer.Text = description;
        }

        public void SetMultiLineDescription1(string description)
        {
            this._txt_1.TextRenderer.Text = description;
        }

        /// <summary>
        /// The string is written as given to the node whose scene ID is PointsAmount; no formatting
        /// is applied here.
        /// </summary>
        public void SetCardsAmount(string description)
        {
            this._pointsAmount.TextRenderer.Text = description;
        }

        /// <summary>
        /// Coins and gems amounts go through the ToCommaSeparatedString extension before reaching
        /// their text nodes.
        /// </summary>
        public void SetCoinsAmount(double amount)
        {
            this._skuTextCoins.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void SetGemsAmount(double amount)
        {
            this._skuTextGems.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Uses the line-through formatter that keeps the fractional part, unlike the coins and
        /// gems setters.
        /// </summary>
        public void SetWasAmount(double amount)
        {
            this._txtWas.TextRenderer.Text = amount.ToCommaSeparatedLineThroughStringWithFractional();
        }

        /// <summary>
        /// Writes the same formatted percentage to every node with ID text_coupon under the coupon
        /// node. An empty collection leaves nothing to set.
        /// </summary>
        public void SetCouponBadgeDiscountPercentage(double discountPercentage)
        {
            this._coupontext_coupon.Each(node => node.TextRenderer.Text = discountPercentage.ToCommaSeparatedString());
        }

        public void SetSaleBadgeDiscountPercentage(double discountPercentage)
        {
            // The sale percentage uses the same formatter as the coupon percentage, but it writes
            // a single node under the sale badge.
            this._txtSale.TextRenderer.Text = discountPercentage.ToCommaSeparatedString();
        }

        #endregion

        #region UIControl implementation

        /// <summary>
        /// Base disposal runs first. Disposing is raised only for explicit disposal, with disposing
        /// true, and not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                this.Disposing();
            }
        }

        #endregion

        #region SkuItemContainerStates

        /// <summary>
        /// Each state method posts a fixed event name to one node's state machine. The resulting
        /// transition is defined by that node's state machine in the scene.
        /// </summary>
        public void SkuItemContainer_BigBenefit()
        {
            this._skuItemContainer.PostStateMachineEvent("bigBenefit");
        }

        public void SkuItemContainer_SmallBenefit()
        {
            this._skuItemContainer.PostStateMachineEvent("smallBenefit");
        }

        #endregion

        #region SkuItemStates

        public void SkuItem_Custom()
        {
            this._skuItem.PostStateMachineEvent("custom");
        }

        public void SkuItem_Coins()
        {
            this._skuItem.PostStateMachineEvent("coins");
        }

        public void SkuItem_Gems()
        {
            this._skuItem.PostStateMachineEvent("gems");
        }

        public void SkuItem_CoinsWithSale()
        {
            this._skuItem.PostStateMachineEvent("coinsWithSale");
        }

        public void SkuItem_GemsWithSale()
        {
            this._skuItem.PostStateMachineEvent("gemsWithSale");
        }

        public void SkuItem_CoinsApplyingCoupon()
        {
            this._skuItem.PostStateMachineEvent("coinsApplyingCoupon");
        }

        public void SkuItem_GemsApplyingCoupon()
        {
            this._skuItem.PostStateMachineEvent("gemsApplyingCoupon");
        }

        #endregion

        #region CouponStates

        /// <summary>
        /// Coupon_Default and the plural "couponsApplied" events have no Set...State alias in this
        /// class.
        /// </summary>
        public void Coupon_Default()
        {
            this._coupon.PostStateMachineEvent("default");
        }

        public void Coupon_ShowCoupon()
        {
            this._coupon.PostStateMachineEvent("showCoupon");
        }

        public void Coupon_IdleCoupon()
        {
            this._coupon.PostStateMachineEvent("idleCoupon");
        }

        public void Coupon_ShowCouponApplied()
        {
            this._coupon.PostStateMachineEvent("showCouponApplied");
        }

        public void Coupon_IdleCouponApplied()
        {
            this._coupon.PostStateMachineEvent("idleCouponApplied");
        }

        public void Coupon_ShowCouponsApplied()
        {
            this._coupon.PostStateMachineEvent("showCouponsApplied");
        }

        public void Coupon_IdleCouponsApplied()
        {
            this._coupon.PostStateMachineEvent("idleCouponsApplied");
        }

        #endregion

        #region SaleBadgeStates

        public void SaleBadge_Default()
        {
            this._saleBadge.PostStateMachineEvent("default");
        }

        public void SaleBadge_ShowBadge()
        {
            this._saleBadge.PostStateMachineEvent("showBadge");
        }

        #endregion

        #endregion

        #region Components

        /// <summary>
        /// These public fields are filled by InitializeComponents and stay null until it runs.
        /// </summary>
        public ControlNode _skuItemContainer;

        public ControlNode _skuItem;

        public BitmapTextNode _txt_1;

        public BitmapTextNode _txtMiddle;

        public BitmapTextNode _txt_0;

        public BitmapTextNode _skuTextCoins;

        public BitmapTextNode _skuTextGems;

        public ContainerNode _skuIcon;

        public BitmapTextNode _pointsAmount;

        public ControlNode _coupon;

        public ControlNode _saleBadge;

        public BitmapTextNode _txtWas;

        public BitmapTextNode _txtMore;

        public BitmapTextNode _txtSale;
         /// <summary>
         /// Each collection holds every node with the given ID under _coupon, because FindAllById
         /// can return more than one match.
         /// </summary>
         public IReadOnlyCollection<BitmapTextNode> _couponcoupon; 
         public IReadOnlyCollection<BitmapTextNode> _couponcoupons; 
         public IReadOnlyCollection<BitmapTextNode> _coupontext_coupon; 
         public IReadOnlyCollection<BitmapTextNode> _couponapplied; 
        /// <summary>
        /// Lookups are scoped to their parents: the container from the scene root, most nodes from
        /// _skuItem, txtMore and txtSale from _saleBadge, and the collections from _coupon. Each
        /// parent must therefore be assigned before its children are searched.
        /// </summary>
        protected override void InitializeComponents()
        {
            _skuItemContainer = _sceneObject.FindById<ControlNode>("skuItemContainer");
            _skuItem = _skuItemContainer.FindById<ControlNode>("skuItem");
            _txt_1 = _skuItem.FindById<BitmapTextNode>("txt_1");
            _txtMiddle = _skuItem.FindById<BitmapTextNode>("txtMiddle");
            _txt_0 = _skuItem.FindById<BitmapTextNode>("txt_0");
            _skuTextCoins = _skuItem.FindById<BitmapTextNode>("skuTextCoins");
            _skuTextGems = _skuItem.FindById<BitmapTextNode>("skuTextGems");
            _skuIcon = _skuItem.FindById<ContainerNode>("skuIcon");
            _pointsAmount = _skuItem.FindById<BitmapTextNode>("PointsAmount");
            _coupon = _skuItem.FindById<ControlNode>("Coupon");
            _saleBadge = _skuItem.FindById<ControlNode>("saleBadge");
            _txtWas = _skuItem.FindById<BitmapTextNode>("txtWas");
            _txtMore = _saleBadge.FindById<BitmapTextNode>("txtMore");
            _txtSale = _saleBadge.FindById<BitmapTextNode>("txtSale");
                _couponcoupon = _coupon.FindAllById<BitmapTextNode>("coupon"); 
                _couponcoupons = _coupon.FindAllById<BitmapTextNode>("coupons"); 
                _coupontext_coupon = _coupon.FindAllById<BitmapTextNode>("text_coupon"); 
                _couponapplied = _coupon.FindAllById<BitmapTextNode>("applied"); 
            base.InitializeComponents();
        }
        #endregion
    }
}
