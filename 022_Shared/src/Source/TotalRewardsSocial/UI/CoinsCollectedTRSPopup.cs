/*
 * Shows the coins collected with a loyalty breakdown: the total, the base coins, the part added by
 * the status multiplier, and the status badge. The constructor hands the base class the fade,
 * money animation, sound, button-disabling and close hooks. Both the OK and close buttons start
 * the same get-coins flow. Callers set the amounts through WithAmountAndStatusMultiplier, which
 * returns the popup for chaining. Named state machine events drive the sound, money, panel and
 * status animations.
 */
using DynamicConfig;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.StateMachines;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial;
using System;

namespace BRITEVEX.Shared.TotalRewardsSocial.UI {
	using SYDENOR.Common.UI;

	[SceneResource(@"Popups/LobbyPopups/sceneAwesomeTrs@.object", ScreenConstructor.OldBlack)]
	public class CoinsCollectedTRSPopup : BalanceIndicationPopupBase<Unit> {
		protected SceneObject _sound_money;
		protected SceneObject _money;
		protected SceneObject _awesomeTrs;
		protected TextSceneObject _coinsLabelTxt;
		protected TextSceneObject _totalLabelTxt;
		protected TextSceneObject _totalValueTxt;
		protected TextSceneObject _coinsValueTxt;
		protected SceneObject _status;
		protected Button _okBtn;
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _titleTxt;
		protected Button _closeBtn;
		protected TextSceneObject _statusLabelTxt;
		protected TextSceneObject _bonusValueTxt;
		protected MultilineTextSceneObject _statusTxt;
		protected TextSceneObject _btnName;

		public CoinsCollectedTRSPopup(SceneObject rootSceneObject, IDynamicConfig dynamicConfig) : base(rootSceneObject) {
			// Whether the coin indication is shown comes from dynamic config and is read once, at
			// construction.
			ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:coins_collected_trs");

			FadeOutAction = AwesomeTrs_FadeOut;
			MoneyAnim = Money_On;
			PlayCoinsSound = Sound_money_Play;
			// Makes both buttons untouchable in one chained assignment.
			DisableButtons = () => _closeBtn.IsTouchable = _okBtn.IsTouchable = false;
			CloseWithResult = () => DoClose(Unit.Nothing);

			_btnName.Text = AppResources.Popups_btnName_Ok;
			// OK and close are wired to the same flow, so either button ends the popup the same
			// way.
			_okBtn.Clicked += async () => await RunGetCoinsFlow();
			_closeBtn.Clicked += async () => await RunGetCoinsFlow();
		}

		public CoinsCollectedTRSPopup WithAmountAndStatusMultiplier(double total, LoyaltyStatus status, double multiplier) {
			_line1Txt.Text = string.Format(AppResources.Popups_sceneCollectCouponPopup_line1Txt_YouGotCoins, total.ToCommaSeparatedString());
			// The badge state comes from the status's ToState mapping, not from the Status_Show
			// methods below.
			_status.PostStateMachineEvent(status.ToState());
			// The multiplier is treated as the ratio of total to base coins. For example, a total
			// of 1500 with a multiplier of 1.5 gives base 1000 and bonus 500, and a multiplier of
			// 1 gives bonus 0. A multiplier within 1e-5 of zero skips the division and leaves the
			// bonus at 0, so the base equals the total.
			double bonus = 0.0;
			if (Math.Abs(multiplier) > 1e-5f) {
				bonus = total - total / multiplier;
			}
			// Base coins plus bonus always add up to the displayed total.
			_coinsValueTxt.Text = (total - bonus).ToCommaSeparatedString();
			_bonusValueTxt.Text = bonus.ToCommaSeparatedString();
			_totalValueTxt.Text = total.ToCommaSeparatedString();

			return this;
		}

        /// <summary>
        /// Each method below posts one named event to a child's state machine.
        /// </summary>
        public void Sound_money_Play() {
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("play"));
        }

        public void Sound_money_Off() {
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
        }

        public void Money_On() {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>("on"));
        }

        public void Money_Off() {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
        }

        public void AwesomeTrs_Default() {
            _awesomeTrs.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void AwesomeTrs_FadeOut() {
            _awesomeTrs.StateMachine.PostEvent(new ParamEvent<FastString>("fadeOut"));
        }

        public void AwesomeTrs_Static() {
            _awesomeTrs.StateMachine.PostEvent(new ParamEvent<FastString>("static"));
        }

        public void Status_ShowDiamond() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void Status_ShowGold() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void Status_ShowPlatinum() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void Status_ShowSilver() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void Status_ShowBronze() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void Status_ShowRoyalDiamond() {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

		/// <summary>
		/// Children are looked up by id along the scene tree. Most live under awesomeTrs, the
		/// status labels under Status, and the button caption under OkBtn, so each parent is found
		/// before its children. Base initialization runs last, after every field is set.
		/// </summary>
		protected override void InitializeComponents() {
			_sound_money = _sceneObject.FindById<SceneObject>("sound_money");
			_money = _sceneObject.FindById<SceneObject>("money");
			_awesomeTrs = _sceneObject.FindById<SceneObject>("awesomeTrs");
			_coinsLabelTxt = _awesomeTrs.FindById<TextSceneObject>("CoinsLabelTxt");
			_totalLabelTxt = _awesomeTrs.FindById<TextSceneObject>("TotalLabelTxt");
			_totalValueTxt = _awesomeTrs.FindById<TextSceneObject>("TotalValueTxt");
			_coinsValueTxt = _awesomeTrs.FindById<TextSceneObject>("CoinsValueTxt");
			_status = _awesomeTrs.FindById<SceneObject>("Status");
			_okBtn = _awesomeTrs.FindById<Button>("OkBtn");
			_line1Txt = _awesomeTrs.FindById<TextSceneObject>("Line1Txt");
			_titleTxt = _awesomeTrs.FindById<TextSceneObject>("TitleTxt");
			_closeBtn = _awesomeTrs.FindById<Button>("CloseBtn");
			_statusLabelTxt = _status.FindById<TextSceneObject>("StatusLabelTxt");
			_bonusValueTxt = _status.FindById<TextSceneObject>("BonusValueTxt");
			_statusTxt = _status.FindById<MultilineTextSceneObject>("StatusTxt");
			_btnName = _okBtn.FindById<TextSceneObject>("BtnName");

			base.InitializeComponents();
		}
	}
}
