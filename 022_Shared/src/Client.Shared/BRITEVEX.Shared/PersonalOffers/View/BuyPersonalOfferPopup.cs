/*
 * Shows a purchasable coin offer with its coin amount, price and a countdown to the offer's end
 * time, plus an optional sale-percent badge and an optional struck-through former coin amount. The
 * scene nodes are looked up by id in InitializeComponents, and the constructor then wires the
 * close, buy and countdown callbacks. Initialize fills the texts and badge states, then loads up
 * to three web images in parallel; each image that loads successfully replaces its default node on
 * the game thread. UpdateSelf ticks the countdown once an offer is set, and on expiry the timer
 * text is cleared and PersonalOfferEnded is raised.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Platform;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial.UI;

namespace BRITEVEX.Shared.PersonalOffers.View
{
    [SceneResource("Popups/PersonalOffer/scenePersonalOfferPopup@.object", ScreenConstructor.Normal)]
    public partial class BuyPersonalOfferPopup : SYDENOR.Common.UI.Popup<Unit>
    {
        #region members
        /// <summary>
        /// Web images for the background, the percent badge and the former-amount badge; each is
        /// added to the scene only after its image loads.
        /// </summary>
        private readonly WebImageSceneObject _customBackground;
        private readonly WebImageSceneObject _customPercentBackground;
        private readonly WebImageSceneObject _customWasBackground;
        private readonly Countdown _poCountdown;
        /// <summary>
        /// Null until UpdatePersonalOffer runs; the countdown, UpdateDiscount and UpdateQuantity
        /// all read it.
        /// </summary>
        private PersonalOffer _po;
        protected Button _closeBtn;
        protected TextSceneObject _topTxt;
        protected TextSceneObject _centerTxt;
        protected TextSceneObject _timerTxt;
        protected SceneObject _was;
        protected SceneObject _sale;
        protected SceneObject _trsContainer;
        protected Button _buyCoinsBtn;
        protected SceneObject _luckyspin;
        protected SceneObject _backgroundDefault;
        protected SceneObject _background;
        protected SceneObject _strikethrough;
        protected TextSceneObject _wasCoinsTxt;
        protected SceneObject _contWas;
        protected SceneObject _defaultWas;
        protected TextSceneObject _saleTxt;
        protected SceneObject _contSale;
        protected SceneObject _defaultSale;
        protected TextSceneObject _pointsTxt;
        protected TextSceneObject _benefitsTxt;
        protected TextSceneObject _btnName;
        /// <summary>
        /// Starting from empty delegates lets the popup invoke these without a null check, and the
        /// explicit add/remove accessors below keep the backing fields private.
        /// </summary>
        private Action BuyPersonalOfferClickedEvent = () => { };
        private Action PersonalOfferEndedEvent = () => { };
        #endregion

        public event Action BuyPersonalOfferClicked
        {
            add { BuyPersonalOfferClickedEvent += value; }
            remove { BuyPersonalOfferClickedEvent -= value; }
        }

        public event Action PersonalOfferEnded
        {
            add { PersonalOfferEndedEvent += value; }
            remove { PersonalOfferEndedEvent -= value; }
        }

        public void EnableLuckySpin()
        {
            Luckyspin_On();
        }

        /// <summary>
        /// _closeBtn, _buyCoinsBtn and _timerTxt are used in this body, so they must already have
        /// been found by InitializeComponents before it runs, or these lines throw.
        /// </summary>
        public BuyPersonalOfferPopup(SceneObject rootSceneObject, WebImageLoader webImageLoader)
            : base(rootSceneObject)
        {
            _customBackground = new WebImageSceneObject(Game, webImageLoader);
            _customPercentBackground = new WebImageSceneObject(Game, webImageLoader);
            _customWasBackground = new WebImageSceneObject(Game, webImageLoader);

            _closeBtn.Clicked += () => DoClose(Unit.Nothing);
            _buyCoinsBtn.Clicked += () => BuyPersonalOfferClickedEvent();
            // Remaining time is the offer's EndTime minus local now. The hh format prints only the
            // hours component, so 1h 5m 9s shows "01:05:09" and whole days are not shown.
            _poCountdown = new Countdown(
                () => _po.EndTime - DateTime.Now,
                t => _timerTxt.Text = string.Format("{0:hh\\:mm\\:ss}", t),
                () => 
                {
                    _timerTxt.Text = string.Empty;
                    PersonalOfferEndedEvent();
                });
        }

        /// <summary>
        /// UpdatePersonalOffer runs first because UpdateDiscount and UpdateQuantity read _po. The
        /// background image is always attempted, and the badge images only when their badge is
        /// shown.
        /// </summary>
        public async Task Initialize(PersonalOffer po, bool isCrossOutDiscountEnabled, bool isCrossOutQuantityEnabled, string buttonText)
        {
            UpdatePersonalOffer(po);

            if (!string.IsNullOrEmpty(buttonText))
            {
                _btnName.Text = buttonText;
            }
            
            var tasks = new List<Task>();
            // An empty URL makes TrySetCustomImage return false at once, leaving the default
            // background in place.
            tasks.Add(TrySetCustomImage(_customBackground, po.Offer.imageUrl, SetCustomImage));

            // The sale badge needs both the flag and a positive percent; otherwise the Sale node
            // is set to its empty state and no percent image is fetched.
            if (isCrossOutDiscountEnabled && po.Offer.discountPercent > 0)
            {
                UpdateDiscount();
                tasks.Add(TrySetCustomImage(_customPercentBackground, po.Offer.discountPercentImageUrl, SetCustomPercentImage));
            }
            else
            {
                Sale_Empty();
            }
            // The crossed-out amount also requires a discount, so a discountPercent of 20 with a
            // basicCoinsAmount of 0 still falls through to Was_Empty.
            if (isCrossOutQuantityEnabled && po.Offer.discountPercent > 0 && po.Offer.basicCoinsAmount > 0)
            {
                UpdateQuantity();
                tasks.Add(TrySetCustomImage(_customWasBackground, po.Offer.coinsAmountImageUrl, SetCustomWasImage));
            }
            else
            {
                Was_Empty();
            }

            // This completes after every started load has finished, and it faults if any load
            // throws.
            await Task.WhenAll(tasks.ToArray());
        }

        /// <summary>
        /// The scene-tree edit is posted to the game thread environment. The default node is
        /// detached from its parent (skipped if it has none), and then the web image is added under
        /// item.
        /// </summary>
        private void SetCustomImage(SceneObject item, SceneObject itemToRemove, SceneObject itemToAdd)
        {
            ContextMarshaller.MarshalAsync(_sceneObject.Game.Platform.GameThreadEnvironment, () =>
            {
                itemToRemove.SceneParent?.RemoveChild(itemToRemove, ComponentRemoveMode.Quick);
                item.AddChild(itemToAdd);
            });
        }

        protected override void UpdateSelf(GameTime time)
        {
            base.UpdateSelf(time);

            // Until an offer is set there is no EndTime to read, so the countdown is not ticked.
            if (_po != null)
                _poCountdown.Update();
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// This can be called again to swap the offer, but it only rewrites the two texts and does
        /// not re-evaluate the badges or images. The cost is formatted with the invariant culture.
        /// </summary>
        public void UpdatePersonalOffer(PersonalOffer po)
        {
            _po = po;
            _topTxt.Text = string.Format(@"® {0}", po.Offer.offerCoinsAmount.ToCommaSeparatedString());
            _centerTxt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_line_ForCostUpperCase, po.Offer.offerCoinsCost);
        }

        private void UpdateDiscount()
        {
            Sale_SaleBadge();
            _saleTxt.Text = string.Format("{0}%", _po.Offer.discountPercent);
        }
        
        private void UpdateQuantity()
        {
            Was_CrossBadge();
            CenterCrossLine(_po.Offer.basicCoinsAmount);
        }

        /// <summary>
        /// This sizes the strikethrough by measured text widths: S is the label with no number, L
        /// is the label with the reference 12,000,000, and R is the label with the real value. For
        /// S=40, L=120 and R=100, the scaled width comes from (R-S)/(L-S) = 60/80 = 0.75. The text
        /// is left showing the real value.
        /// </summary>
        private void CenterCrossLine(double value)
        {
            _wasCoinsTxt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoins);
            var shortTextLength = _wasCoinsTxt.TextLineRenderer.TextBounds.Width;
            _wasCoinsTxt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoinsWithValue, 12000000d.ToCommaSeparatedString());
            var longTextLength = _wasCoinsTxt.TextLineRenderer.TextBounds.Width;
            // This is the width the reference number adds to the bare label.
            var longerNumberCharDifference = longTextLength - shortTextLength;
            _wasCoinsTxt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoinsWithValue, value.ToCommaSeparatedString());
            var resultTextLength = _wasCoinsTxt.TextLineRenderer.TextBounds.Width;
            // This simplifies to R minus S, the width the actual number adds.
            var differenceToBeSubtracted = resultTextLength - longTextLength + longerNumberCharDifference;
            var scaleValue = (differenceToBeSubtracted * 1.0f) / longerNumberCharDifference;
            // When the text overflows the node's width, the scale shrinks by width/R, so W=90 and
            // R=100 multiplies it by 0.9.
            if (resultTextLength > _wasCoinsTxt.Model.Size.Width)
            {
                scaleValue *= _wasCoinsTxt.Model.Size.Width * 1.0f / resultTextLength;
            }
            // The horizontal scale is padded by 4%, so 0.75 becomes 0.78; the vertical scale stays
            // 1.
            _strikethrough.Model.Scale = new Vector2D(scaleValue * 1.04f, 1);
        }

        private void SetCustomImage()
        {
            SetCustomImage(_background, _backgroundDefault, _customBackground);
        }

        private void SetCustomPercentImage()
        {
            SetCustomImage(_contSale, _defaultSale, _customPercentBackground);
        }

        private void SetCustomWasImage()
        {
            SetCustomImage(_contWas, _defaultWas, _customWasBackground);
        }

        /// <summary>
        /// This returns whether the image loaded, and it calls onSuccess only in that case; an
        /// empty URL skips the load entirely.
        /// </summary>
        private async Task<bool> TrySetCustomImage(WebImageSceneObject webImage, string url, Action onSuccess)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            var success = await webImage.LoadImageAsync(url);

            if (success)
                onSuccess();

            return success;
        }

        #region Statemachine Helpers
        /// <summary>
        /// Each helper posts the named event to the state machine of one scene node; the string is
        /// the event name that node receives.
        /// </summary>
        public void Was_CrossBadge()
        {
            _was.StateMachine.PostEvent(new ParamEvent<FastString>("cross_badge"));
        }
        public void Was_Empty()
        {
            _was.StateMachine.PostEvent(new ParamEvent<FastString>("empty"));
        }
        public void Sale_Empty()
        {
            _sale.StateMachine.PostEvent(new ParamEvent<FastString>("empty"));
        }
        public void Sale_SaleBadge()
        {
            _sale.StateMachine.PostEvent(new ParamEvent<FastString>("sale_badge"));
        }
        public void TrsContainer_ShowDiamond()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }
        public void TrsContainer_ShowGold()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }
        public void TrsContainer_ShowPlatinum()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }
        public void TrsContainer_ShowSilver()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }
        public void TrsContainer_ShowEmpty()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        }
        public void TrsContainer_ShowBronze()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }
        public void TrsContainer_ShowRoyalDiamond()
        {
            _trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }
        public void BuyCoinsBtn_Up()
        {
            _buyCoinsBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }
        public void BuyCoinsBtn_Dis()
        {
            _buyCoinsBtn.StateMachine.PostEvent(new ParamEvent<FastString>("dis"));
        }
        public void Luckyspin_On()
        {
            _luckyspin.StateMachine.PostEvent(new ParamEvent<FastString>("on"));
        }
        public void Luckyspin_Off()
        {
            _luckyspin.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
        }
        #endregion

        /// <summary>
        /// Was, Sale, TrsContainer and BuyCoinsBtn are assigned before their children are searched
        /// within them, so the order of these lookups matters. The base call comes last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>("CloseBtn");
            _topTxt = _sceneObject.FindById<TextSceneObject>("TopTxt");
            _centerTxt = _sceneObject.FindById<TextSceneObject>("CenterTxt");
            _timerTxt = _sceneObject.FindById<TextSceneObject>("TimerTxt");
            _was = _sceneObject.FindById<SceneObject>("Was");
            _sale = _sceneObject.FindById<SceneObject>("Sale");
            _trsContainer = _sceneObject.FindById<SceneObject>("TrsContainer");
            _buyCoinsBtn = _sceneObject.FindById<Button>("BuyCoinsBtn");
            _luckyspin = _sceneObject.FindById<SceneObject>("luckyspin");
            _backgroundDefault = _sceneObject.FindById<SceneObject>("BackgroundDefault");
            _background = _sceneObject.FindById<SceneObject>("Background");
            _strikethrough = _was.FindById<SceneObject>("strikethrough");
            _wasCoinsTxt = _was.FindById<TextSceneObject>("WasCoinsTxt");
            _contWas = _was.FindById<SceneObject>("ContWas");
            _defaultWas = _was.FindById<SceneObject>("DefaultWas");
            _saleTxt = _sale.FindById<TextSceneObject>("SaleTxt");
            _contSale = _sale.FindById<SceneObject>("ContSale");
            _defaultSale = _sale.FindById<SceneObject>("DefaultSale");
            _pointsTxt = _trsContainer.FindById<TextSceneObject>("PointsTxt");
            _benefitsTxt = _trsContainer.FindById<TextSceneObject>("BenefitsTxt");
            _btnName = _buyCoinsBtn.FindById<TextSceneObject>("BtnName");
            base.InitializeComponents();
        }

        /// <summary>
        /// The container state comes from status.ToState(). These two texts use the current
        /// culture, unlike the invariant-culture cost line.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints)
        {
            _trsContainer.PostStateMachineEvent(status.ToState());
            _benefitsTxt.Text = string.Format(AppResources.Popups_statusTxt_Benefits, status.ToStatusName());
            _pointsTxt.Text = string.Format(AppResources.Popups_pointsTxt_StatusPoints, statusPoints.ToCommaSeparatedStringWithFractional());
        }
    }
}
