/*
 * Builds a loyalty-status popup from a scene resource and closes it with a Result that tells the
 * caller which control was pressed. InitializeComponents resolves every child element by id, from
 * the root downward. The constructor body then subscribes to buttons that only
 * InitializeComponents assigns, so those lookups must already have run when the body executes. A
 * caller picks one of the three Apply...View methods to choose a content layout, fill the status
 * texts and post matching state events, and OnShow later reveals the social button container. The
 * remaining public methods each post one fixed event name to one element's state machine.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.Animation;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Shared.TotalRewardsSocial.UI
{
    /// <summary>
    /// Every id looked up in InitializeComponents has to exist in this resource, because the fields
    /// are filled only from it and the constructor dereferences the buttons straight away.
    /// </summary>
    [SceneResource("Popups/SocialIntroScreen/SocialIntroPopup@.object", ScreenConstructor.ObjectDefinedComponents)]
    public class SocialIntroPopup : Popup<SocialIntroPopup.Result>
    {
        /// <summary>
        /// KeepSpinning, LearnMore and OpenWidget take the values 0, 1 and 2. The last two members
        /// are aliases: KeepClicked equals KeepSpinning and AcceptClicked equals OpenWidget, so a
        /// switch cannot list an alias beside the member it copies without duplicate case values.
        /// </summary>
        public enum Result
        {
            KeepSpinning,
            LearnMore,
            OpenWidget,
            KeepClicked = KeepSpinning,
            AcceptClicked = OpenWidget
        }

        /// <summary>
        /// All element fields are set in InitializeComponents, and their lookup chain mirrors the
        /// scene tree, with Light, Content and SocialButtonContainer at the top and the rest found
        /// under them.
        /// </summary>
        protected SceneObject _light;
        protected SceneObject _content;
        protected SceneObject _socialButtonContainer;
        protected Evtero.SceneV2.Widgets.Button _lightBtn;
        protected TextSceneObject _line4Txt;
        protected Evtero.SceneV2.Widgets.Button _learnMoreTxtBtn;
        protected SceneObject _statuses;
        protected SceneObject _centerStatus;
        protected SceneObject _centerStatusWithoutName;
        protected Evtero.SceneV2.Widgets.Button _learnMoreBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.SceneV2.Widgets.Button _keepSpinningBtn;
        protected TextSceneObject _topTitleTxt;
        protected MultilineTextSceneObject _lineTxt3;
        protected MultilineTextSceneObject _lineTxt2;
        protected MultilineTextSceneObject _lineTxt1;
        protected SceneObject _trsNotification;
        protected Evtero.SceneV2.Widgets.Button _socialButton;
        protected TextSceneObject _btnName;
        protected SceneObject _rightStatus;
        protected SceneObject _leftStatus;
        protected TTFSceneObject _nameTxt;
        protected TextSceneObject _trsNumberTxt;
        protected SceneObject _status;
        /// <summary>
        /// Each of the ids StatusTxt1 and StatusTxt is searched under two different parents,
        /// _centerStatus and _centerStatusWithoutName, which is why each id backs two fields.
        /// </summary>
        protected MultilineTextSceneObject _centerStatusStatusTxt1;
        protected MultilineTextSceneObject _centerStatusWithoutNameStatusTxt1;
        protected MultilineTextSceneObject _centerStatusStatusTxt;
        protected MultilineTextSceneObject _centerStatusWithoutNameStatusTxt;
        protected MultilineTextSceneObject _rightStatusStatusTxt;
        protected MultilineTextSceneObject _leftStatusStatusTxt;

        /// <summary>
        /// LearnMoreBtn and LearnMoreTxtBtn both close with LearnMore, so a caller cannot tell them
        /// apart. The close button is handed to the base class rather than mapped to a Result here.
        /// </summary>
        public SocialIntroPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            // Each handler ends the popup through DoClose with a fixed Result; for example,
            // pressing SocialButton yields OpenWidget, whose value is 2.
            _keepSpinningBtn.Clicked += () => DoClose(Result.KeepSpinning);
            _learnMoreBtn.Clicked += () => DoClose(Result.LearnMore);
            _learnMoreTxtBtn.Clicked += () => DoClose(Result.LearnMore);
            _socialButton.Clicked += () => DoClose(Result.OpenWidget);
        }

        /// <summary>
        /// Shows the layout without a name and puts the tier in both the unnamed centre block and
        /// the social button's status. ToStatusName runs after the layout event is posted, so an
        /// out-of-range status throws ArgumentOutOfRangeException with the layout already switched
        /// and no status events sent.
        /// </summary>
        public void ApplyNewUserView(LoyaltyStatus status)
        {
            Content_ShowOneStatusWithoutName();
            _centerStatusWithoutNameStatusTxt.Text = status.ToStatusName();
            _centerStatusWithoutName.PostStateMachineEvent(status.ToState());
            _status.PostStateMachineEvent(status.ToState());
        }


        /// <summary>
        /// Writes the greeting name with a trailing comma, so "abc" becomes "abc,", while null or
        /// empty leaves the label blank rather than showing a lone comma. The texts are set before
        /// the ShowOneStatus layout event, so a throwing ToStatusName leaves the name written but
        /// the layout unchanged.
        /// </summary>
        public void ApplyTelraniaUserView(LoyaltyStatus status, string userName)
        {
            _nameTxt.Text = string.IsNullOrEmpty(userName) ? string.Empty : userName + ",";
            _centerStatusStatusTxt.Text = status.ToStatusName();
            Content_ShowOneStatus();
            _centerStatus.PostStateMachineEvent(status.ToState());
            _status.PostStateMachineEvent(status.ToState());
        }

        /// <summary>
        /// Shows the old and new tiers side by side, and _statuses and _status both follow the new
        /// tier. For Gold to Platinum the left text reads "Gold" and the right "Platinum",
        /// _leftStatus gets "ShowGold", and _rightStatus, _statuses and _status all receive
        /// "ShowPlatinum". Both names are computed before any state event, so an invalid status
        /// throws after only the layout event.
        /// </summary>
        public void ApplyRenvatraUserView(LoyaltyStatus oldStatus, LoyaltyStatus status)
        {
            Content_ShowTwoStatuses();
            _leftStatusStatusTxt.Text = oldStatus.ToStatusName();
            _rightStatusStatusTxt.Text = status.ToStatusName();
            _leftStatus.PostStateMachineEvent(oldStatus.ToState());
            _rightStatus.PostStateMachineEvent(status.ToState());
            _statuses.PostStateMachineEvent(status.ToState());
            _status.PostStateMachineEvent(status.ToState());
        }


        /// <summary>
        /// Because OnShow is async void, the caller resumes at the await and cannot observe its
        /// outcome. The container's ShowElement event is posted once GameTimer.Wait(500) completes,
        /// with nothing checking in between whether the popup has closed.
        /// </summary>
        public override async void OnShow()
        {
            await GameTimer.Wait(500);
            SocialButtonContainer_ShowElement();
        }

        //State Machine events

        //_light
        public void Light_ShowElement()
        {
            // Each helper below posts one fixed event name to one element's state machine. The
            // names must match states defined in the scene resource, and a mistyped name is not
            // caught at compile time.
            _light.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void Light_HideElement()
        {
            _light.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }



        //_content
        public void Content_ShowOneStatusWithoutName()
        {
            // The three Content layouts correspond one to one with the three Apply...View methods,
            // each of which calls its own layout helper first or early.
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneStatusWithoutName"));
        }

        public void Content_ShowTwoStatuses()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoStatuses"));
        }

        public void Content_ShowOneStatus()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneStatus"));
        }


        //_statuses
        public void Statuses_ShowDiamond()
        {
            // These names match the strings ToState returns for each tier; for example, Gold gives
            // "ShowGold". The Apply methods post ToState results through PostStateMachineEvent
            // rather than calling these helpers.
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void Statuses_ShowGold()
        {
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void Statuses_ShowPlatinum()
        {
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void Statuses_ShowSilver()
        {
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void Statuses_ShowBronze()
        {
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void Statuses_ShowRoyalDiamond()
        {
            _statuses.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

        //_rightStatus
        public void RightStatus_ShowDiamond()
        {
            // The right and left elements hold the new and old tiers in the two-status layout set
            // up by ApplyRenvatraUserView.
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void RightStatus_ShowGold()
        {
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void RightStatus_ShowPlatinum()
        {
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void RightStatus_ShowSilver()
        {
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void RightStatus_ShowBronze()
        {
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void RightStatus_ShowRoyalDiamond()
        {
            _rightStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

        //_leftStatus
        public void LeftStatus_ShowDiamond()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void LeftStatus_ShowGold()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void LeftStatus_ShowPlatinum()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void LeftStatus_ShowSilver()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void LeftStatus_ShowBronze()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void LeftStatus_ShowRoyalDiamond()
        {
            _leftStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }


        //_centerStatus
        public void CenterStatus_ShowDiamond()
        {
            // _centerStatus is the named single-status block, and its child NameTxt holds the
            // greeting set in ApplyTelraniaUserView.
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void CenterStatus_ShowGold()
        {
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void CenterStatus_ShowPlatinum()
        {
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void CenterStatus_ShowSilver()
        {
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void CenterStatus_ShowBronze()
        {
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void CenterStatus_ShowRoyalDiamond()
        {
            _centerStatus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

        //_centerStatusWithoutName
        public void CenterStatusWithoutName_ShowDiamond()
        {
            // This unnamed variant, used by ApplyNewUserView, has its own StatusTxt, separate from
            // the one in the named block.
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void CenterStatusWithoutName_ShowGold()
        {
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void CenterStatusWithoutName_ShowPlatinum()
        {
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void CenterStatusWithoutName_ShowSilver()
        {
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void CenterStatusWithoutName_ShowBronze()
        {
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void CenterStatusWithoutName_ShowRoyalDiamond()
        {
            _centerStatusWithoutName.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

        //_socialButtonContainer
        public void SocialButtonContainer_ShowElement()
        {
            // OnShow posts this event after its wait, so the container is revealed only once that
            // delay has passed.
            _socialButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void SocialButtonContainer_HideElement()
        {
            _socialButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }



        //_trsNotification
        public void TrsNotification_ShowBig()
        {
            // This notification element contains _trsNumberTxt and has a big, a small and a hidden
            // state.
            _trsNotification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBig"));
        }

        public void TrsNotification_ShowSmall()
        {
            _trsNotification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmall"));
        }

        public void TrsNotification_HideElement()
        {
            _trsNotification.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        //_status
        public void Status_ShowDiamond()
        {
            // _status sits inside SocialButton and is the one element every Apply method updates,
            // always with the current tier.
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
        }

        public void Status_ShowGold()
        {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void Status_ShowPlatinum()
        {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
        }

        public void Status_ShowSilver()
        {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
        }

        public void Status_ShowUnderMaintenance()
        {
            // ShowUnderMaintenance has no LoyaltyStatus counterpart in ToState, so only a direct
            // call reaches this state.
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowUnderMaintenance"));
        }

        public void Status_ShowBronze()
        {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
        }

        public void Status_ShowRoyalDiamond()
        {
            _status.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
        }

        /// <summary>
        /// Each lookup searches under an element found earlier in this method, so order matters.
        /// _btnName needs _learnMoreTxtBtn and _status needs _socialButton to be assigned first,
        /// and moving a child's lookup above its parent's would dereference a null field.
        /// </summary>
        protected override void InitializeComponents()
        {
            _light = _sceneObject.FindById<SceneObject>("Light");
            _content = _sceneObject.FindById<SceneObject>("Content");
            _socialButtonContainer = _sceneObject.FindById<SceneObject>("SocialButtonContainer");
            _lightBtn = _light.FindById<Evtero.SceneV2.Widgets.Button>("LightBtn");
            _line4Txt = _content.FindById<TextSceneObject>("Line4Txt");
            _learnMoreTxtBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>("LearnMoreTxtBtn");
            _statuses = _content.FindById<SceneObject>("Statuses");
            _centerStatus = _content.FindById<SceneObject>("CenterStatus");
            _centerStatusWithoutName = _content.FindById<SceneObject>("CenterStatusWithoutName");
            _learnMoreBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>("LearnMoreBtn");
            _closeBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>("CloseBtn");
            _keepSpinningBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>("KeepSpinningBtn");
            _topTitleTxt = _content.FindById<TextSceneObject>("TopTitleTxt");
            _lineTxt3 = _content.FindById<MultilineTextSceneObject>("LineTxt3");
            _lineTxt2 = _content.FindById<MultilineTextSceneObject>("LineTxt2");
            _lineTxt1 = _content.FindById<MultilineTextSceneObject>("LineTxt1");
            _trsNotification = _socialButtonContainer.FindById<SceneObject>("TrsNotification");
            _socialButton = _socialButtonContainer.FindById<Evtero.SceneV2.Widgets.Button>("SocialButton");
            _btnName = _learnMoreTxtBtn.FindById<TextSceneObject>("BtnName");
            _rightStatus = _statuses.FindById<SceneObject>("RightStatus");
            _leftStatus = _statuses.FindById<SceneObject>("LeftStatus");
            _nameTxt = _centerStatus.FindById<TTFSceneObject>("NameTxt");
            _trsNumberTxt = _trsNotification.FindById<TextSceneObject>("TrsNumberTxt");
            _status = _socialButton.FindById<SceneObject>("Status");


            _centerStatusStatusTxt1 = _centerStatus.FindById<MultilineTextSceneObject>("StatusTxt1");
            _centerStatusWithoutNameStatusTxt1 =
                _centerStatusWithoutName.FindById<MultilineTextSceneObject>("StatusTxt1");
            _centerStatusStatusTxt = _centerStatus.FindById<MultilineTextSceneObject>("StatusTxt");
            _centerStatusWithoutNameStatusTxt =
                _centerStatusWithoutName.FindById<MultilineTextSceneObject>("StatusTxt");
            _rightStatusStatusTxt = _rightStatus.FindById<MultilineTextSceneObject>("StatusTxt");
            _leftStatusStatusTxt = _leftStatus.FindById<MultilineTextSceneObject>("StatusTxt");
            // The base class initialisation runs only after all of this class's fields are
            // resolved.
            base.InitializeComponents();
        }
    }
}
