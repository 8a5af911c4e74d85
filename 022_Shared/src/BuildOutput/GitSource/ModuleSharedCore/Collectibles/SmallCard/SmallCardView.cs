/*
 * Shows one collectible card tile in a scrolling list. It switches between a puzzle sub-view and
 * the regular card layout, and it drives an "ask" button whose state comes from a countdown timer
 * on the view model. SetData is the entry point: it detaches timer handlers from any previous view
 * model, then either passes the model to PuzzleCardView or runs UpdateCardState. UpdateCardState
 * posts state-machine events to child nodes, which are looked up by the string ids in Part.
 * UpdateAskButton maps CardViewModel.AskPanelState to text, colours and button states, and
 * attaches a touch hook while the countdown runs; a cancelled touch sets the state to
 * not-available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using SM.Api.Walls;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.TextResources;
using SM.Utils.Extensions;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    /// <summary>
    /// String ids used to find child scene nodes by id, plus the state-machine event names posted
    /// to the star nodes; each id must match a node in the scene resource, or the lookup in the
    /// constructor fails to find it.
    /// </summary>
    public static class Part
    {
        public const string CardIconBtn = "CardIconBtn";
        public const string CardAceItBtn = "GetItBtn";
        public const string SmallCardContainer = "SmallCardContainer";
        public const string CardPanel = "CardPanel";
        public const string NameCard = "NameCard";
        public const string Stars = "stars";
        public const string ColorFrame = "ColorFrame";
        public const string BackgroundForStars = "BackgroundForStars";
        public const string Background = "background";
        public const string IconContainer = "IconContainer";
        public const string IconContainerDisabled = "IconContainerDisabled";
        public const string SendNumber = "SendNumber";
        public const string BtnAsk = "BtnAsk";
        public const string BtnAskBackground = "askBtnBg";
        public const string BtnAskText = "askBtnTxt";
        public const string AceLogo = "AceLogo";
        public const string AceLogoAnimation = "AceLogoAnimation";
        public const string BlueRays = "BlueRays";
        public const string Point = "point";
        public const string Duplicate = "duplicate";
        public const string NewBadge = "NewBadge";
        public const string CardState = "CardState";
        public const string GoldBonus = "GoldBonus";
        public const string BingoBadge = "BingoBadge";

        /// <summary>
        /// Indexed by Rareness - 1, so rareness 1 to 5 selects one of these events; any other
        /// rareness posts nothing and the star node keeps its previous state.
        /// </summary>
        public static readonly string[] StarStates = new string[]
        {
            "ShowOneSmallStar", "ShowlTwoSmallStars", "ShowThreeSmallStars", "ShowFourSmallStars",
            "ShowlFiveSmallStars"
        };

        public static readonly string[] StarDisabledStates = new string[]
        {
            "ShowOneSmallStarDis", "ShowTwoSmallStarsDis", "ShowThreeSmallStarsDis", "ShowFourSmallStarsDis",
            "ShowFiveSmallStarsDis"
        };
    }

    /// <summary>
    /// The attribute binds the view to its scene object; the constructor takes the child nodes from
    /// that scene, so the node tree must already exist when it runs.
    /// </summary>
    [SceneResource("Collectibles/SmallCard/sceneSimpleSmallCard.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class SmallCardView<T> : PlainScrollItem<T> where T : CardViewModel
    {
        private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;

        private readonly WebImageNode _webImageSceneObject;
        private readonly WebImageNode _webImageDisabledSceneObject;

        private readonly ControlNode _cardPanel;
        private readonly ControlNode _stars;
        private readonly ContainerNode _colorFrame;
        private readonly ControlNode _backgroundForStars;
        private readonly ControlNode _background;
        private readonly ControlNode _backgroundPuzzle;

        private readonly BitmapTextNode _nameCard;
        private readonly BitmapTextNode _sendNumber;

        private readonly ButtonNode _btnAsk;
        private readonly SpriteNode _btnAskBackground;
        private readonly BitmapTextNode _btnAskText;

        private readonly ControlNode _aceLogo;
        private readonly ControlNode _aceLogoAnimation;
        private readonly ControlNode _blueRays;

        private readonly SpriteNode _newBadge;
        private readonly ContainerNode _duplicate;

        private readonly ControlNode _cardState;
        private readonly SpriteNode _point;
        private readonly ButtonNode _cardIconBtn;

        private readonly ControlNode _goldBonus;
        private readonly ControlNode _bingoBadge;
        /// <summary>
        /// Read only inside UpdateGoldBonusIndication, so changing it has no visible effect until
        /// the next SetData on a regular card.
        /// </summary>
        private bool _isGoldenBonusIndicationEnabled;
        private ContainerNode _iconContainer;
        private ContainerNode _iconContainerDisabled;
        private PuzzleCardView _puzzleCardView;

        /// <summary>
        /// Attached while the ask countdown is shown; its Canceled event ends the countdown display
        /// in TouchHookOnCanceled.
        /// </summary>
        private readonly BRITEVEX.CommonViews.Items.TouchHook _touchHook;

        /// <summary>
        /// Pink is the ask-button background for the available and request-sent states, white is
        /// the default text and background colour, and yellow marks request-sent text.
        /// </summary>
        private readonly Color _pinkColor = new Color(229, 26, 168, 255);
        private readonly Color _whiteColor = new Color(255, 255, 255, 255);
        private readonly Color _yellowColor = new Color(255, 255, 10, 255);

        /// <summary>
        /// Stays null until the first SetData; TouchHookOnCanceled, UpdateAskButton and
        /// StartAskTimer dereference it directly, so they must only run after a model is bound.
        /// </summary>
        public T CardViewModel { get; protected set; }

        /// <summary>
        /// Each event starts with an empty handler, so it can be invoked without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action CardClicked = () => { };
        public event Action<CardViewModel> AskClicked = a => { };
        public event Action CardCanceledTouch = () => { };

        public SmallCardView(ControlNode node,
            WebImageLoader webImageLoader,
            SlotoCardsUrlResolver slotoCardsUrlResolver,
            UIFactory uiFactory, BRITEVEX.CommonViews.Items.TouchHook.Factory touchHookFactory) : base(
                node)
        {
            _slotoCardsUrlResolver = slotoCardsUrlResolver;
            _cardIconBtn = Get<ButtonNode>(Part.CardIconBtn);
            AbstractNode smallCardContainerSceneObject = Get<AbstractNode>(Part.SmallCardContainer);
            _cardPanel = Get<ControlNode>(Part.CardPanel);
            _nameCard = Get<BitmapTextNode>(Part.NameCard);

            _stars = Get<ControlNode>(Part.Stars);
            _colorFrame = Get<ContainerNode>(Part.ColorFrame);
            _point = Get<SpriteNode>(Part.Point);
            // The point marker starts hidden; only the Shadow card state reveals it.
            _point.Hidden = true;
            _backgroundForStars = Get<ControlNode>(Part.BackgroundForStars);
            _background = Get<ControlNode>(Part.Background);

            _aceLogoAnimation = Get<ControlNode>(Part.AceLogoAnimation);
            _aceLogo = Get<ControlNode>(Part.AceLogo);
            _blueRays = Get<ControlNode>(Part.BlueRays);

            // The icon containers are searched inside the small-card container, unlike the other
            // parts, which are fetched with Get from the root.
            _iconContainer = smallCardContainerSceneObject.FindById<ContainerNode>(Part.IconContainer);
            _iconContainerDisabled = smallCardContainerSceneObject.FindById<ContainerNode>(Part.IconContainerDisabled);

            var btnGettit = _cardPanel.FindById<ButtonNode>(Part.CardAceItBtn);

            // These two web image nodes hold the owned and the greyed-out artwork; they are added
            // to their containers at the end of the constructor.
            _webImageSceneObject = new WebImageNode(_iconContainer.Game, webImageLoader, true);
            _webImageDisabledSceneObject = new WebImageNode(_iconContainerDisabled.Game, webImageLoader, true);
            _duplicate = Get<ContainerNode>(Part.Duplicate);
            _newBadge = Get<SpriteNode>(Part.NewBadge);
            _sendNumber = _duplicate.FindById<BitmapTextNode>(Part.SendNumber);
            _goldBonus = Get<ControlNode>(Part.GoldBonus);
            _bingoBadge = Get<ControlNode>(Part.BingoBadge);

            _iconContainerDisabled.Hidden = false;


            _cardIconBtn.Clicked += OnCardClicked;
            // A cancelled touch on the card icon is forwarded to CardCanceledTouch subscribers.
            _cardIconBtn.TouchEvent += (w, e) => e.FilterEvent<CancelTouchEvent>(CardCanceledTouch);

            // Touch events switch the card to its pressed look; the matching up state is posted by
            // OnCardClicked.
            _cardIconBtn.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(() => RunAnimationForCardState(CardState.Down));

            _btnAsk = _cardPanel.FindById<ButtonNode>(Part.BtnAsk);
            _btnAsk.Clicked += OnBtnAskClicked;
            // The ask button starts hidden; UpdateAskButton only changes its text, colours and
            // enabled state, and the AskOff state hides it again.
            _btnAsk.Hidden = true;

            _btnAskBackground = _btnAsk.FindById<SpriteNode>(Part.BtnAskBackground);
            _btnAskBackground.TransformModel.Color = _pinkColor;

            _btnAskText = _btnAsk.FindById<BitmapTextNode>(Part.BtnAskText);

            // The "get it" button on the card panel runs the same click path as the card icon.
            btnGettit.Clicked += OnCardClicked;

            _cardState = Get<ControlNode>(Part.CardState);

            _puzzleCardView = new PuzzleCardView(uiFactory, webImageLoader, slotoCardsUrlResolver);
            // The puzzle view is added to this item's Views so it belongs to the scroll item;
            // SetActiveRegularView skips PuzzleCardViewContent when it toggles visibility.
            Views = Views.Concat(new List<GameComponent>() {_puzzleCardView.View}).ToList();

            _touchHook = touchHookFactory.Invoke("SmallCardView");
            _touchHook.Canceled += TouchHookOnCanceled;
            _iconContainer.AddChild(_webImageSceneObject);
            _iconContainerDisabled.AddChild(_webImageDisabledSceneObject);
        }

        /// <summary>
        /// If the touch is cancelled while the countdown is still active, the state drops to
        /// TradeWallAskNotAvailable; the redraw then removes the hook, because that state is not
        /// TradeWallTimerShown.
        /// </summary>
        private void TouchHookOnCanceled()
        {
            if (CardViewModel.TimeToNextAskTimer.IsActive)
                CardViewModel.AskPanelState = CardAskState.TradeWallAskNotAvailable;
            StopAskTimer();
            UpdateAskButton();
        }

        public void SetHeaderActive(bool value)
        {
            _puzzleCardView.SetHeaderActive(value);
        }

        private void OnBtnAskClicked()
        {
            AskClicked(CardViewModel);
        }

        /// <summary>
        /// Redraws the ask button from AskPanelState. The touch hook is removed for every state
        /// except the countdown state, whose branch re-adds it through StartAskTimer. Text colour
        /// is reset to white first, so only TradeWallRequestSent ends up yellow.
        /// </summary>
        public void UpdateAskButton()
        {
            if (CardViewModel.AskPanelState != CardAskState.TradeWallTimerShown)
            {
                _touchHook.Remove();
            }

            _btnAskText.TransformModel.Color = _whiteColor;
            switch (CardViewModel.AskPanelState)
            {
                // AskOff hides both the button and its text.
                case CardAskState.AskOff:
                {
                    HideAskButton();

                    break;
                }
                case CardAskState.TradeWallRequestSent:
                {
                    StopAskTimer();

                    _btnAskText.TextRenderer.Text = AppResources.SlotoCards_Card_RequestSent;
                    _btnAskBackground.TransformModel.Color = _pinkColor;
                    _btnAskText.TransformModel.Color = _yellowColor;
                    _btnAsk.PostStateMachineEvent("disabled");

                    break;
                }
                case CardAskState.TradeWallAskAvailable:
                {
                    StopAskTimer();

                    _btnAskBackground.TransformModel.Color = _pinkColor;
                    _btnAskText.TextRenderer.Text = AppResources.SlotoCards_Card_AskYourClan;
                    _btnAsk.PostStateMachineEvent("up");

                    break;
                }
                case CardAskState.TradeWallTimerShown:
                {
                    // The text is filled at once, so the remaining time shows before the first
                    // Updated tick arrives.
                    UpdateTimerText();
                    StartAskTimer();
                    _btnAskBackground.TransformModel.Color = _whiteColor;

                    break;
                }
                case CardAskState.TradeWallAskNotAvailable:
                {
                    StopAskTimer();

                    _btnAskText.TextRenderer.Text = AppResources.SlotoCards_Card_AskYourClan;
                    _btnAskBackground.TransformModel.Color = _whiteColor;
                    _btnAsk.PostStateMachineEvent("disabled");

                    break;
                }
            }
        }

        private void HideAskButton()
        {
            _btnAskText.Hidden = true;
            _btnAsk.Hidden = true;
        }

        /// <summary>
        /// When the countdown expires, the state becomes available and the redraw stops text
        /// updates and removes the touch hook.
        /// </summary>
        private void AskTimerFinished()
        {
            CardViewModel.AskPanelState = CardAskState.TradeWallAskAvailable;
            UpdateAskButton();
        }

        /// <summary>
        /// Detaches only the per-tick text update. Finished stays subscribed, so expiry can still
        /// flip the state to available.
        /// </summary>
        private void StopAskTimer()
        {
            if (CardViewModel != null)
                CardViewModel.TimeToNextAskTimer.Updated -= UpdateTimerText;
        }

        /// <summary>
        /// Detaches both timer handlers; used when the bound view model changes and on dispose, so
        /// an old model's timer no longer updates this view.
        /// </summary>
        private void ReleaseAskTimer()
        {
            StopAskTimer();
            if (CardViewModel != null)
                CardViewModel.TimeToNextAskTimer.Finished -= AskTimerFinished;
        }

        /// <summary>
        /// Each handler and the touch hook is removed before it is added, so repeated calls while
        /// the countdown is shown never create duplicate subscriptions.
        /// </summary>
        private void StartAskTimer()
        {
            CardViewModel.TimeToNextAskTimer.Updated -= UpdateTimerText;
            CardViewModel.TimeToNextAskTimer.Updated += UpdateTimerText;
            CardViewModel.TimeToNextAskTimer.Finished -= AskTimerFinished;
            CardViewModel.TimeToNextAskTimer.Finished += AskTimerFinished;
            _touchHook.Remove();
            _touchHook.Add();
        }

        private void UpdateTimerText()
        {
            _btnAskText.TextRenderer.Text = CardViewModel.TimeToNextAskTimer.TimerText;
        }

        /// <summary>
        /// Replaces every AskClicked subscriber with an empty handler, which the class can do
        /// because it owns the event field.
        /// </summary>
        public void ResetClickedAskSubcribers()
        {
            AskClicked = a => { };
        }

        /// <summary>
        /// Timer handlers and the hook subscription are released before the hook itself is
        /// disposed, and only then does the base class run its own disposal.
        /// </summary>
        protected override void OnDispose()
        {
            ReleaseAskTimer();
            _touchHook.Canceled -= TouchHookOnCanceled;
            _touchHook.Dispose();
            base.OnDispose();
        }

        /// <summary>
        /// Restores the up look, notifies view subscribers, then notifies the view model; the
        /// null-conditional covers a click that arrives before any SetData.
        /// </summary>
        public void OnCardClicked()
        {
            RunAnimationForCardState(CardState.Up);
            CardClicked();

            CardViewModel?.FireClicked();
        }

        /// <summary>
        /// Both buttons are re-enabled first, so only ShadowWithoutPoint leaves them disabled. Up
        /// and Down hide the point marker, Shadow shows it, and ShadowWithoutPoint shows the shadow
        /// with the marker hidden and input blocked.
        /// </summary>
        public void RunAnimationForCardState(CardState state)
        {
            _cardIconBtn.Disabled = false;
            _btnAsk.Disabled = false;
            switch (state)
            {
                case CardState.Up:
                {
                    _node.PostStateMachineEvent("up");
                    _point.Hidden = true;

                    break;
                }
                case CardState.Down:
                {
                    _node.PostStateMachineEvent("down");
                    _point.Hidden = true;

                    break;
                }
                case CardState.Shadow:
                {
                    _node.PostStateMachineEvent("shadow");
                    _point.Hidden = false;

                    break;
                }

                case CardState.ShadowWithoutPoint:
                {
                    _node.PostStateMachineEvent("shadow");
                    _point.Hidden = true;
                    _cardIconBtn.Disabled = true;
                    _btnAsk.Disabled = true;

                    break;
                }
            }
        }

        /// <summary>
        /// Timer handlers are released only when a different model arrives, so rebinding the same
        /// model keeps its countdown wiring. Puzzle cards return early and skip UpdateCardState
        /// entirely; for example, a Puzzle model hides the regular parts and shows PuzzleCardView.
        /// </summary>
        public override void SetData(T cardViewModel, int tag)
        {
            if (CardViewModel != cardViewModel)
                ReleaseAskTimer();
            CardViewModel = cardViewModel;
            if (cardViewModel.Model.CardType == SlotoCardType.Puzzle)
            {
                SetActiveRegularView(false);
                _puzzleCardView.SetActive(true);
                _puzzleCardView.SetData(cardViewModel);
                return;
            }

            _puzzleCardView.SetActive(false);
            SetActiveRegularView(true);
            UpdateCardState(cardViewModel);
        }

        private void SetActiveRegularView(bool active)
        {
            // Hides or shows every component in Views except the puzzle content; the two web image
            // nodes are set as well.
            Views.Where(v => !(v is PuzzleCardViewContent)).ToList().ForEach(v => v.Hidden = !active);
            _webImageSceneObject.Hidden = !active;
            _webImageDisabledSceneObject.Hidden = !active;
        }

        /// <summary>
        /// Order matters: the background is set before availability, and availability then
        /// overrides frame, stars, panel and ace visuals. The send count text is set even when the
        /// duplicate badge is hidden.
        /// </summary>
        private void UpdateCardState(T cardViewModel)
        {
            CardModel cardModel = cardViewModel.Model;

            SetNameCard(cardModel);
            UpdateBackgroundColor(cardModel);
            UpdateAvailability(cardViewModel);
            UpdateSendCount(cardModel);
            UpdateGoldBonusIndication(cardModel);
            UpdateBingoIndication(cardModel);
        }

        /// <summary>
        /// Forces the owned appearance whatever IsAvailable says, and stops ace animations and the
        /// card panel; it does nothing when no model is bound.
        /// </summary>
        public void ToBingoState()
        {
            CardModel model = CardViewModel?.Model;
            if (model == null)
            {
                return;
            }

            SetAvailableCard(model);
            HideShakeAceAnimation();
            HideAceGameCover();
            HideCardPanel();
            _webImageSceneObject.Url = _slotoCardsUrlResolver.GetSmallAvailableImageUrl(model.ImageUrl);
        }

        private void SetNameCard(CardModel cardModel)
        {
            _nameCard.TextLineRenderer.Text = cardModel.Name;
        }

        /// <summary>
        /// Rareness 3 gives index 2, which posts "ShowThreeSmallStars"; a rareness of 0 or 6 fails
        /// the range check and posts nothing.
        /// </summary>
        private void SetStarState(CardModel cardModel)
        {
            if (cardModel.Rareness >= 1 && cardModel.Rareness - 1 < Part.StarStates.Length)
            {
                _stars.PostStateMachineEvent(Part.StarStates[cardModel.Rareness - 1]);
            }
        }

        private void SetFrameColor(CardModel cardModel)
        {
            _colorFrame.TransformModel.Color = cardModel.FrameColor;
        }

        /// <summary>
        /// Uses the same bounds as SetStarState, but posts the disabled variant to the star
        /// background node for cards the player does not own.
        /// </summary>
        private void SetStarDisabledState(CardModel cardModel)
        {
            if (cardModel.Rareness >= 1 && cardModel.Rareness - 1 < Part.StarDisabledStates.Length)
            {
                _backgroundForStars.PostStateMachineEvent(Part.StarDisabledStates[cardModel.Rareness - 1]);
            }
        }

        /// <summary>
        /// The badge counts extra copies beyond the first: Count 3 shows "+2", while Count 1 or 0
        /// shows an empty string.
        /// </summary>
        private void UpdateSendCount(CardModel cardModel)
        {
            _sendNumber.TextLineRenderer.Text =
                cardModel.Count > 1 ? $"+{cardModel.Count - 1}" : string.Empty;
        }

        /// <summary>
        /// Ace takes precedence: a card flagged both ace and gold gets the ace background.
        /// </summary>
        private void UpdateBackgroundColor(CardModel cardModel)
        {
            if (cardModel.IsAceCard)
            {
                _background.PostStateMachineEvent("ShowAceBackground");
            }
            else if (cardModel.IsGoldCard)
            {
                _background.PostStateMachineEvent("ShowUntradableBackground");
            }
            else
            {
                _background.PostStateMachineEvent("ShowBackground");
            }
        }

        public void HideCardPanel()
        {
            _cardPanel.PostStateMachineEvent("HidePanel");
            _newBadge.Hidden = true;
            _duplicate.Hidden = true;
        }

        public void ShowAceGameCover()
        {
            _aceLogoAnimation.PostStateMachineEvent("ShowAnimation");
        }

        public void HideAceGameCover()
        {
            _aceLogoAnimation.PostStateMachineEvent("Hide");
            _cardState.PostStateMachineEvent("ShowSmallCardStatic");
        }

        public void HideShakeAceAnimation()
        {
            _cardState.PostStateMachineEvent("ShowSmallCardStatic");
        }

        /// <summary>
        /// The badge shows only when the card is a gold bonus, the indication is enabled and the
        /// card is owned; any other combination hides it.
        /// </summary>
        private void UpdateGoldBonusIndication(CardModel cardModel)
        {
            if (cardModel.IsGoldBonus && _isGoldenBonusIndicationEnabled && cardModel.IsAvailable)
            {
                _goldBonus.PostStateMachineEvent("show");
            }
            else
            {
                _goldBonus.PostStateMachineEvent("hide");
            }
        }

        /// <summary>
        /// Bingo states map as follows: None hides the badge, Pending posts "showNew", Collected
        /// posts "show".
        /// </summary>
        private void UpdateBingoIndication(CardModel cardModel)
        {
            string stateName = string.Empty;
            switch (cardModel.BingoIndicationType)
            {
                case BingoCardIndicationType.None:
                    stateName = "hide";
                    break;
                case BingoCardIndicationType.Pending:
                    stateName = "showNew";
                    break;
                case BingoCardIndicationType.Collected:
                    stateName = "show";
                    break;
            }

            _bingoBadge.PostStateMachineEvent(stateName);
        }

        /// <summary>
        /// Picks the owned or the absent layout from Model.IsAvailable.
        /// </summary>
        private void UpdateAvailability(CardViewModel cardViewModel)
        {
            var cardModel = cardViewModel.Model;

            if (cardModel.IsAvailable)
            {
                SetAvailableCard(cardModel);
            }
            else
            {
                SetAbsentCard(cardViewModel);
            }
        }

        /// <summary>
        /// Puzzle models skip the regular layout steps, which matters when ToBingoState passes one
        /// in, but they still get the owned image. The greyed-out image is hidden, so only one
        /// artwork node is visible.
        /// </summary>
        private void SetAvailableCard(CardModel cardModel)
        {
            if (cardModel.CardType != SlotoCardType.Puzzle)
            {
                SetFrameColor(cardModel);
                SetStarState(cardModel);
                _backgroundForStars.PostStateMachineEvent("ShowHideSmallStarDis");
                _cardPanel.PostStateMachineEvent("HidePanel");

                UpdateBadgeForAvailableCard(cardModel);
                SetAvailableAceCard(cardModel);
            }

            _webImageSceneObject.Url = _slotoCardsUrlResolver.GetSmallAvailableImageUrl(cardModel.ImageUrl);
            _webImageSceneObject.Visible = true;
            _webImageDisabledSceneObject.Visible = false;
        }

        /// <summary>
        /// Owned cards always hide the static ace logo. Ace cards with games run the logo animation
        /// and the cycling card animation, other ace cards stay static, and non-ace cards have the
        /// ace cover removed.
        /// </summary>
        private void SetAvailableAceCard(CardModel cardModel)
        {
            _aceLogo.PostStateMachineEvent("Hide");

            if (cardModel.IsAceCard)
            {
                _blueRays.PostStateMachineEvent("ShowAce");

                if (cardModel.IsAvailableAceWithGames)
                {
                    _aceLogoAnimation.PostStateMachineEvent("ShowAnimation");
                    _cardState.PostStateMachineEvent("ShowSmallCardCycleAnimation");
                }
                else
                {
                    _aceLogoAnimation.PostStateMachineEvent("Hide");
                    _cardState.PostStateMachineEvent("ShowSmallCardStatic");
                }
            }
            else
            {
                _blueRays.PostStateMachineEvent("Default");
                HideAceGameCover();
            }
        }

        /// <summary>
        /// With exactly one copy, the new badge follows IsNew and the duplicate badge is hidden;
        /// any other count, for example 2 (shown as "+1"), shows the duplicate badge instead.
        /// </summary>
        private void UpdateBadgeForAvailableCard(CardModel cardModel)
        {
            if (cardModel.Count == 1)
            {
                _newBadge.Hidden = !cardModel.IsNew;
                _duplicate.Hidden = true;
            }
            else
            {
                _newBadge.Hidden = true;
                _duplicate.Hidden = false;
            }
        }

        /// <summary>
        /// For absent regular cards, badges are cleared, the frame takes the shared disabled colour
        /// and the stars switch to their disabled form. The owned image is hidden, and the
        /// greyed-out image is shown only for non-ace cards.
        /// </summary>
        private void SetAbsentCard(CardViewModel cardViewModel)
        {
            if (cardViewModel.Model.CardType != SlotoCardType.Puzzle)
            {
                _duplicate.Hidden = true;
                _newBadge.Hidden = true;
                SetAbsentAceCard(cardViewModel);
                _colorFrame.TransformModel.Color = CardModel.DisabledFrameColor;
                _stars.PostStateMachineEvent("ShowHideSmallStar");
                SetStarDisabledState(cardViewModel.Model);
            }

            _webImageDisabledSceneObject.Url =
                _slotoCardsUrlResolver.GetSmallAbsentImageUrl(cardViewModel.Model.ImageUrl);
            _webImageSceneObject.Visible = false;
            _webImageDisabledSceneObject.Visible = !cardViewModel.Model.IsAceCard;
        }

        /// <summary>
        /// The ace animation is hidden through the async call with a fresh token that is never
        /// cancelled, and the result is not awaited. Absent ace cards show the logo and the get-it
        /// panel. Other cards show the ask panel only if tradable, and the ask button is redrawn
        /// only on this non-ace path.
        /// </summary>
        private void SetAbsentAceCard(CardViewModel cardViewModel)
        {
            _aceLogoAnimation.PostStateMachineEventAsync("Hide", new CancellationToken());
            _cardState.PostStateMachineEvent("ShowSmallCardStatic");
            if (cardViewModel.Model.IsAceCard)
            {
                _aceLogo.PostStateMachineEvent("ShowAceLogo");
                _cardPanel.PostStateMachineEvent("ShowGetItPanel");
                _blueRays.PostStateMachineEvent("ShowAce");
            }
            else
            {
                _aceLogo.PostStateMachineEvent("Hide");
                _blueRays.PostStateMachineEvent("Default");
                _cardPanel.PostStateMachineEvent(cardViewModel.Model.IsTradable ? "ShowAskPanel" : "HidePanel");
                UpdateAskButton();
            }
        }

        /// <summary>
        /// Publicly write-only; the value is picked up at the next UpdateGoldBonusIndication.
        /// </summary>
        public bool IsGoldenBonusIndicationEnabled
        {
            set => _isGoldenBonusIndicationEnabled = value;
            private get => _isGoldenBonusIndicationEnabled;
        }
    }
}
