/*
 * Drives the welcome popup that shows a coin bonus. It fills the hooks inherited from
 * BalanceIndicationPopupBase (fade-out, money animation, coin sound, button disabling and closing)
 * with calls into this scene, and starts RunGetCoinsFlow when the play button is clicked. Most
 * public methods post one fixed named event to a scene object's state machine to switch the logo,
 * content, money or screen state. Callers can set the coin text, choose which event the money
 * animation posts, and switch the content to the new-user or loyalty-status view. The popup closes
 * with Unit.Nothing.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payment;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using BRITEVEX.Shared.Price;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("Login/LoginScreen/WelcomeScreen/sceneWelcomeScreen@.object", ScreenConstructor.Create)]
	public class WelcomeScreen : BalanceIndicationPopupBase<Unit>
	{
		protected SceneObject _sound_money;
		protected SceneObject _money;
		protected SceneObject _welcomeScreen;
		protected SceneObject _content;
		protected SceneObject _logo;
		protected TextSceneObject _bottomTxt2;
		protected TextSceneObject _line1Text;
		protected TextSceneObject _line2Text;
		protected TextSceneObject _bottomTxt;
		protected TextSceneObject _coinsValueTxt;
		protected Button _playNowBtn;
		protected IReadOnlyCollection<TextSceneObject> _contentLine3Text;
		protected MultilineTextSceneObject _statusTxt;
		protected IReadOnlyCollection<TextSceneObject> _playNowBtnBtnName;

        public WelcomeScreen(SceneObject rootSceneObject, DynamicConfig.IDynamicConfig dynamicConfig)
            : base(rootSceneObject)
        {
            // This is the default money event. The MoneyAnim lambda reads _showCommand when it is
            // invoked, so calling SetShowCommand before the animation runs changes which event
            // gets posted.
            _showCommand = "ShowDefaultCoins";

			// The flag is read once here, so later config changes do not affect a screen that has
			// already been built.
			this.ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:welcome_screen");
			this.FadeOutAction          = this.WelcomeScreen_FadeOut;
            this.MoneyAnim              = () => _money.StateMachine.PostEvent(new ParamEvent<FastString>(_showCommand));
            this.PlayCoinsSound         = this.Sound_money_Play;
            // This hook disables only the play button; no other control in this scene is touched.
            this.DisableButtons         = () => _playNowBtn.IsTouchable = false;
            this.CloseWithResult        = () => this.DoClose(Unit.Nothing);

            // Each click starts the inherited RunGetCoinsFlow and awaits it inside the handler.
            _playNowBtn.Clicked        += async () => await this.RunGetCoinsFlow();
        }

        private string _showCommand;

        public void SetShowCommand(string showCommand)
        {
            _showCommand = showCommand;
        }

        public void SetBonusAmount(double coinsAmount)
        {
			// Only the displayed text changes here; the amount itself is not stored, so nothing
			// else in this class uses it.
			_coinsValueTxt.Text = coinsAmount.ToCommaSeparatedString();
        }

		public void Sound_money_Play()
		{
			_sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("play"));
		}

		public void Sound_money_Off()
		{
			_sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
		}

		public void Money_ShowDefaultCoins()
		{
			_money.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefaultCoins"));
		}

		public void Money_ShowNewUserCoins()
		{
			_money.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNewUserCoins"));
		}

		public void Money_ShowHasTRAccountCoins()
		{
			_money.StateMachine.PostEvent(new ParamEvent<FastString>("ShowHasTRAccountCoins"));
		}

		public void Money_ShowStaticCoins()
		{
			_money.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStaticCoins"));
		}

		public void WelcomeScreen_Default()
		{
			_welcomeScreen.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
		}

		public void WelcomeScreen_FadeOut()
		{
			_welcomeScreen.StateMachine.PostEvent(new ParamEvent<FastString>("fadeOut"));
		}

		public void WelcomeScreen_Static()
		{
			_welcomeScreen.StateMachine.PostEvent(new ParamEvent<FastString>("static"));
		}

		public void Content_ShowHasTRAccount()
		{
			_content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowHasTRAccount"));
		}

		public void Content_ShowDefault()
		{
			_content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}

		public void Content_ShowNewUser()
		{
			_content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNewUser"));
		}

		public void Logo_ShowDiamond()
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
		}

		public void Logo_ShowGold()
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
		}

		public void Logo_ShowPlatinum()
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
		}

		public void Logo_ShowSilver()
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
		}

		public void Logo_ShowBronze()
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
		}

		public void Logo_ShowRoyalDiamond() 
		{
			_logo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
		}

		protected override void InitializeComponents()
		{
			_sound_money = _sceneObject.FindById<SceneObject>("sound_money");
			_money = _sceneObject.FindById<SceneObject>("money");
			_welcomeScreen = _sceneObject.FindById<SceneObject>("WelcomeScreen");
			// The lookups are nested: Content is searched under WelcomeScreen, Logo under Content,
			// and StatusTxt under Logo, so each parent must be found before its children.
			_content = _welcomeScreen.FindById<SceneObject>("Content");
			_logo = _content.FindById<SceneObject>("Logo");
			_bottomTxt2 = _content.FindById<TextSceneObject>("BottomTxt2");
			_line1Text = _content.FindById<TextSceneObject>("Line1Text");
			_line2Text = _content.FindById<TextSceneObject>("Line2Text");
			_bottomTxt = _content.FindById<TextSceneObject>("BottomTxt");
			_coinsValueTxt = _content.FindById<TextSceneObject>("CoinsValueTxt");
			_playNowBtn = _content.FindById<Button>("PlayNowBtn");
			// FindAllById returns every match, because Line3Text and the button's BtnName can
			// occur more than once in the scene.
			_contentLine3Text = _content.FindAllById<TextSceneObject>("Line3Text");
			_statusTxt = _logo.FindById<MultilineTextSceneObject>("StatusTxt");
			_playNowBtnBtnName = _playNowBtn.FindAllById<TextSceneObject>("BtnName");

			base.InitializeComponents();
		}

        public void ApplyTelraniaUserView(LoyaltyStatus socialStatus)
        {
			Content_ShowHasTRAccount();
			// Switches the content to the account view, then sets the logo state from the status
			// through ToState instead of calling one of the Logo_Show methods.
			_logo.PostStateMachineEvent(socialStatus.ToState());
        }

        public void ApplyNewUserView()
        {
			// Only the content changes here; the logo and money keep their current states.
			Content_ShowNewUser();
        }
    }
}
