/*
 * Drives a personal-offer lobby banner whose layout comes from a scene asset. InitializeComponents
 * looks up each named child node by id. The constructor then puts a web image into the dynamic
 * background, stops the buy button from handling taps itself, and prepares the plural text
 * resolver. InitBanner loads the image, and SetData fills the coin, price and sale texts from the
 * first payment option of a payment page model. The other public methods send fixed event names to
 * the state machines of the body, expand arrow, text container and buy button.
 */
using System;
using System.Linq;
using ContentSystem.Scenes;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using Evtero.Components;
using BRITEVEX.InApp.API.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.InApp.API.Model;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils;
using TimeSpan = System.TimeSpan;
using BRITEVEX.Payments.API;
using SM.Localization.API.PluralText;

namespace BRITEVEX.Shared.InApp.Views.ArenaBanner
{
    using TextResources = BRITEVEX.TextResources;
    [SceneResource("PersonalOffer/OfferFromBanner/sceneBannerPO@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class PersonalOfferBannerView : SYDENOR.Common.UI.UIControlV3, IPersonalOfferBannerView, ILobbyBanner
    {
        /// <summary>
        /// The {0} slot is filled with plural category names, which yields the ids plural_coin_zero
        /// through plural_coin_other used for the text nodes looked up below.
        /// </summary>
        private const string PluralCoinTemplate = "plural_coin_{0}";
        private readonly IPluralTextResolver _textResolver;
        public readonly WebImageNode ImageNode;

        /// <summary>
        /// These fields are assigned in InitializeComponents, not in the constructor.
        /// </summary>
        public ControlNode _defaultBackground;
        public ControlNode _dynamicBackground;
        public ControlNode _body;
        public ControlNode _txtContainer;
        public ControlNode _timer;
        public ButtonNode _buyBtn;
        public RasterizerNode _keyBenefitsContainer;
        public ButtonNode _btn_expandArrow;
        public RasterizerNode _extraBenefitsContainer;
        public BitmapTextNode _txtWas;
        public BitmapTextNode _txtCoins;
        public ContainerNode _setTxtCoins;
        public BitmapTextNode _coinsNumber;
        public ContainerNode _icon;
        public ContainerNode _saleBadge;
        public BitmapTextNode _txtTimer;
        public BitmapTextNode _txtBuy1;
        public BitmapTextNode _txtBuy0;
        public BitmapTextNode _seeMoreTxt;
        public BitmapTextNode _seeLessTxt;
        public BitmapTextNode _plural_coin_zero;
        public BitmapTextNode _plural_coin_one;
        public BitmapTextNode _plural_coin_two;
        public BitmapTextNode _plural_coin_few;
        public BitmapTextNode _plural_coin_many;
        public BitmapTextNode _plural_coin_other;
        public BitmapTextNode _txtMoreSale;
        public BitmapTextNode _txtSale;

        /// <summary>
        /// The constructor body calls _dynamicBackground.AddChild and uses _buyBtn, so
        /// InitializeComponents must already have filled those fields by the time the base
        /// constructor returns.
        /// </summary>
        public PersonalOfferBannerView (ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager,
            WebImageLoader loader, IPluralTextResolver textResolver)
            : base (node, contentManager)
        {
            _textResolver = textResolver;
            // The image node is a child of the dynamic background, so the loaded picture appears
            // inside that node.
            ImageNode = new WebImageNode(Game, loader, true);
            _dynamicBackground.AddChild(ImageNode);

            // The button does not take touches itself, and any tap that still reaches it is
            // ignored.
            _buyBtn.AcceptTouch = false;
            _buyBtn.TouchEvent += (w, e) =>
            {
                if (e is TapEvent)
                    e.Ignore(); // handled by base view
            };

            // This replaces the resolver stored two lines up, so Resolve in SetData uses the
            // instance returned by InitFromArt for this view and the coin template.
            _textResolver = textResolver.InitFromArt(this, PluralCoinTemplate);
        }
        public ContainerNode ExtraBenefitsContainer
        {
            get { return _extraBenefitsContainer; }
        }

        public RasterizerNode KeyBenefitsContainer
        {
            get { return _keyBenefitsContainer; }
        }

        public ButtonNode BtnExpandArrow
        {
            get { return _btn_expandArrow; }
        }

        /// <summary>
        /// Returns the view itself, since the banner is its own scene node.
        /// </summary>
        public AbstractNode Node
        {
            get { return this; }
        }

        /// <summary>
        /// Only message.Url is used. The returned task is the image load itself, so the caller gets
        /// its success flag by awaiting it.
        /// </summary>
        public Task<bool> InitBanner(UserMessageModel message, CancellationToken cancellationToken)
        {
            return ImageNode.LoadImageAsync(message.Url);
        }

        public void SetData(PaymentPageTemplate.API.Model.PaymentPageTemplateModel paymentPage)
        {
            // If the first payment option has no coins benefit, the Empty model is used, so the
            // code below never sees a null benefit.
            var coinsBenefit = paymentPage.FirstPaymentOption.GetMainBenefits<PaymentPageTemplate.API.Model.Benefits.PaymentPageTemplateBenefitDataCoinsModel>()
                .FirstOrDefault() ?? PaymentPageTemplate.API.Model.Benefits.PaymentPageTemplateBenefitDataCoinsModel.Empty;

            // The invariant culture fixes how the "{0} {1}" pattern is formatted: the coin symbol,
            // then a space, then the comma-separated amount.
            _coinsNumber.TextLineRenderer.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}",
                    TextResources.AppResources.CoinSymbol, coinsBenefit.Amount.ToCommaSeparatedString());
            _txtCoins.TextLineRenderer.Text = _textResolver.Resolve(coinsBenefit.Amount);

            // _txtBuy1's art text serves as the format string and is never overwritten, so SetData
            // can be called again with the same template. For example, a template of "{1}{0}" with
            // cost 4.99 and sign "$" gives "$4.99", and {2} would add the currency code.
            _txtBuy0.TextLineRenderer.Text = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                _txtBuy1.TextLineRenderer.Text,
                paymentPage.FirstPaymentOption.Cost,
                AppCurrencyProvider.CurrencyAsSign,
                AppCurrencyProvider.CurrencyAsCode);

            SetupSale(coinsBenefit);
        }

