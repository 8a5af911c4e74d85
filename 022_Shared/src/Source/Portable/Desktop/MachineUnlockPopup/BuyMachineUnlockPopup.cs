/*
 * Shows a popup that offers to unlock a game machine for a price and reports its button presses to
 * analytics. The constructor wires the close and buy buttons, adds icon and background image
 * objects, adds a hidden benefits tooltip and creates a touch hook. Callers set GameInfo, then
 * call Initialize, which starts both image loads, fills in the price and description, and then
 * awaits the loads. ApplyBenefits fills the tooltip and lets the tell-me button show or hide it.
 * Named state-machine events switch the content and bottom areas between layouts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Shapes;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Loyalty;
using Evtero.Ext;
using Newtonsoft.Json.Utilities;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Resources;
using AbstractButton = Evtero.SceneV2.Widgets.AbstractButton;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("Popups/sceneUnlockNewGamePopupWithBG@.object")]
    public class BuyMachineUnlockPopup : Popup<Unit>, IBenefitContainer
    {
        /// <summary>
        /// Stays null until ApplyBenefits runs. It pairs the tooltip's show and hide steps so one
        /// button can flip between them.
        /// </summary>
        private ToggleAction _benefitsToggle;

        public void ApplyBenefits(BenefitType[] benefits)
        {
            _benefitsTooltip.ApplyBenefits(benefits);

            _benefitsToggle = new ToggleAction(() =>
            {
                _benefitsTooltip.Tooltip_ShowElements();
                // While the tooltip is visible, the touch hook is registered with the tell-me
                // button. The hide action's Remove undoes this.
                _touchHook.Add(ExclusivityState.SubOnly, _tellMeBtn);
            }, () =>
            {
                _benefitsTooltip.Tooltip_HideElements();
                _touchHook.Remove();
            });

            _tellMeBtn.Clicked += _benefitsToggle.Toggle;
            // When the hook reports a cancel, ToggleOff puts the toggle back in its off state,
            // which hides the tooltip and removes the hook.
            _touchHook.Canceled += () => _benefitsToggle.ToggleOff();

            // Once benefits are applied, the bottom area switches to its "ShowMore" layout.
            BottomContent_ShowMore();
        }

        private readonly IGameIconProvider _gameIconProvider;
        private readonly SpriteSceneObject _iconWebImageSceneObject;
        private readonly WebImageSceneObject _backgroundWebImageSceneObject;
        private readonly RenvatraAnalytics _analytics;
        private readonly TouchHook _touchHook;
        private BenefitsTooltip _benefitsTooltip;
        
        /// <summary>
        /// Must be set before Initialize and before either button can be pressed, because the icon,
        /// background and analytics paths all read it.
        /// </summary>
        public GameModel GameInfo;

        public BuyMachineUnlockPopup(
            SceneObject sceneObject,
            WebImageLoader webImageLoader,
            IGameIconProvider gameIconProvider,
            RenvatraAnalytics analytics,
            UIFactory uiFactory,
            Navigator navigator,
            NavigationStack navigationStack)
            : base(sceneObject)
        {
            _gameIconProvider = gameIconProvider;
            _analytics = analytics;
            // These subscriptions use buttons that are only assigned in InitializeComponents, so
            // that lookup must already have run when this body executes.
            _closeBtn.Clicked += OnCloseClicked;
            _buyBtn.Clicked += OnBuyClicked;
            _iconWebImageSceneObject = new SpriteSceneObject(sceneObject.Game);
            _backgroundWebImageSceneObject = new WebImageSceneObject(sceneObject.Game, webImageLoader);
            
            _iconContainer.AddChild(_iconWebImageSceneObject);
            _imageContainer.AddChild(_backgroundWebImageSceneObject);
            _titleTxt.Text = AppResources.Popups_title_UnlockNewGame;

            _benefitsTooltip = uiFactory.CreateAndInitialize<BenefitsTooltip>(); 
            _tooltipContainer.AddChild(_benefitsTooltip);
            _benefitsTooltip.Tooltip_HideElements();

            _touchHook = new TouchHook("BuyMachineUnlockPopup", navigator, navigationStack, sceneObject.Game.Platform.GameThreadEnvironment);
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// The empty default handler lets OnBuyClicked invoke the event without a null check.
        /// </summary>
        public event Action BuyClicked = () => { };

        private void OnBuyClicked()
        {
            // A game named Foo tracks "/pay-to-unlock/Foo/unlock-now-machine-pop-up/buy-button/".
            // The popup stays open after this, and any further action is left to BuyClicked
            // subscribers.
            _analytics.TrackUI(string.Format("/pay-to-unlock/{0}/unlock-now-machine-pop-up/buy-button/", GameInfo.Name));
            BuyClicked();
        }

        private void OnCloseClicked()
        {
            _analytics.TrackUI(string.Format("/pay-to-unlock/{0}/unlock-now-machine-pop-up/x-button/", GameInfo.Name));
            DoClose(Unit.Nothing);
        }

        public async Task Initialize(double price, string description)
        {
            // Both loads start before the text is set and before either is awaited, so the icon
            // and background fetches run at the same time.
            var iconTask = SetIcon();
            var backgroundTask = SetBackground();
            // The invariant culture makes a price of 4.99 format with a dot whatever the device
            // culture is.
            _btnName.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_btnName_Buy, price);
            _line1Txt.Text = description.NormalizeMultiline();

            await iconTask;
            await backgroundTask;
        }

        private async Task SetBackground()
        {
            // With no background URL, the image container is left empty and no load is attempted.
            if (String.IsNullOrEmpty(GameInfo.MachineUnlockBackgroundUrl))
                return;
            await _backgroundWebImageSceneObject.LoadImageAsync(GameInfo.MachineUnlockBackgroundUrl);
        }

        private async Task SetIcon()
        {
            SpriteFrameSheet icon = await _gameIconProvider.Get(GameInfo, CloseToken);
            // The sheet is assigned even when it is null, which clears any sprite shown before.
            _iconWebImageSceneObject.SpriteFrameSheet = icon;
            if (icon != null)
            {
                Size size = icon[0].Dimension;
                // The origin is set to the centre of the first frame. A 120x80 frame gives (60,
                // 40), and the shift halves odd sizes by rounding down, so a width of 121 gives
                // 60.
                _iconWebImageSceneObject.Model.Origin = new Vector2D(size.Width >> 1, size.Height >> 1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The touch hook is released only on managed disposal, before the base class
                // disposes the rest.
                _touchHook.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each helper posts a string event to the state machine of one scene node: the content,
        /// the bottom content or the benefits panel. The named layout is chosen there.
        /// </summary>
        public void Content_ShowWithBg()                    { _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWithBg")); }
        public void Content_ShowWithoutBg()                 { _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWithoutBg")); }
        public void BottomContent_ShowTrs()                 { _bottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTrs")); }
        public void BottomContent_ShowMore()                { _bottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMore")); }
        public void BottomContent_ShowDefault()             { _bottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault")); }
        public void BottomBenefitsPanel_ShowElement()       { _bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement")); }
        public void BottomBenefitsPanel_HideElement()       { _bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement")); }


        protected Button _closeBtn;
        protected SceneObject _content;
        protected TextSceneObject _titleTxt;
        protected SceneObject _bottomContent;
        protected MultilineTextSceneObject _line1Txt;
        protected SceneObject _iconContainer;
        protected SceneObject _imageContainer;
        protected TextSceneObject _info1Txt;
        protected SceneObject _tooltipContainer;
        protected TextSceneObject _info2Txt;
        protected TextSceneObject _infoTxt;
        protected Button _buyBtn;
        protected SceneObject _bottomBenefitsPanel;
        protected TextSceneObject _btnName;
        protected TextSceneObject _infoTxtCollectAll;
        protected Button _tellMeBtn;
        /// <summary>
        /// The lookups are nested, so their order matters. _content must be found before its
        /// children, _bottomContent before the buy button and panel, and those before _btnName,
        /// _infoTxtCollectAll and _tellMeBtn. Each search is scoped to the node that contains it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _titleTxt = _content.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _bottomContent = _content.FindById<SceneObject>(FastString.Make("BottomContent"));
            _line1Txt = _content.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _iconContainer = _content.FindById<SceneObject>(FastString.Make("IconContainer"));
            _imageContainer = _content.FindById<SceneObject>(FastString.Make("ImageContainer"));
            _info1Txt = _bottomContent.FindById<TextSceneObject>(FastString.Make("Info1Txt"));
            _tooltipContainer = _bottomContent.FindById<SceneObject>(FastString.Make("TooltipContainer"));
            _info2Txt = _bottomContent.FindById<TextSceneObject>(FastString.Make("Info2Txt"));
            _infoTxt = _bottomContent.FindById<TextSceneObject>(FastString.Make("InfoTxt"));
            _buyBtn = _bottomContent.FindById<Button>(FastString.Make("BuyBtn"));
            _bottomBenefitsPanel = _bottomContent.FindById<SceneObject>(FastString.Make("BottomBenefitsPanel"));
            _btnName = _buyBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _infoTxtCollectAll = _bottomBenefitsPanel.FindById<TextSceneObject>(FastString.Make("InfoTxtCollectAll"));
            _tellMeBtn = _bottomBenefitsPanel.FindById<Button>(FastString.Make("TellMeBtn"));
            base.InitializeComponents();
        }

        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints, bool isMaintenance)
        {
            // Only the status points and the maintenance flag reach the tooltip. The status
            // argument is accepted but not passed on.
            _benefitsTooltip.ApplyTotalRewardsSocialView(statusPoints, isMaintenance);
        }
    }
}
