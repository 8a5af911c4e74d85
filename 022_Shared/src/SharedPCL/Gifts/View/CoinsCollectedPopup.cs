/*
 * Shows how many coins the player got, on top of the balance-indication behaviour of its base
 * popup. The constructor reads a config flag and plugs this popup's scene animations, sound,
 * button disabling and close action into the base class's delegate hooks. The caller then picks
 * one of two setups: WithAmountAndStatusMultiplier sends OK and Close clicks to the base get-coins
 * flow, while AsAreWaitingForYou makes both buttons close at once. The constructor body uses
 * fields that only InitializeComponents assigns, so it relies on that override having run during
 * the base constructor.
 */
using System;
using DynamicConfig;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Mocks.Interfaces;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Services;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.DataStorage;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Gifts.View {
    [SceneResource("Popups/LobbyPopups/sceneCollectCouponPopup@.object")]
    public class CoinsCollectedPopup : BalanceIndicationPopupBase<Unit> {
        protected SceneObject _sound_money;
        protected SceneObject _money;
        protected SceneObject _collectCouponPopupWrapper;
        protected Button _okBtn;
        protected MultilineTextSceneObject _line1Txt;
        protected TextSceneObject _titleTxt;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public CoinsCollectedPopup(SceneObject rootSceneObject, IDynamicConfig dynamicConfig)
            : base(rootSceneObject) {
            // The flag is read once per popup from dynamic config and decides whether the
            // get-coins indication is shown.
            ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:coins_collected_trs");
            FadeOutAction = CollectCouponPopupWrapper_FadeOut;
            MoneyAnim = Money_On;
            PlayCoinsSound = Sound_money_Play;
            DisableButtons = () => { _btnName.IsTouchable = _okBtn.IsTouchable = false;};
            // Both setups close with Unit.Nothing, so callers get no data back, only notice that
            // the popup closed.
            CloseWithResult = () => DoClose(Unit.Nothing);
            _titleTxt.Text = AppResources.Popups_title_Awesome;
            _btnName.Text = AppResources.Popups_btnName_Ok;
        }

        /// <summary>
        /// Each call adds another Clicked handler, so call only one setup, and only once per popup,
        /// or one click will run the flow more than once.
        /// </summary>
        public CoinsCollectedPopup WithAmountAndStatusMultiplier(double coins, string status, double multiplier) {
            _okBtn.Clicked += async () => { await RunGetCoinsFlow();};
            _closeBtn.Clicked += async () => { await RunGetCoinsFlow();};
            _line1Txt.Text = string.Format(AppResources.Popups_sceneCollectCouponPopup_line1Txt_YouGotCoins, coins.ToCommaSeparatedString());
            // A status line is added only when the status is non-empty and the multiplier is
            // neither about zero nor about 1, within 0.00001. For example, multiplier 2 with a
            // non-empty status adds the line, 1 adds nothing, and 0 adds nothing.
            if (!string.IsNullOrEmpty(status) && multiplier > 0.00001f && Math.Abs(multiplier - 1) > 0.00001f) {
                _line1Txt.Text += "\r\n" + string.Format(AppResources.Popups_line_CoinsForStatus, multiplier, status);
            }
            return this;
        }
        /// <summary>
        /// This setup skips RunGetCoinsFlow, turns off the base Enabled flag and shows fixed
        /// free-coins text instead of an amount.
        /// </summary>
        public CoinsCollectedPopup AsAreWaitingForYou() {
            Enabled = false;
            _okBtn.Clicked += () => { DoClose(Unit.Nothing);};
            _closeBtn.Clicked += () => { DoClose(Unit.Nothing);};
            _line1Txt.Text = AppResources.Popups_line_FreeCoins;
            return this;
        }


        /// <summary>
        /// Each helper below posts a named event to a scene object's state machine, and the name
        /// picks the transition, so the strings must match state ids in the scene resource.
        /// </summary>
        public void Sound_money_Play() {
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("play")));
        }

        public void Sound_money_Off() {
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("off")));
        }

        public void Money_On() {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("on")));
        }

        public void Money_Off() {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("off")));
        }

        public void CollectCouponPopupWrapper_Default() {
            _collectCouponPopupWrapper.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
        }

        public void CollectCouponPopupWrapper_FadeOut() {
            _collectCouponPopupWrapper.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fadeOut")));
        }

        public void CollectCouponPopupWrapper_Static() {
            _collectCouponPopupWrapper.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("static")));
        }

        /// <summary>
        /// OK, Close, title and line text are looked up inside the wrapper and BtnName inside the
        /// OK button. The base call comes last, after every field is assigned.
        /// </summary>
        protected override void InitializeComponents() {
            _sound_money = _sceneObject.FindById<SceneObject>(FastString.Make("sound_money"));
            _money = _sceneObject.FindById<SceneObject>(FastString.Make("money"));
            _collectCouponPopupWrapper = _sceneObject.FindById<SceneObject>(FastString.Make("CollectCouponPopupWrapper"));
            _okBtn = _collectCouponPopupWrapper.FindById<Button>(FastString.Make("OkBtn"));
            _line1Txt = _collectCouponPopupWrapper.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _titleTxt = _collectCouponPopupWrapper.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _closeBtn = _collectCouponPopupWrapper.FindById<Button>(FastString.Make("CloseBtn"));
            _btnName = _okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
