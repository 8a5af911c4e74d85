/*
 * Shows a purchase-success popup from a scene resource: InitializeComponents binds named scene
 * children, and the methods animate them by posting string events to their state machines. The
 * constructor gives the base class delegates for the fade-out, the money animation, the coin
 * sound, disabling the buttons and closing. Both the OK and close buttons start RunGetCoinsFlow.
 * Callers set it up with the chaining methods WithCoinsAmount or AsBoosters. ApplyBenefits and
 * ApplyTotalRewardsSocialView switch the content to the newer box layout and fill in the loyalty
 * status box.
 */
using System;
using DynamicConfig;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Shared.Payments.View
{
    /// <summary>
    /// Every id looked up in InitializeComponents must exist in this scene resource, and every
    /// event name posted below must match a state in its state machines.
    /// </summary>
    [SceneResource(@"Popups/PurchasePopups/scenePurchasePopup@.object", ScreenConstructor.IU)]
    public class SuccessPaymentPopup : BalanceIndicationPopupBase<Unit>, IBenefitContainer
    {
        #region fields
        protected SceneObject _sound_money;
        protected SceneObject _money;
        protected SceneObject _purchaseSuccessful;
        protected SceneObject _content;
        protected Button _okBtn;
        protected Button _closeBtn;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _coinsValueTxt;
        protected SceneObject _boxContainer;
        protected SceneObject _newBoxesContainer;
        protected SceneObject _statusBonusBox;
        protected SceneObject _coinsBox;
        protected SceneObject _rewardBox;
        protected SceneObject _collectAllBox;
        protected SceneObject _statusBonusBoxCollectAll;
        protected SceneObject _powerBox;
        protected TextSceneObject _coinsAmountTxt;
        protected TextSceneObject _rewardAmountTxt;
        protected Button _statusBonusBoxStatusButton;
        protected Button _rewardBoxStatusButton;
        protected Button _statusBonusBoxCollectAllStatusButton;
        protected SceneObject _statusBonusBoxSocialStatus;
        protected SceneObject _statusBonusBoxCollectAllSocialStatus;
        protected TextSceneObject _statusBonusBoxStatusAmountTxt;
        protected TextSceneObject _statusBonusBoxCollectAllStatusAmountTxt;
        protected SceneObject _rewardBoxStatusButtonQuestionObject;
        protected SceneObject _statusBonusBoxCollectAllStatusButtonQuestionObject;

        #endregion
        
        #region ctor

        public SuccessPaymentPopup(SceneObject rootSceneObject, IDynamicConfig dynamicConfig)
            : base(rootSceneObject)
        {
            // This is only the starting value; AsBoosters sets it to false, so a booster purchase
            // never shows the get-coins indication, whatever the config says.
            ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:success_payment");
            
            // The base class receives these as delegates, so it decides when the fade-out, money
            // animation and coin sound play.
            FadeOutAction = PurchaseSuccessful_FadeOut;
            MoneyAnim = Money_On;
            PlayCoinsSound = Sound_money_Play;
        
            // The assignment is evaluated right to left: _okBtn.IsTouchable becomes false first,
            // and that value is then assigned to _closeBtn.IsTouchable.
            DisableButtons = () => _closeBtn.IsTouchable = _okBtn.IsTouchable = false;
            // The popup returns no payload, so closing always completes with Unit.Nothing.
            CloseWithResult = () => DoClose(Unit.Nothing);
  
            // The constructor body uses _closeBtn and _okBtn, so both must already be bound by the
            // time it runs. Close and OK start the same flow, so dismissing the popup behaves the
            // same as confirming it.
            _closeBtn.Clicked += async () => await RunGetCoinsFlow();
            _okBtn.Clicked += async () => await RunGetCoinsFlow();
            
        }
        
        #endregion
       
        #region IBenefitContainer
        
        /// <summary>
        /// Only the number of benefits picks the layout; their types are ignored. For example,
        /// three benefits of any kind select ShowThreeBoxes.
        /// </summary>
        public void ApplyBenefits(BenefitType[] benefits)
        {
            switch (benefits.Length)
            {
                case 2:
                    NewBoxesContainer_ShowTwoBoxes();
                    break;
                case 3:
                    NewBoxesContainer_ShowThreeBoxes();
                    break;
                case 4:
                    NewBoxesContainer_ShowFourBoxes();
                    break;
                // A count of zero, one, or more than four throws before Content_ShowNew runs, so
                // the content keeps whatever state it had.
                default:
                    throw new NotSupportedException();
            }

            // The box count is posted first, then the content switches to the new layout.
            Content_ShowNew();
        }
        #endregion

        #region chaining
        /// <summary>
        /// Both text fields get the same string from ToCommaSeparatedString, and the value line
        /// adds a leading "$". Returns the same instance so calls can be chained.
        /// </summary>
        public SuccessPaymentPopup WithCoinsAmount(double coinsAmount)
        {
            _coinsAmountTxt.Text = coinsAmount.ToCommaSeparatedString();
            _coinsValueTxt.Text = "$" + coinsAmount.ToCommaSeparatedString();

            return this;
        }

        /// <summary>
        /// This overwrites _coinsValueTxt, so calling it after WithCoinsAmount replaces the "$"
        /// text. The coins box text is left unchanged.
        /// </summary>
        public SuccessPaymentPopup AsBoosters(BoosterTypes boosterType, int seconds)
        {
            // Integer division truncates to whole days: 172800 seconds gives 2, 100000 gives 1,
            // and anything under 86400 gives 0.
            _coinsValueTxt.Text = string.Format(AppResources.Popup_line_ForDays, boosterType.ToFullName(), seconds / 86400);
            ShowGetCoinsIndication = false;
            return this;
        }

        #endregion

        #region events
        /// <summary>
        /// The empty default delegate means StatusClicked() can be invoked even with no
        /// subscribers, without a null check.
        /// </summary>
        public event Action StatusClicked = () => { };
        #endregion
        #region anims
        /// <summary>
        /// Each method in this region posts exactly one named event to one scene object's state
        /// machine. Renaming a state in the scene breaks the matching method without any compile
        /// error.
        /// </summary>
        public void Sound_money_Play()
        {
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
        public void PurchaseSuccessful_Default()
        {
            _purchaseSuccessful.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }
        public void PurchaseSuccessful_FadeOut()
        {
            _purchaseSuccessful.StateMachine.PostEvent(new ParamEvent<FastString>("fadeOut"));
        }
        public void PurchaseSuccessful_Static()
        {
            _purchaseSuccessful.StateMachine.PostEvent(new ParamEvent<FastString>("static"));
        }
        /// <summary>
        /// ApplyBenefits calls this after choosing the box count on _newBoxesContainer.
        /// </summary>
        public void Content_ShowNew()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNew"));
        }
        public void Content_ShowOld()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOld"));
        }
        /// <summary>
        /// These post to _boxContainer, which holds StatusBonusBox and CoinsBox, not to
        /// _newBoxesContainer.
        /// </summary>
        public void BoxContainer_ShowTwoBoxes()
        {
            _boxContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoBoxes"));
        }
        public void BoxContainer_ShowOneBox()
        {
            _boxContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneBox"));
        }
        /// <summary>
        /// The status variants for the two status boxes post separate event sets. Each set must
        /// match the states of its own SocialStatus object.
        /// </summary>
        public void StatusBonusBoxSocialStatus_ShowDiamond()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }
        public void StatusBonusBoxSocialStatus_ShowGold()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }
        public void StatusBonusBoxSocialStatus_ShowPlatinum()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }
        public void StatusBonusBoxSocialStatus_ShowSilver()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }
        public void StatusBonusBoxSocialStatus_ShowBronze()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }
        public void StatusBonusBoxSocialStatus_ShowRoyalDiamond()
        {
            _statusBonusBoxSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }
        public void NewBoxesContainer_ShowTwoBoxes()
        {
            _newBoxesContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoBoxes"));
        }
        public void NewBoxesContainer_ShowThreeBoxes()
        {
            _newBoxesContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThreeBoxes"));
        }
        public void NewBoxesContainer_ShowFourBoxes()
        {
            _newBoxesContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFourBoxes"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowDiamond()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowGold()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowPlatinum()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowSilver()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowBronze()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }
        public void StatusBonusBoxCollectAllSocialStatus_ShowRoyal()
        {
            _statusBonusBoxCollectAllSocialStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyal"));
        }
        #endregion
        
        /// <summary>
        /// Each lookup searches inside an object found earlier, so the order matters:
        /// _purchaseSuccessful before _content, and _content before both box containers.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sound_money = _sceneObject.FindById<SceneObject>("sound_money");
            _money = _sceneObject.FindById<SceneObject>("money");
            _purchaseSuccessful = _sceneObject.FindById<SceneObject>("purchaseSuccessful");
            // Content, OkBtn and CloseBtn are looked up under purchaseSuccessful, not under the
            // popup root.
            _content = _purchaseSuccessful.FindById<SceneObject>("Content");
            _okBtn = _purchaseSuccessful.FindById<Button>("OkBtn");
            _closeBtn = _purchaseSuccessful.FindById<Button>("CloseBtn");
            _line1Txt = _content.FindById<TextSceneObject>("Line1Txt");
            _coinsValueTxt= _content.FindById<TextSceneObject>("CoinsValueTxt");
            _boxContainer = _content.FindById<SceneObject>("BoxContainer");
            _newBoxesContainer = _content.FindById<SceneObject>("NewBoxesContainer");
            _statusBonusBox = _boxContainer.FindById<SceneObject>("StatusBonusBox");
            _coinsBox = _boxContainer.FindById<SceneObject>("CoinsBox");
            _rewardBox = _newBoxesContainer.FindById<SceneObject>("RewardBox");
            _collectAllBox = _newBoxesContainer.FindById<SceneObject>("CollectAllBox");
            _statusBonusBoxCollectAll = _newBoxesContainer.FindById<SceneObject>("StatusBonusBoxCollectAll");
            _powerBox = _newBoxesContainer.FindById<SceneObject>("PowerBox");
            _coinsAmountTxt = _coinsBox.FindById<TextSceneObject>("CoinsAmountTxt");
            _rewardAmountTxt = _rewardBox.FindById<TextSceneObject>("RewardAmountTxt");
            // The id "StatusButton" appears in three boxes. The parent each search starts from
            // decides which button is returned.
            _statusBonusBoxStatusButton = _statusBonusBox.FindById<Button>("StatusButton");
            _rewardBoxStatusButton = _rewardBox.FindById<Button>("StatusButton");
            _statusBonusBoxCollectAllStatusButton = _statusBonusBoxCollectAll.FindById<Button>("StatusButton");
            _statusBonusBoxSocialStatus = _statusBonusBox.FindById<SceneObject>("SocialStatus");
            _statusBonusBoxCollectAllSocialStatus = _statusBonusBoxCollectAll.FindById<SceneObject>("SocialStatus");
            _statusBonusBoxStatusAmountTxt = _statusBonusBox.FindById<TextSceneObject>("StatusAmountTxt");
            _statusBonusBoxCollectAllStatusAmountTxt = _statusBonusBoxCollectAll.FindById<TextSceneObject>("StatusAmountTxt");
            // QuestionObject is looked up under the button objects themselves, so those buttons
            // must be bound first.
            _rewardBoxStatusButtonQuestionObject = _rewardBoxStatusButton.FindById<SceneObject>("QuestionObject");
            _statusBonusBoxCollectAllStatusButtonQuestionObject = _statusBonusBoxCollectAllStatusButton.FindById<SceneObject>("QuestionObject");
            // The base initialization runs last, after every field of this class is bound.
            base.InitializeComponents();
        }
        /// <summary>
        /// This fills in the loyalty status box of the new layout. In maintenance mode it shows a
        /// fixed text instead of the points, hides the question marker and attaches no click
        /// handler.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints, bool isMaintenance)
        {
            // For example, 12500 points with isMaintenance false shows the comma-separated form of
            // 12500. With isMaintenance true it shows "Get".
            _statusBonusBoxCollectAllStatusAmountTxt.Text = isMaintenance ? "Get" : statusPoints.ToCommaSeparatedString();
            // ToState converts the loyalty status into the state name posted to the SocialStatus
            // state machine.
            _statusBonusBoxCollectAllSocialStatus.PostStateMachineEvent(status.ToState());
            _statusBonusBoxCollectAllStatusButtonQuestionObject.Visible = !isMaintenance;
            if (!isMaintenance)
            {
                // Each non-maintenance call adds one more handler. After two calls, one click
                // raises StatusClicked twice.
                _statusBonusBoxCollectAllStatusButton.Clicked += () => StatusClicked();
            }
        }
    }
}
