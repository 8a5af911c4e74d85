/*
 * Drives a popup that offers a personal coin package. It shows the price, coin amount, optional
 * sale and crossed-out "was" badges, a live countdown, and extra-reward indications such as raffle
 * tickets, extra picks, club points, card stars and loyalty tier. InitializeComponents looks up
 * the scene nodes by id, and the constructor body then subscribes to `_closeBtn` and
 * `_buyCoinsBtn`, so those nodes must already be found by then. A caller hands over the offer
 * through Initialize, which stores the model, fills the texts, starts the background and badge
 * image loads and awaits them together. After that, every frame tick advances the countdown, and
 * the countdown raises PersonalOfferEnded when time runs out. Most visual changes are made by
 * sending named string events to each node's state machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Evtero;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Trs.API.Model.Loyalty;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.Shared.Raffles.UI;
using Evtero.Content;
using BRITEVEX.TextResources;
using BRITEVEX.Payments.API;

namespace BRITEVEX.Shared.PersonalOffersCommon.View
{
    /// <summary>
    /// The popup result type is Unit, so closing carries no value; the close button and the back
    /// button both close through DoClose(Unit.Nothing).
    /// </summary>
    [SceneResource("Popups/PersonalOffer/scenePersonalOfferPopup@.object",
        screenConstructor: ScreenConstructor.VerticalScale720P)]
    public class BuyPersonalOfferPopup : PopupV3<Unit>, IBuyPersonalOfferPopup, IDisposable, IRaffleTicketsRewardIndication
    {
        /// <summary>
        /// Shared by every WebImageNode this popup creates for the background and badge images.
        /// </summary>
        private readonly WebImageLoader _webImageLoader;
        /// <summary>
        /// Reads `_po` lazily through its first delegate, so replacing `_po` retargets the timer
        /// without rebuilding it; it is ticked only from GameOnFramePulsate, and only while `_po`
        /// is non-null.
        /// </summary>
        private readonly Countdown _poCountdown;
        /// <summary>
        /// Null until UpdatePersonalOffer runs; UpdateDiscount, UpdateQuantity and the countdown
        /// all dereference it, so they depend on that call coming first.
        /// </summary>
        private IPersonalOfferModel _po;
        /// <summary>
        /// This and the public node fields below are filled by InitializeComponents from scene ids.
        /// </summary>
        public ControlNode _background;
        public ControlNode _backgroundDefault;
        public ControlNode _luckyspin;
        public ButtonNode _buyCoinsBtn;
        public ControlNode _trsContainer;
        public ControlNode _sale;
        public ControlNode _was;
        public BitmapTextNode _timerTxt;
        public BitmapTextNode _centerTxt;
        public BitmapTextNode _topTxt;
        public ControlNode _rafflesTickets;
        public ControlNode _extraPicks;
        public ControlNode _slotoCardsIndication;
        public ControlNode _slotoClubIndication;
        public ButtonNode _closeBtn;
        public BitmapTextNode _btnName;
        public BitmapTextNode _benefitsTxt;
        public BitmapTextNode _pointsTxt;
        public ContainerNode _defaultSale;
        public ContainerNode _contSale;
        public BitmapTextNode _saleTxt;
        public SpriteNode _defaultWas;
        public ContainerNode _contWas;
        public BitmapTextNode _wasCoinsTxt;
        public SpriteNode _strikethrough;
        public BitmapTextNode _silverTicketsAmountTxt;
        public BitmapTextNode _goldenTicketsAmountTxt;
        public BitmapTextNode _extraPicksLine0;
        public BitmapTextNode _extraPicksLine1;
        public ControlNode _stars;
        public BitmapTextNode _txtLine2;
        public BitmapTextNode _txtLine1;
        public BitmapTextNode _clubPointsAmountTxt;
        public BitmapTextNode _clubPointsTxt;
        

        /// <summary>
        /// Both events start with an empty handler, so they can be invoked without a null check, as
        /// the constructor's lambdas do.
        /// </summary>
        public event Action BuyPersonalOfferClicked = () => { };
        public event Action PersonalOfferEnded = () => { };

        /// <summary>
        /// The countdown subtracts this from `_po.EndTime`, so EndTime must be expressed in UTC for
        /// the remaining time to come out right.
        /// </summary>
        private DateTime Now
        {
            get
            {
                return DateTime.UtcNow;
            }
        }

        public BuyPersonalOfferPopup(ContainerNode rootSceneObject, WebImageLoader webImageLoader, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            _webImageLoader = webImageLoader;
            _closeBtn.Clicked += () => DoClose(Unit.Nothing);
            _buyCoinsBtn.Clicked += () => BuyPersonalOfferClicked();
            // The first delegate gives the remaining time, the second renders it, and the third
            // clears the text and raises PersonalOfferEnded. The "hh" specifier is the TimeSpan
            // hours component only, so a remaining 1.02:03:04 displays as 02:03:04.
            _poCountdown = new Countdown(() => _po.EndTime - Now,
                    t => _timerTxt.TextLineRenderer.Text = string.Format("{0:hh\\:mm\\:ss}", t),
                    () =>
                    {
                        _timerTxt.TextLineRenderer.Text = string.Empty;
                        PersonalOfferEnded();
                    });
            // Removed again in Dispose(true); without that, the frame pulse keeps the popup
            // referenced and keeps ticking its countdown.
            _sceneObject.Game.FramePulse.FramePulsate += GameOnFramePulsate;
        }

        /// <summary>
        /// Always null: this popup provides no extra-benefits container.
        /// </summary>
        public ContainerNode ExtraBenefitsContainer { get { return null; } }

        #region Controller
        /// <summary>
        /// The guard matters because the countdown's time delegate dereferences `_po`; ticking
        /// before an offer is set would throw.
        /// </summary>
        private void GameOnFramePulsate(float f)
        {
            if (_po != null)
                _poCountdown.Update();
        }

        /// <summary>
        /// Shows the card element, lets CollectiblesStarsCustomizer set the star state on `_stars`
        /// from the rareness, and fills the two text lines from the total and minimum counts.
        /// </summary>
        public void ShowSlotoCards(PersonalOfferBannerInfoModel bannerModel)
        {
            SlotoCardsIndication_ShowSlotoCardsElement();
            Shared.Collectibles.CollectiblesStarsCustomizer collectiblesStarsCustomizer = 
                new Shared.Collectibles.CollectiblesStarsCustomizer();
            collectiblesStarsCustomizer.Apply(bannerModel.Rareness, _stars);
            _txtLine1.TextLineRenderer.Text = string.Format(AppResources.GetNumber, bannerModel.TotalCount);
            _txtLine2.TextLineRenderer.Text = string.Format(AppResources.MinNumberOf, bannerModel.Count);
        }

        public virtual void EnableLuckySpin()
        {
            Luckyspin_On();
        }

        /// <summary>
        /// UpdatePersonalOffer must run first, because UpdateDiscount and UpdateQuantity read
        /// `_po.Offer`. A non-null image stream takes precedence over the image URL for the
        /// background. The loads run concurrently, and their boolean results are ignored. A failed
        /// load leaves the scene's default node in place.
        /// </summary>
        public async Task Initialize(IPersonalOfferModel po,
            bool isCrossOutDiscountEnabled, bool isCrossOutQuantityEnabled, string buttonText)
        {
            UpdatePersonalOffer(po);
            // A null or empty text keeps the label defined in the scene.
            if (!string.IsNullOrEmpty(buttonText))
            {
                _btnName.TextLineRenderer.Text = buttonText;
            }

            Task<bool> bgTask;
            if (po.Offer.imageStream != null)
            {
                bgTask = TrySetCustomImage(po.Offer.imageStream, so => SetCustomImage(_background, _backgroundDefault, so));
            }
            else
            {
                bgTask = TrySetCustomImage(po.Offer.imageUrl, so =>  SetCustomImage(_background, _backgroundDefault, so));
            }

            List<Task> tasks = new List<Task>() {bgTask};

            // The sale badge appears only when the flag is on and discountPercent is positive;
            // otherwise the node's state is set to "empty", even if it showed a badge for an
            // earlier offer.
            if (isCrossOutDiscountEnabled && po.Offer.discountPercent > 0)
            {
                UpdateDiscount();
                tasks.Add(TrySetCustomImage(po.Offer.discountPercentImageUrl,
                    so => SetCustomImage(_contSale, _defaultSale, so)));
            }
            else
            {
                Sale_Empty();
            }

            // The "was" badge is also gated on discountPercent, not on the coin amounts: with
            // discountPercent 0 it stays empty even when basicCoinsAmount differs from
            // CoinsAmount.
            if (isCrossOutQuantityEnabled && po.Offer.discountPercent > 0)
            {
                UpdateQuantity();
                tasks.Add(TrySetCustomImage(po.Offer.coinsAmountImageUrl,
                    so => SetCustomImage(_contWas, _defaultWas, so)));
            }
            else
            {
                Was_Empty();
            }

            // Completes once every started load has finished. Both TrySetCustomImage overloads
            // report a failed load as false rather than by throwing, so one missing image does not
            // fault Initialize.
            await Task.WhenAll(tasks.ToArray());
        }

        /// <summary>
        /// Swaps the default placeholder for the loaded image on the game thread. The marshalled
        /// work is not awaited, so Initialize can complete before the swap has run. If the
        /// placeholder is already detached, the removal is skipped and the image is still added.
        /// </summary>
        private void SetCustomImage(ContainerNode item, Evtero.Scene.V3.AbstractNode itemToRemove, WebImageNode itemToAdd)
        {
            _sceneObject.Game.Platform.GameThreadEnvironment.MarshalAsync(() =>
            {
                itemToRemove.Parent?.RemoveChild(itemToRemove);
                item.AddChild(itemToAdd);
            });
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Assigning `_po` also retargets the countdown. The sale and "was" badges are left
        /// untouched, so calling this alone after Initialize keeps the badges of the earlier offer.
        /// </summary>
        public virtual void UpdatePersonalOffer(IPersonalOfferModel po)
        {
            _po = po;

            // Invariant culture keeps the format's own separators fixed regardless of device
            // locale.
            _topTxt.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                AppResources.CoinSymbol, po.CoinsAmount.ToCommaSeparatedString());
            _centerTxt.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_line_ForCostUpperCase, po.Cost, 
                                                                AppCurrencyProvider.CurrencyAsSign);
        }

        private void UpdateDiscount()
        {  
            Sale_SaleBadge();
            // For example, a discountPercent of 30 shows "30%".
            _saleTxt.TextLineRenderer.Text = $"{_po.Offer.discountPercent}%";  
        }

        private void UpdateQuantity()
        {
            Was_CrossBadge();
            CenterCrossLine(_po.Offer.basicCoinsAmount);
        }

        /// <summary>
        /// Fits the strikethrough sprite to the number inside the "was" text. w0 is the width
        /// without a value, w1 the width with the fixed 12,000,000, and dw0 the width of that
        /// reference number alone. The scale works out to (w2 - w0) / dw0, the real number's width
        /// relative to the reference. For example, with w0=100, w1=220, dw0=120 and w2=160, the
        /// scale is (160-220+120)/120 = 0.5. The text ends showing the real value.
        /// </summary>
        private void CenterCrossLine(double value)
        {
            _wasCoinsTxt.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoins);
            float w0 = _wasCoinsTxt.TextRenderer.TextBounds.Width;
            _wasCoinsTxt.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoinsWithValue, 12000000.ToCommaSeparatedString());
            float w1 = _wasCoinsTxt.TextRenderer.TextBounds.Width;
            float dw0 = w1 - w0;
            _wasCoinsTxt.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_wasCoinsTxt_WasCoinsWithValue, value.ToCommaSeparatedString());
            float w2 = _wasCoinsTxt.TextRenderer.TextBounds.Width;
            float scaleX = (w2 - w1 + dw0) / dw0;
            // If the text is wider than its renderer box, it is shrunk to fit, so the line shrinks
            // by the same ratio: size 300 against w2 360 multiplies the scale by about 0.833.
            if (w2 > _wasCoinsTxt.TextRenderer.Size.Width)
            { 
                scaleX *= _wasCoinsTxt.TextRenderer.Size.Width / w2;
            }
            _strikethrough.TransformModel.Scale = new Vector2D(scaleX * 1.04f, 1);//crutch for mockup bitmap font
        }

        /// <summary>
        /// The task finishes only when Loaded fires. On success the node goes to onSuccess; on
        /// failure it is disposed. The result is the success flag.
        /// </summary>
        private async Task<bool> TrySetCustomImage(System.IO.Stream stream, Action<WebImageNode> onSuccess)
        {
            WebImageNode webImageSceneObject = new WebImageNode(Game, _webImageLoader, false);
            webImageSceneObject.Stream = stream;
            TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();
            webImageSceneObject.Loaded += succeed =>
            {
                if (succeed)
                    onSuccess(webImageSceneObject);
                else
                    webImageSceneObject.Dispose();
                completionSource.SetResult(succeed);
            };

            return await completionSource.Task;
        }

        /// <summary>
        /// A null or empty URL returns false without creating a node, so the caller's default image
        /// stays.
        /// </summary>
        private async Task<bool> TrySetCustomImage(string url, Action<WebImageNode> onSuccess)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            
            WebImageNode webImageSceneObject = new WebImageNode(Game, _webImageLoader, false);
            bool succeed = await webImageSceneObject.LoadImageAsync(url);
            if (succeed)
                onSuccess(webImageSceneObject);
            else
                webImageSceneObject.Dispose();
            return succeed;
        }

        /// <summary>
        /// The frame handler is detached before base disposal; the null check covers a popup whose
        /// scene object was never set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _sceneObject != null)
                _sceneObject.Game.FramePulse.FramePulsate -= GameOnFramePulsate;
            base.Dispose(disposing);
        }
        #endregion

        #region BuyPersonalOfferPopup
        public void ShowManiaPointIndication()
        {
            SlotoClubIndication_ShowIndication();
        }
        /// <summary>
        /// A zero or negative amount hides the block. An amount of 1 uses the singular label and
        /// larger amounts the plural: 3 gives "+3" with the plural text.
        /// </summary>
        public void SetExtraPicksAmount(int amount)
        {
            if(amount > 0)
            {
                ExtraPicks_Show();
                _extraPicksLine0.ChangeText("+" + amount.ToCommaSeparatedString());
                _extraPicksLine1.ChangeText(amount > 1 ? AppResources.X_blastExtraPicksPluralFirstCapital : AppResources.X_blastExtraPicksSingularFirstCapital);
            }
            else
                ExtraPicks_Off();
        }

        /// <summary>
        /// Returns the club indication to its "default" state.
        /// </summary>
        public void HideManiaPointIndication()
        {
            SlotoClubIndication_Default();
        }

        /// <summary>
        /// Sets the value with a leading plus sign and the fixed label; it does not change the
        /// indication's state, so ShowManiaPointIndication is still needed to show it.
        /// </summary>
        public void ShowManiaPointValue(double value)
        {
            _clubPointsAmountTxt.TextLineRenderer.Text = string.Format("+" + value.ToCommaSeparatedString());
            _clubPointsTxt.TextLineRenderer.Text = AppResources.ClubPointsTextForClub;
        }

        /// <summary>
        /// A positive golden amount selects the combined state and fills both texts, even when
        /// silver is zero. For example, silver 0 and golden 2 formats the silver text with 0 using
        /// the singular resource and the golden text with the plural. Without gold, a positive
        /// silver amount shows the silver-only state; otherwise the block is switched off.
        /// </summary>
        public void SetRaffleTicketsReward(int silverTicketAmount, int goldenTicketAmount)
        {
            if (goldenTicketAmount > 0)
            {
                _silverTicketsAmountTxt.TextRenderer.Text =
                    string.Format(silverTicketAmount > 1
                        ? AppResources.RaffleTicketsSilverPersonalOfferPlural
                        : AppResources.RaffleTicketsSilverPersonalOfferSingular, silverTicketAmount);
                _goldenTicketsAmountTxt.TextRenderer.Text =
                    string.Format(goldenTicketAmount > 1
                        ? AppResources.RaffleTicketsGoldenPersonalOfferPlural
                        : AppResources.RaffleTicketsGoldenPersonalOfferSingular, goldenTicketAmount);
                RafflesTickets_SilverGold();
            }
            else
            {
                if (silverTicketAmount > 0)
                {
                    _silverTicketsAmountTxt.TextRenderer.Text =
                        string.Format(silverTicketAmount > 1
                            ? AppResources.RaffleTicketsSilverPersonalOfferPlural
                            : AppResources.RaffleTicketsSilverPersonalOfferSingular, silverTicketAmount);
                    RafflesTickets_Silver();
                }
                else
                    RafflesTickets_Off();
            }
        }

        public void HideRaffleTicketsIndication()
        {
            RafflesTickets_Off();
        }
        #endregion

        #region UI interface
        /// <summary>
        /// Each method in this region sends one fixed event name to one node's state machine; the
        /// names must match the states defined in the scene.
        /// </summary>
        public void Luckyspin_Off()
        {
            _luckyspin.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }
        public void Luckyspin_On()
        {
            _luckyspin.StateMachine.SendEvent(new ParamEvent<string>("on"));
        }
        public void BuyCoinsBtn_NoSoundHover()
        {
            _buyCoinsBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        public void BuyCoinsBtn_YesSoundHover()
        {
            _buyCoinsBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        public void BuyCoinsBtn_Up()
        {
            _buyCoinsBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        public void BuyCoinsBtn_Dis()
        {
            _buyCoinsBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }
        public void TrsContainer_ShowEmpty()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowEmpty"));
        }
        public void TrsContainer_ShowRoyalDiamond()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowRoyalDiamond"));
        }
        public void TrsContainer_ShowDiamond()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowDiamond"));
        }
        public void TrsContainer_ShowPlatinum()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowPlatinum"));
        }
        public void TrsContainer_ShowGold()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowGold"));
        }
        public void TrsContainer_ShowSilver()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowSilver"));
        }
        public void TrsContainer_ShowBronze()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowBronze"));
        }
        public void TrsContainer_ShowBlackDiamond()
        {
            _trsContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowBlackDiamond"));
        }
        public void Sale_Empty()
        {
            _sale.StateMachine.SendEvent(new ParamEvent<string>("empty"));
        }
        public void Sale_SaleBadge()
        {
            _sale.StateMachine.SendEvent(new ParamEvent<string>("sale_badge"));
        }
        public void Was_Empty()
        {
            _was.StateMachine.SendEvent(new ParamEvent<string>("empty"));
        }
        public void Was_CrossBadge()
        {
            _was.StateMachine.SendEvent(new ParamEvent<string>("cross_badge"));
        }
        public void RafflesTickets_Off()
        {
            _rafflesTickets.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }
        public void RafflesTickets_Silver()
        {
            _rafflesTickets.StateMachine.SendEvent(new ParamEvent<string>("Silver"));
        }
        public void RafflesTickets_SilverGold()
        {
            _rafflesTickets.StateMachine.SendEvent(new ParamEvent<string>("SilverGold"));
        }
        public void ExtraPicks_Off()
        {
            _extraPicks.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }
        public void ExtraPicks_Show()
        {
            _extraPicks.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }
        public void SlotoCardsIndication_HideSlotoCardsElement()
        {
            _slotoCardsIndication.StateMachine.SendEvent(new ParamEvent<string>("HideSlotoCardsElement"));
        }
        public void SlotoCardsIndication_ShowSlotoCardsElement()
        {
            _slotoCardsIndication.StateMachine.SendEvent(new ParamEvent<string>("ShowSlotoCardsElement"));
        }
        public void Stars_ShowHideSmallStar()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowHideSmallStar"));
        }
        public void Stars_ShowOneSmallStar()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowOneSmallStar"));
        }
        public void Stars_ShowTwoSmallStars()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowTwoSmallStars"));
        }
        public void Stars_ShowThreeSmallStars()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowThreeSmallStars"));
        }
        public void Stars_ShowFourSmallStars()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowFourSmallStars"));
        }
        public void Stars_ShowFiveSmallStars()
        {
            _stars.StateMachine.SendEvent(new ParamEvent<string>("ShowFiveSmallStars"));
        }
        public void SlotoClubIndication_Default()
        {
            _slotoClubIndication.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        public void SlotoClubIndication_ShowIndication()
        {
            _slotoClubIndication.StateMachine.SendEvent(new ParamEvent<string>("ShowIndication"));
        }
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
        #endregion

        /// <summary>
        /// Top-level nodes are found on the scene root. Inner nodes are found within their parent
        /// node, so each parent must be assigned before its children: `_btnName` needs
        /// `_buyCoinsBtn`, and `_stars` needs `_slotoCardsIndication`. The base implementation is
        /// called only after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _background = _sceneObject.FindById<ControlNode>("Background");
            _backgroundDefault = _sceneObject.FindById<ControlNode>("BackgroundDefault");
            _luckyspin = _sceneObject.FindById<ControlNode>("luckyspin");
            _buyCoinsBtn = _sceneObject.FindById<ButtonNode>("BuyCoinsBtn");
            _trsContainer = _sceneObject.FindById<ControlNode>("TrsContainer");
            _sale = _sceneObject.FindById<ControlNode>("Sale");
            _was = _sceneObject.FindById<ControlNode>("Was");
            _timerTxt = _sceneObject.FindById<BitmapTextNode>("TimerTxt");
            _centerTxt = _sceneObject.FindById<BitmapTextNode>("CenterTxt");
            _topTxt = _sceneObject.FindById<BitmapTextNode>("TopTxt");
            _rafflesTickets = _sceneObject.FindById<ControlNode>("RafflesTickets");
            _extraPicks = _sceneObject.FindById<ControlNode>("ExtraPicks");
            _slotoCardsIndication = _sceneObject.FindById<ControlNode>("SlotoCardsIndication");
            _slotoClubIndication = _sceneObject.FindById<ControlNode>("SlotoClubIndication");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _btnName = _buyCoinsBtn.FindById<BitmapTextNode>("BtnName");
            _benefitsTxt = _trsContainer.FindById<BitmapTextNode>("BenefitsTxt");
            _pointsTxt = _trsContainer.FindById<BitmapTextNode>("PointsTxt");
            _defaultSale = _sale.FindById<ContainerNode>("DefaultSale");
            _contSale = _sale.FindById<ContainerNode>("ContSale");
            _saleTxt = _sale.FindById<BitmapTextNode>("SaleTxt");
            _defaultWas = _was.FindById<SpriteNode>("DefaultWas");
            _contWas = _was.FindById<ContainerNode>("ContWas");
            _wasCoinsTxt = _was.FindById<BitmapTextNode>("WasCoinsTxt");
            _strikethrough = _was.FindById<SpriteNode>("strikethrough");
            _silverTicketsAmountTxt = _rafflesTickets.FindById<BitmapTextNode>("SilverTicketsAmountTxt");
            _goldenTicketsAmountTxt = _rafflesTickets.FindById<BitmapTextNode>("GoldenTicketsAmountTxt");
            _extraPicksLine0 = _extraPicks.FindById<BitmapTextNode>("ExtraPicksLine0");
            _extraPicksLine1 = _extraPicks.FindById<BitmapTextNode>("ExtraPicksLine1");
            _stars = _slotoCardsIndication.FindById<ControlNode>("stars");
            _txtLine2 = _slotoCardsIndication.FindById<BitmapTextNode>("TxtLine2");
            _txtLine1 = _slotoCardsIndication.FindById<BitmapTextNode>("TxtLine1");
            _clubPointsAmountTxt = _slotoClubIndication.FindById<BitmapTextNode>("ClubPointsAmountTxt");
            _clubPointsTxt = _slotoClubIndication.FindById<BitmapTextNode>("ClubPointsTxt");
            base.InitializeComponents();
        }

        /// <summary>
        /// Selects the tier state by posting status.ToState() rather than by calling one of the
        /// TrsContainer_Show methods. It then fills the benefits line with the status name and the
        /// points line with the fractional formatting of statusPoints.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints)
        {
            _trsContainer.PostStateMachineEvent(status.ToState());

            _benefitsTxt.TextLineRenderer.Text = string.Format(AppResources.Popups_statusTxt_Benefits, status.ToStatusName());
            _pointsTxt.TextLineRenderer.Text = string.Format(AppResources.Popups_pointsTxt_StatusPoints, statusPoints.ToCommaSeparatedStringWithFractional());
        }
    }
}
