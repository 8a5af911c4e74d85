/*
 * Shows the club's time-is-up popup, which closes with a result asking for the regular lobby.
 * InitializeComponents binds the nodes under TimeIsUpPopup, OnShow starts the ShowPopup state, and
 * the remaining methods each post one state-machine event for callers to use.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.SlotoClub.Command;
using ButtonNode = Evtero.Scene.V3.Widgets.ButtonNode;

namespace BRITEVEX.Shared.SlotoClub.UI {
    [SceneResource("SlotoClub/Popups/sceneExitClubPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class LeavingTheClubPopup : PopupV3<SlotoClubPopupResult>
    {
        public ControlNode _timeIsUpPopup;
        public ButtonNode _letsGoBtn;
        public ControlNode _smallPassSwitch;
        public ContainerNode _tmerContainer;
        public MultilineBitmapTextNode _descriptionTxt;
        public BitmapTextNode _clubPointsAmountErnedMoreTxt;
        public ControlNode _timeIsUpSound;
        public BitmapTextNode _counterTxt;

        /// <summary>
        /// Subscribing here needs _letsGoBtn to be assigned already by InitializeComponents, or the
        /// subscription would dereference null.
        /// </summary>
        public LeavingTheClubPopup(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // The button and the back press both close with CloseAndShowRegularLobby.
            _letsGoBtn.Clicked += () =>
            {
                DoClose(SlotoClubPopupResult.CloseAndShowRegularLobby);
            };
        }

        protected override void OnBackButton()
        {
            DoClose(SlotoClubPopupResult.CloseAndShowRegularLobby);
        }

        public override void OnShow()
        {
            TimeIsUpPopup_ShowPopup();
        }

        /// <summary>
        /// Each wrapper posts one event name to a node's state machine, and the names must match
        /// the states defined in the scene.
        /// </summary>
        public void TimeIsUpPopup_Default()
        {
            _timeIsUpPopup.PostStateMachineEvent("default");
        }

        public void TimeIsUpPopup_ShowPopup()
        {
            _timeIsUpPopup.PostStateMachineEvent("ShowPopup");
        }

        public void LetsGoBtn_Up()
        {
            _letsGoBtn.PostStateMachineEvent("up");
        }

        public void SmallPassSwitch_Default()
        {
            _smallPassSwitch.PostStateMachineEvent("default");
        }

        public void SmallPassSwitch_Inactive()
        {
            _smallPassSwitch.PostStateMachineEvent("inactive");
        }

        public void TimeIsUpSound_Stop()
        {
            _timeIsUpSound.PostStateMachineEvent("stop");
        }

        public void TimeIsUpSound_Play()
        {
            _timeIsUpSound.PostStateMachineEvent("play");
        }

        /// <summary>
        /// TimeIsUpPopup is found first because the other lookups search under it. CounterTxt is
        /// found under TmerContainer, so its line must follow the container's.
        /// </summary>
        protected override void InitializeComponents()
        {
            _timeIsUpPopup = _sceneObject.FindById<ControlNode>("TimeIsUpPopup");
            _letsGoBtn = _timeIsUpPopup.FindById<ButtonNode>("LetsGoBtn");
            _smallPassSwitch = _timeIsUpPopup.FindById<ControlNode>("SmallPassSwitch");
            _tmerContainer = _timeIsUpPopup.FindById<ContainerNode>("TmerContainer");
            _descriptionTxt = _timeIsUpPopup.FindById<MultilineBitmapTextNode>("DescriptionTxt");
            _clubPointsAmountErnedMoreTxt = _timeIsUpPopup.FindById<BitmapTextNode>("ClubPointsAmountErnedMoreTxt");
            _timeIsUpSound = _timeIsUpPopup.FindById<ControlNode>("TimeIsUpSound");
            _counterTxt = _tmerContainer.FindById<BitmapTextNode>("CounterTxt");

            base.InitializeComponents();
        }
    }
}