        /// <summary>
        /// Sets which sale elements are visible from the benefit's discount flag.
        /// </summary>
        private void SetupSale(PaymentPageTemplate.API.Model.Benefits.PaymentPageTemplateBenefitDataCoinsModel coinsBenefit)
        {
            // With a discount, the plain coin text is hidden. The badge then shows the percentage
            // and the struck-through old amount.
            if (coinsBenefit.HasDiscount)
            {
                _txtCoins.Hidden = true;
                _saleBadge.Hidden = false;
                _txtSale.TextLineRenderer.Text = coinsBenefit.DiscountPercentage.ToCommaSeparatedString();
                _txtWas.TextLineRenderer.Text = coinsBenefit.WasAmount.ToCommaSeparatedLineThroughStringWithFractional();
                _txtWas.Hidden = false;
                return;
            }
            // Without a discount, only the badge is hidden. _txtCoins and _txtWas keep whatever
            // visibility they already had.
            _saleBadge.Hidden = true;
        }

        /// <summary>
        /// Shows only the hours component (0 to 23), minutes and seconds, so days are dropped. One
        /// day, 2 hours, 3 minutes and 4 seconds shows as "02:03:04". A custom TimeSpan format
        /// shows no sign, so negative spans also appear without a minus.
        /// </summary>
        public void SetTimerText(TimeSpan timeSpan)
        {
            string txt = string.Format("{0:hh\\:mm\\:ss}", timeSpan);
            _txtTimer.TextLineRenderer.Text = txt;
        }

        /// <summary>
        /// The event names in these methods are plain strings sent to the node's state machine, so
        /// a misspelt name is not caught at compile time.
        /// </summary>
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

        /// <summary>
        /// The expand arrow has separate event sets for hover sound, the up state and the expand or
        /// shrink transitions.
        /// </summary>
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

        public void TxtContainer_Default()
        {
            _txtContainer.PostStateMachineEvent("default");
        }

        public void TxtContainer_Hide()
        {
            _txtContainer.PostStateMachineEvent("hide");
        }

        public void TxtContainer_Show()
        {
            _txtContainer.PostStateMachineEvent("show");
        }

        public void BuyBtn_NoSoundHover()
        {
            _buyBtn.PostStateMachineEvent("noSoundHover");
        }

        public void BuyBtn_YesSoundHover()
        {
            _buyBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void BuyBtn_Up()
        {
            _buyBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Most lookups search inside a parent node found earlier, such as _body, _txtContainer,
        /// _timer, _buyBtn, _btn_expandArrow, _setTxtCoins or _saleBadge. The parents must
        /// therefore be assigned before their children, and this order has to be kept.
        /// </summary>
        protected override void InitializeComponents()
        {
            _defaultBackground = _sceneObject.FindById<ControlNode>("defaultBackground");
            _dynamicBackground = _sceneObject.FindById<ControlNode>("dynamicBackground");
            _body = _sceneObject.FindById<ControlNode>("body");
            _txtContainer = _sceneObject.FindById<ControlNode>("txtContainer");
            _timer = _sceneObject.FindById<ControlNode>("timer");
            _buyBtn = _sceneObject.FindById<ButtonNode>("buyBtn");
            // The benefit containers and the expand arrow are searched under _body only, not the
            // whole scene object.
            _keyBenefitsContainer = _body.FindById<RasterizerNode>("keyBenefitsContainer");
            _btn_expandArrow = _body.FindById<ButtonNode>("btn_expandArrow");
            _extraBenefitsContainer = _body.FindById<RasterizerNode>("extraBenefitsContainer");
            _txtWas = _txtContainer.FindById<BitmapTextNode>("txtWas");
            _txtCoins = _txtContainer.FindById<BitmapTextNode>("txtCoins");
            _setTxtCoins = _txtContainer.FindById<ContainerNode>("setTxtCoins");
            _coinsNumber = _txtContainer.FindById<BitmapTextNode>("coinsNumber");
            _icon = _txtContainer.FindById<ContainerNode>("icon");
            _saleBadge = _txtContainer.FindById<ContainerNode>("saleBadge");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _txtBuy1 = _buyBtn.FindById<BitmapTextNode>("txtBuy1");
            _txtBuy0 = _buyBtn.FindById<BitmapTextNode>("txtBuy0");
            _seeMoreTxt = _btn_expandArrow.FindById<BitmapTextNode>("seeMoreTxt");
            _seeLessTxt = _btn_expandArrow.FindById<BitmapTextNode>("seeLessTxt");
            // These six ids follow PluralCoinTemplate, one node per plural category.
            _plural_coin_zero = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_zero");
            _plural_coin_one = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_one");
            _plural_coin_two = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_two");
            _plural_coin_few = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_few");
            _plural_coin_many = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_many");
            _plural_coin_other = _setTxtCoins.FindById<BitmapTextNode>("plural_coin_other");
            _txtMoreSale = _saleBadge.FindById<BitmapTextNode>("txtMoreSale");
            _txtSale = _saleBadge.FindById<BitmapTextNode>("txtSale");

            // The base implementation runs only after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
