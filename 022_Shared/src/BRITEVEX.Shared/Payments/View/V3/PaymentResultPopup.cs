/*
 * Configures one popup as either an error page ("Oops2") or a success page ("Success1"), fills its
 * title, message and button text, and wires the buttons to Complete. Complete stores the chosen
 * result and starts a BalanceIndicationAnimator, which the popup created with itself for two of
 * its arguments. The IBalanceIndication members post state-machine events to the scene nodes (fade
 * out, money, coin sound), disable both buttons, and close with the stored result.
 * InitializeComponents must have found the nodes before either As method is called, because both
 * methods read the button and text fields.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Payments.API.Contracts.View;

namespace BRITEVEX.Shared.Payments.View.V3
{
    [SceneResource("Popups/scenePaymentResultPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class PaymentResultPopup : PopupV3<SuccessPaymentPopupResult>, IBalanceIndication
    {
        /// <summary>
        /// Built in the constructor with this popup passed for two parameters, and disposed in
        /// Dispose only when disposing is true.
        /// </summary>
        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;

        protected ControlNode _sound_money;
        protected ControlNode _money;
        protected ControlNode _dialog;
        protected ControlNode _pages;
        protected ControlNode _closeButtonContainer;
        protected AbstractTextRendererNode _line1;
        protected AbstractTextRendererNode _multiline;
        protected ButtonNode _oktBtn;
        protected ButtonNode _closeBtn;
        protected AbstractTextRendererNode _btnName;

        /// <summary>
        /// Defaults to Ok, so closing before any button has been clicked reports Ok.
        /// </summary>
        private SuccessPaymentPopupResult _result = SuccessPaymentPopupResult.Ok;

        public PaymentResultPopup(ContainerNode rootNode, IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings)
            : base(rootNode, contentManager)
        {
            BalanceIndicationAnimator = new BalanceIndicationAnimator(
                balanceIndicationSettings, BalanceIndicationScreen.PaymentResult, this, this);
        }

        /// <summary>
        /// Shows the close button and attaches a Close result only when isCloseButtonNeed is true;
        /// otherwise the close container keeps whatever state the scene starts with. Each call adds
        /// handlers and leaves any earlier ones in place.
        /// </summary>
        public PaymentResultPopup AsMediumOops(string title, string message, string button, bool isCloseButtonNeed = false)
        {
            Pages_Oops2();
            SetTexts(title, message, button);

            if (isCloseButtonNeed)
            {
                CloseButtonContainer_Show();
                _closeBtn.Clicked += () => Complete(SuccessPaymentPopupResult.Close);
            }

            _oktBtn.Clicked += () => Complete(SuccessPaymentPopupResult.Ok);
            return this;
        }

        public PaymentResultPopup AsSuccess(string title, string message, string button, CloseModes closeMode = CloseModes.Completed)
        {
            Pages_Success1();
            SetTexts(title, message, button);
            _oktBtn.Clicked += () => Complete(SuccessPaymentPopupResult.Ok);

            // CustomOnly hides the close button and attaches nothing to it. CompletedCancelled
            // shows it and passes it to the base HandleCloseButton. Every other mode, including
            // the default Completed, shows it and completes with Close.
            switch (closeMode)
            {
                case CloseModes.CustomOnly:
                    CloseButtonContainer_Hide();
                    break;
                case CloseModes.CompletedCancelled:
                    CloseButtonContainer_Show();
                    HandleCloseButton(_closeBtn);
                    break;
                default:
                    CloseButtonContainer_Show();
                    _closeBtn.Clicked += () => Complete(SuccessPaymentPopupResult.Close);
                    break;
            }

            return this;
        }

        private void SetTexts(string title, string message, string button)
        {
            _line1.Text = title;
            _multiline.Text = message;
            _btnName.Text = button;
        }

        /// <summary>
        /// Returns early while the animator reports an animation running, so a second click during
        /// the sequence cannot replace _result. The method is async void, so the click handlers
        /// that call it do not wait for the animation.
        /// </summary>
        private async void Complete(SuccessPaymentPopupResult result)
        {
            if (BalanceIndicationAnimator.Configuration.AnimationRuning)
            {
                return;
            }

            _result = result;
            await BalanceIndicationAnimator.ShowAnim();
        }

        /// <summary>
        /// The body is empty and does not call the base method, so the back button has no effect on
        /// this popup.
        /// </summary>
        protected override void OnBackButton()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
            }

            base.Dispose(disposing);
        }

        #region balance indication

        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            // Builds a new configuration with animation disabled on each call.
            return new BalanceIndicationConfiguration { IsAnimEnabled = false };
        }

        public void FadeOutAction()
        {
            Dialog_FadeOut();
        }

        public void MoneyAnim()
        {
            Money_On();
        }

        public void PlayCoinsSound()
        {
            Sound_money_Play();
        }

        public void DisableButtons()
        {
            _oktBtn.Disabled = true;
            _closeBtn.Disabled = true;
        }

        public void CloseWithResult()
        {
            // Closes with the result stored by Complete, or with Ok if Complete never ran.
            DoClose(_result);
        }

        #endregion

        #region Animations

        public void Sound_money_Play()
        {
            _sound_money.PostStateMachineEvent("play");
        }

        public void Money_On()
        {
            _money.PostStateMachineEvent("on");
        }

        public void Dialog_FadeOut()
        {
            _dialog.PostStateMachineEvent("fadeOut");
        }

        public void Pages_Success1()
        {
            _pages.PostStateMachineEvent("Success1");
        }

        public void Pages_Oops2()
        {
            _pages.PostStateMachineEvent("Oops2");
        }

        public void CloseButtonContainer_Hide()
        {
            _closeButtonContainer.PostStateMachineEvent("hide");
        }

        public void CloseButtonContainer_Show()
        {
            _closeButtonContainer.PostStateMachineEvent("show");
        }

        #endregion

        protected override void InitializeComponents()
        {
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");
            _money = _sceneObject.FindById<ControlNode>("money");
            _dialog = _sceneObject.FindById<ControlNode>("dialog");
            // The lookups are chained: Pages is searched under dialog, the close container and
            // text nodes under Pages, CloseBtn under the container and BtnName under OktBtn, so
            // this order must be kept.
            _pages = _dialog.FindById<ControlNode>("Pages");
            _closeButtonContainer = _pages.FindById<ControlNode>("CloseButtonContainer");
            _line1 = _pages.FindById<AbstractTextRendererNode>("Line1");
            _multiline = _pages.FindById<AbstractTextRendererNode>("Multiline");
            _oktBtn = _pages.FindById<ButtonNode>("OktBtn");
            _closeBtn = _closeButtonContainer.FindById<ButtonNode>("CloseBtn");
            _btnName = _oktBtn.FindById<AbstractTextRendererNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
