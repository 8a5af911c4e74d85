/*
 * Drives the buy popup for a facelift personal offer. It fills the coin, price, sale and cross-out
 * texts from a PersonalOfferFaceliftModel, shows a live countdown to the offer's end, and replaces
 * the default background with an image loaded from the offer's stream. InitializeComponents finds
 * the scene nodes by id, and the constructor uses them to wire the buttons and subscribe to the
 * game's frame pulse. On each frame the countdown advances while a model is held. When time runs
 * out the timer text is cleared and PersonalOfferEnded is raised. Buying and expiry are reported
 * only through events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffersCommon.View;
using BRITEVEX.Shared.PersonalOffersFacelift.Model;
using BRITEVEX.Shared.Raffles.UI;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Shared.PersonalOffersFacelift.View
{
    [SceneResource("PersonalOfferFacelift/scenePersonalOfferFacelift@.object")]
    public class BuyPersonalOfferFaceliftPopup : PopupV3<Unit>, IBuyPersonalOfferPopup, IRaffleTicketsRewardIndication
    {
        #region Needed scene components

        public ControlNode _defaultBackground;
        public ContainerNode _dynamicBackground;
        public ButtonNode _buyBtn;
        public ControlNode _saleBadge;
        public ControlNode _wasCoins;
        public BitmapTextNode _txtCoins;
        public ButtonNode _cancelBtn;
        public ContainerNode _timer;
        public ControlNode _extraBenefitsBoxContainer;
        public ControlNode _buyBtnBackground;
        public BitmapTextNode _txtBuy;
        public BitmapTextNode _txtSale;
        public BitmapTextNode _wasCoinsTxt;
        public BitmapTextNode _txtTimer;
        public ContainerNode _extraBenefitsBox;

        #endregion Needed scene components

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action BuyPersonalOfferClicked = delegate { };
        public event Action PersonalOfferEnded = delegate { };

        private readonly WebImageLoader _webImageLoader;
        private readonly Countdown _poCountdown;
        /// <summary>
        /// Set by Initialize. While it is false, the crossed-out former coin amount stays hidden
        /// even for a discounted offer.
        /// </summary>
        private bool _isCrossOutDiscountEnabled;
        /// <summary>
        /// Null until UpdatePersonalOffer receives a PersonalOfferFaceliftModel. The countdown
        /// reads EndTime from it, and the frame handler skips the countdown while it is null.
        /// </summary>
        private PersonalOfferFaceliftModel _po;

        public BuyPersonalOfferFaceliftPopup(ContainerNode rootSceneObject, WebImageLoader webImageLoader, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            _webImageLoader = webImageLoader;

            // Cancel closes with no result value. Buy only raises BuyPersonalOfferClicked and does
            // not close the popup here.
            _cancelBtn.Clicked += () => DoClose(Unit.Nothing);

            _buyBtn.Clicked += () => BuyPersonalOfferClicked();

            // The countdown gets three callbacks: the remaining time from the model's EndTime, a
            // tick that writes it, and an end action. The hh format shows only the hours part of
            // the TimeSpan, so 1 day 2 h 5 min 9 s reads 02:05:09.
            _poCountdown = new Countdown(() => _po.EndTime - DateTime.UtcNow,
                t => _txtTimer.TextLineRenderer.Text = $@"{t:hh\:mm\:ss}",
                () =>
                {
                    // The label is blanked before PersonalOfferEnded is raised, so handlers
                    // already see the cleared timer.
                    _txtTimer.TextLineRenderer.Text = string.Empty;
                    PersonalOfferEnded();
                });

            // Dispose removes this subscription. Without that, the frame pulse would keep calling
            // into the popup.
            _sceneObject.Game.FramePulse.FramePulsate += GameOnFramePulsate;

            _isCrossOutDiscountEnabled = false;
        }

        /// <summary>
        /// Exposes the inner box found under ExtraBenefitsBoxContainer, so callers can place
        /// benefit content in it.
        /// </summary>
        public ContainerNode ExtraBenefitsContainer => _extraBenefitsBox;

        private void GameOnFramePulsate(float f)
        {
            if (_po != null)
            {
                _poCountdown.Update();
            }
        }

        /// <summary>
        /// ShowSlotoCards and EnableLuckySpin have no effect in this popup. EnableLuckySpin is
        /// virtual, so a subclass can give it one.
        /// </summary>
        public void ShowSlotoCards(BRITEVEX.SlotoCards.API.Model.PersonalOfferBannerInfoModel bannerModel)
        {
        }

        public virtual void EnableLuckySpin()
        {
        }

        /// <summary>
        /// The cross-out flag is stored before the model is applied because UpdatePersonalOffer
        /// reads it. The returned task finishes only after the offer image has reported Loaded.
        /// </summary>
        public async Task Initialize(IPersonalOfferModel po, bool isCrossOutDiscountEnabled, bool isCrossOutQuantityEnabled, string buttonText)
        {
            _isCrossOutDiscountEnabled = isCrossOutDiscountEnabled;

            UpdatePersonalOffer(po);

            var task1 = TrySetCustomImage(po.Offer.imageStream, SetCustomImage);

            await Task.WhenAll(new List<Task> { task1 }.ToArray());
        }

        /// <summary>
        /// The node is added and the default background hidden through the game thread environment,
        /// so the scene is changed on the game thread and not in the load callback's context.
        /// </summary>
        private void SetCustomImage(WebImageNode itemToAdd)
        {
            _sceneObject.Game.Platform.GameThreadEnvironment.MarshalAsync(() =>
            {
                _dynamicBackground.AddChild(itemToAdd);
                _defaultBackground.Hidden = true;
            });
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        public virtual void UpdatePersonalOffer(IPersonalOfferModel po)
        {
            // A model of any other type leaves _po null, so no text changes and the countdown
            // stays idle.
            _po = po as PersonalOfferFaceliftModel;
            if (_po == null)
            {
                return;
            }

            // Uses the first coins benefit of the first payment option. If there is none, the
            // Empty benefit is used, so the code below never sees null.
            var saleBenefit = _po.PaymentPageTemplateModel.FirstPaymentOption
                .GetMainBenefits<PaymentPageTemplateBenefitDataCoinsModel>().FirstOrDefault() ??
                             PaymentPageTemplateBenefitDataCoinsModel.Empty;

            // The coin line is the coin symbol, a space and the comma-separated amount, formatted
            // with the invariant culture.
            _txtCoins.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", TextResources.AppResources.CoinSymbol, _po.CoinsAmount.ToCommaSeparatedString());
            // The buy label resource is a format string filled with the offer cost and the app
            // currency sign.
            _txtBuy.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, TextResources.AppResources.Popups_btnName_Buy, _po.Cost, BRITEVEX.Payments.API.AppCurrencyProvider.CurrencyAsSign);

            if (saleBenefit.HasDiscount)
            {
                SaleBadge_ShowBadge();
                _txtSale.TextLineRenderer.Text = saleBenefit.DiscountPercentage.ToCommaSeparatedString() + "%";
            }

            // The crossed-out old amount needs both the flag and a discount. Otherwise the node is
            // hidden, so refreshing to an offer without a discount removes an earlier cross-out.
            if (_isCrossOutDiscountEnabled && saleBenefit.HasDiscount)
            {
                _wasCoins.Hidden = false;
                _wasCoinsTxt.TextLineRenderer.Text = ((double)saleBenefit.WasAmount).ToCommaSeparatedLineThroughStringWithFractional();
            }
            else
            {
                _wasCoins.Hidden = true;
            }
        }

        /// <summary>
        /// Wraps the node's Loaded event in a task. On success the node is passed to onSuccess, on
        /// failure it is disposed, and in either case the task completes with the success flag. If
        /// Loaded never fires, the awaiting Initialize does not finish.
        /// </summary>
        private async Task<bool> TrySetCustomImage(Stream stream, Action<WebImageNode> onSuccess)
        {
            var webImageSceneObject = new WebImageNode(Game, _webImageLoader, false);
            webImageSceneObject.Stream = stream;
            var completionSource = new TaskCompletionSource<bool>();

            webImageSceneObject.Loaded += succeed =>
            {
                if (succeed)
                {
                    onSuccess(webImageSceneObject);
                }
                else
                {
                    webImageSceneObject.Dispose();
                }

                completionSource.SetResult(succeed);
            };

            return await completionSource.Task;
        }

        /// <summary>
        /// The frame pulse handler is removed only when disposing managed state with a scene object
        /// present. The base class then disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _sceneObject != null)
            {
                _sceneObject.Game.FramePulse.FramePulsate -= GameOnFramePulsate;
            }
            base.Dispose(disposing);
        }

        #region IRaffleTicketsRewardIndication members

        /// <summary>
        /// The raffle and loyalty indication members have no effect in this popup.
        /// </summary>
        public void ShowManiaPointIndication()
        {
        }

        public void SetExtraPicksAmount(int amount)
        {
        }

        public void HideManiaPointIndication()
        {
        }

        public void ShowManiaPointValue(double value)
        {
        }

        public void SetRaffleTicketsReward(int silverTicketAmount, int goldenTicketAmount)
        {
        }

        public void HideRaffleTicketsIndication()
        {
        }

        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints)
        {
        }

        #endregion IRaffleTicketsRewardIndication members

        #region State machine shortcuts

        /// <summary>
        /// Each shortcut sends a named string event to a node's state machine. The names must be
        /// ones that node's state machine handles.
        /// </summary>
        public void DefaultBackground_Default() => _defaultBackground.StateMachine.SendEvent(new ParamEvent<String>("default"));
        public void DefaultBackground_Left() => _defaultBackground.StateMachine.SendEvent(new ParamEvent<String>("left"));
        public void DefaultBackground_Center() => _defaultBackground.StateMachine.SendEvent(new ParamEvent<String>("center"));
        public void DefaultBackground_Right() => _defaultBackground.StateMachine.SendEvent(new ParamEvent<String>("right"));

        public void BuyBtn_NoSoundHover() => _buyBtn.StateMachine.SendEvent(new ParamEvent<String>("noSoundHover"));
        public void BuyBtn_YesSoundHover() => _buyBtn.StateMachine.SendEvent(new ParamEvent<String>("yesSoundHover"));
        public void BuyBtn_Up() => _buyBtn.StateMachine.SendEvent(new ParamEvent<String>("up"));
        public void BuyBtn_Dis() => _buyBtn.StateMachine.SendEvent(new ParamEvent<String>("dis"));

        public void BuyBtnBackground_Default() => _buyBtnBackground.StateMachine.SendEvent(new ParamEvent<String>("default"));
        public void BuyBtnBackground_DynamicBtn() => _buyBtnBackground.StateMachine.SendEvent(new ParamEvent<String>("dynamicBtn"));

        public void SaleBadge_Default() => _saleBadge.StateMachine.SendEvent(new ParamEvent<String>("default"));
        public void SaleBadge_ShowBadge() => _saleBadge.StateMachine.SendEvent(new ParamEvent<String>("showBadge"));

        public void WasCoins_WasCoins() => _wasCoins.StateMachine.SendEvent(new ParamEvent<String>("wasCoins"));
        public void WasCoins_Coins() => _wasCoins.StateMachine.SendEvent(new ParamEvent<String>("coins"));

        public void CancelBtn_NoSoundHover() => _cancelBtn.StateMachine.SendEvent(new ParamEvent<String>("noSoundHover"));
        public void CancelBtn_YesSoundHover() => _cancelBtn.StateMachine.SendEvent(new ParamEvent<String>("yesSoundHover"));
        public void CancelBtn_Up() => _cancelBtn.StateMachine.SendEvent(new ParamEvent<String>("up"));

        public void ExtraBenefitsBoxContainer_ShowExtraBenefitsBox() => _extraBenefitsBoxContainer.StateMachine.SendEvent(new ParamEvent<String>("ShowExtraBenefitsBox"));
        public void ExtraBenefitsBoxContainer_HideExtraBenefitsBox() => _extraBenefitsBoxContainer.StateMachine.SendEvent(new ParamEvent<String>("HideExtraBenefitsBox"));

        #endregion State machine shortcuts

        protected override void InitializeComponents()
        {
            // Child nodes are searched under their parents. So buyBtn, saleBadge, wasCoins, timer
            // and ExtraBenefitsBoxContainer must be found before the texts and boxes inside them.
            // The constructor body relies on these fields already being filled.
            _defaultBackground = _sceneObject.FindById<ControlNode>("defaultBackground");
            _dynamicBackground = _sceneObject.FindById<ContainerNode>("dynamicBackground");
            _buyBtn = _sceneObject.FindById<ButtonNode>("buyBtn");
            _saleBadge = _sceneObject.FindById<ControlNode>("saleBadge");
            _wasCoins = _sceneObject.FindById<ControlNode>("wasCoins");
            _txtCoins = _sceneObject.FindById<BitmapTextNode>("txtCoins");
            _cancelBtn = _sceneObject.FindById<ButtonNode>("cancelBtn");
            _timer = _sceneObject.FindById<ContainerNode>("timer");
            _extraBenefitsBoxContainer = _sceneObject.FindById<ControlNode>("ExtraBenefitsBoxContainer");
            _buyBtnBackground = _buyBtn.FindById<ControlNode>("buyBtnBackground");
            _txtBuy = _buyBtn.FindById<BitmapTextNode>("txtBuy");
            _txtSale = _saleBadge.FindById<BitmapTextNode>("txtSale");
            _wasCoinsTxt = _wasCoins.FindById<BitmapTextNode>("wasCoinsTxt");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _extraBenefitsBox = _extraBenefitsBoxContainer.FindById<ContainerNode>("ExtraBenefitsBox");

            base.InitializeComponents();
        }
    }
}
