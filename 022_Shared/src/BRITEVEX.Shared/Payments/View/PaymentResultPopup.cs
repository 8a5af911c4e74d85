/*
 * Shows the outcome of a payment as a scene popup, using an error layout or a success layout. The
 * constructor points the base class's animation, sound, button-disabling and close delegates at
 * this scene's objects. InitializeComponents looks up the scene objects that the As* methods then
 * fill. Each As* method selects a page by posting a state-machine event, sets the texts and
 * attaches click handlers, then returns the same instance so it can be chained. Coin indication
 * stays off unless EnableCoinsAnimation turns it on from dynamic config.
 */
using DynamicConfig;
using Evtero;
using Evtero.Events;
using BRITEVEX.Shared.Common.Views;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("Popups/scenePaymentResultPopup@.object")]
    public class PaymentResultPopup : BalanceIndicationPopupBase<Unit>
    {
        /// <summary>
        /// Read only by EnableCoinsAnimation, to look up the coin indication flag.
        /// </summary>
        private readonly IDynamicConfig _dynamicConfig;

        protected SceneObject _sound_money;
        protected SceneObject _money;
        protected SceneObject _dialog;
        protected SceneObject _pages;
        protected SceneObject _closeButtonContainer;
        protected TextSceneObject _line1;
        protected TextSceneObject _line2;
        protected MultilineTextSceneObject _multiline;
        protected Button _oktBtn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public PaymentResultPopup(SceneObject rootSceneObject, IDynamicConfig dynamicConfig) : base(rootSceneObject)
        {
            _dynamicConfig = dynamicConfig;

            // don't want to show indication getcoin flow
            ShowGetCoinsIndication = false;
            // These delegates live on the base class and, once set, run this scene's fade, money
            // animation and coin sound.
            FadeOutAction = Dialog_FadeOut;
            MoneyAnim = Money_On;
            PlayCoinsSound = Sound_money_Play;
            DisableButtons = () =>
            {
                // A chained assignment, so the OK and close buttons are both made untouchable in
                // one statement.
                _closeBtn.IsTouchable = _oktBtn.IsTouchable = false;
            };
            // Closes with Unit.Nothing, because this popup returns no meaningful result.
            CloseWithResult = () => DoClose(Unit.Nothing);
            
            Active = true;
        }

        public void EnableCoinsAnimation()
        {
            // Replaces the false set in the constructor with the
            // "get_coins_indication:payment_result" value from config.
            ShowGetCoinsIndication = _dynamicConfig.Get<bool>("get_coins_indication:payment_result");
        }

        /// <summary>
        /// The empty body replaces the base back-button handling with no action.
        /// </summary>
        protected override void OnBackButton()
        {
        }

        private void HandleButtons()
        {
            // Both buttons invoke the CloseWithResult delegate, so either one closes the popup
            // with Unit.Nothing.
            _oktBtn.Clicked += CloseWithResult;
            _closeBtn.Clicked += CloseWithResult;
        }

        /// <summary>
        /// Uses page Oops3: the title goes to Line1, the message to Multiline and the button label
        /// to BtnName.
        /// </summary>
        public PaymentResultPopup AsBigOops(string title, string message, string button)
        {
            Enabled = false;
            Pages_Oops3();
            _line1.Text = title;
            _multiline.Text = message;
            _btnName.Text = button;
            
            HandleButtons();
            return this;
        }

        /// <summary>
        /// Same text layout as AsBigOops, but on page Oops2. The close button container is shown
        /// only when isCloseButtonNeed is true, and both buttons are still wired either way.
        /// </summary>
        public PaymentResultPopup AsMediumOops(string title, string message, string button, bool isCloseButtonNeed = false)
        {
            Enabled = false;
            Pages_Oops2();
            _line1.Text = title;
            _multiline.Text = message;
            _btnName.Text = button;
            
            if (isCloseButtonNeed)
                CloseButtonContainer_Show();

            HandleButtons();
            return this;
        }

        /// <summary>
        /// Uses page Oops1 with fixed resource text in Line1 and Line2. Multiline and the button
        /// label are left as they are.
        /// </summary>
        public PaymentResultPopup AsTransactionFailed()
        {
            Enabled = false;
            Pages_Oops1();
            _line1.Text = AppResources.Popups_scenePaymentResultPopup_line1_Transaction;
            _line2.Text = AppResources.Popups_scenePaymentResultPopup_line2_Failed;
            
            HandleButtons();
            return this;
        }

        /// <summary>
        /// Uses page Success1 with the close button shown. Unlike the error variants, it leaves
        /// Enabled untouched, and its buttons run the get-coins flow instead of closing directly.
        /// </summary>
        public PaymentResultPopup AsSuccess(string title, string message, string button, CloseModes closeMode = CloseModes.Completed)
        {
            Pages_Success1();
            CloseButtonContainer_Show();
            _line1.Text = title;
            _multiline.Text = message;
            _btnName.Text = button;

            // Completed sends both buttons to the get-coins flow. CompletedCancelled sends only OK
            // there and gives the close button to the base's HandleCloseButton. Any other mode
            // attaches no click handler.
            switch (closeMode)
            {
                case CloseModes.Completed:
                    _oktBtn.Clicked += async () => await RunGetCoinsFlow();
                    _closeBtn.Clicked += async () => await RunGetCoinsFlow();
                    break;
                case CloseModes.CompletedCancelled:
                    _oktBtn.Clicked += async () => await RunGetCoinsFlow();
                    HandleCloseButton(_closeBtn);
                    break;
            }

            return this;
        }

        #region Animations

        public void Sound_money_Play()
        {
            // Each helper in this region posts one named event to one scene object's state
            // machine. The string is the event that state machine receives.
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("play"));
        }

        public void Sound_money_Off()
        {
            _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
        }

        public void Money_On()
        {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>("on"));
        }

        public void Money_Off()
        {
            _money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));
        }

        public void Dialog_FadeOut()
        {
            _dialog.StateMachine.PostEvent(new ParamEvent<FastString>("fadeOut"));
        }

        public void Dialog_Static()
        {
            _dialog.StateMachine.PostEvent(new ParamEvent<FastString>("static"));
        }

        public void Pages_Success1()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>("Success1"));
        }

        public void Pages_Oops2()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>("Oops2"));
        }

        public void Pages_Oops3()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>("Oops3"));
        }

        public void Pages_Oops1()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>("Oops1"));
        }

        public void CloseButtonContainer_Hide()
        {
            _closeButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("hide"));
        }

        public void CloseButtonContainer_Show()
        {
            _closeButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }

        #endregion

        /// <summary>
        /// The lookups are nested: Pages sits under dialog, CloseBtn under its container and
        /// BtnName under the OK button. Each lookup therefore needs the field set on an earlier
        /// line.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sound_money = _sceneObject.FindById<SceneObject>("sound_money");
            _money = _sceneObject.FindById<SceneObject>("money");
            _dialog = _sceneObject.FindById<SceneObject>("dialog");
            _pages = _dialog.FindById<SceneObject>("Pages");
            _closeButtonContainer = _pages.FindById<SceneObject>("CloseButtonContainer");
            _line1 = _pages.FindById<TextSceneObject>("Line1");
            _line2 = _pages.FindById<TextSceneObject>("Line2");
            _multiline = _pages.FindById<MultilineTextSceneObject>("Multiline");
            _oktBtn = _pages.FindById<Button>("OktBtn");
            _closeBtn = _closeButtonContainer.FindById<Button>("CloseBtn");
            _btnName = _oktBtn.FindById<TextSceneObject>("BtnName");
            
            // The base initialisation runs only after every field here has been assigned.
            base.InitializeComponents();
        }
    }
}
