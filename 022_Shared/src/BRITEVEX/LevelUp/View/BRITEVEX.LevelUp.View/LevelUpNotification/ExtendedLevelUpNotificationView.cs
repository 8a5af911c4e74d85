/*
 * Wraps the extended level-up notification scene for LevelUpNotificationBase. InitializeComponents
 * resolves named nodes from the scene tree into fields, and the overridden properties and hook
 * methods hand those nodes and state changes to the base class. Visibility and styling change by
 * posting named events to each node's state machine rather than by setting properties directly.
 * WithInfo adds club-points display on top of the base population. Every field stays null until
 * InitializeComponents has run, so the properties and event helpers depend on it having completed
 * first.
 */
namespace BRITEVEX.LevelUp.View
{
    using ContentSystem.Scenes;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using EventBus;
    using SYDENOR.Common.Screen;
    using SYDENOR.Common.UI;
    using BRITEVEX.LevelUp.API.Model;
    using BRITEVEX.Trs.API.Contracts.UI;

    /// <summary>
    /// The attribute names the scene object this view loads; every ID passed to FindById in
    /// InitializeComponents is looked up inside that scene's tree.
    /// </summary>
    [SceneResource("Notification/LevelUpExtended/screenNode.sceneLevelUpNotification@.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public class ExtendedLevelUpNotificationView : LevelUpNotificationBase
    {

        /// <summary>
        /// The public node fields are assigned only in InitializeComponents; several are reached by
        /// the base only through the overridden properties or the event helpers further down.
        /// </summary>
        public ControlNode _levelUpNotification;
        public ControlNode _levelUpContainer;
        public WidgetNode _bgContainer;
        public ContainerNode _contentContainer;
        public ButtonNode _btnShareIt;
        public ControlNode _content1;
        public BitmapTextNode _txt_shareIt;
        public BitmapTextNode _txt_shared;
        public ContainerNode _content1contentContainer;
        public ControlNode _trsContainer;
        public ControlNode _clubPointsContainer;
        public BitmapTextNode _txtReward;
        public BitmapTextNode _txt_reward;
        public BitmapTextNode _txtLevel;
        public ControlNode _promoBadge;
        public ContainerNode _coinIcon;
        public ControlNode _trsStatus;
        public BitmapTextNode _txt_statusPoints;
        public BitmapTextNode _txtStatusPoints;
        public BitmapTextNode _txt_clubPoints;
        public BitmapTextNode _txtClubPoints;
        public BitmapTextNode _txt_now;
        public BitmapTextNode _txtPromo;

        /// <summary>
        /// All dependencies are forwarded unchanged to the base constructor; no node lookup happens
        /// here, so the fields are still null when it returns.
        /// </summary>
        public ExtendedLevelUpNotificationView(ContainerNode rootNode, IHierarchicContentManager contentManager, IRewardsCustomizer rewardsCustomizer, ISceneBehaviorProcessor sceneBehaviorProcessor, ScreenManager screenManager, IEventBusPublisher eventBusPublisher) 
            : base(rootNode, contentManager, rewardsCustomizer, sceneBehaviorProcessor, screenManager, eventBusPublisher)
        {
        }

        /// <summary>
        /// Extends the base population with club points, which the base does not handle in this
        /// view.
        /// </summary>
        public override void WithInfo(LevelUpPopupInfo info)
        {
            // Zero or negative club points post no event and leave the text untouched, so the
            // club-points container keeps whatever state the scene starts it in; for example
            // ClubPoints = 0 skips both the show event and the text update.
            if (info.ClubPoints > 0)
            {
                ClubPointsContainer_PointsContainerShow();
                // The number is formatted with the ToCommaSeparatedString extension before it is
                // written to the text renderer.
                _txtClubPoints.TextLineRenderer.Text = info.ClubPoints.ToCommaSeparatedString();
            }


            // The club-points update runs before base.WithInfo, so the container is already shown
            // and its text filled by the time the base does its own population.
            base.WithInfo(info);
        }

        protected override ButtonNode BtnShareIt
        {
            get
            {
                return _btnShareIt;
            }
        }

        protected override ControlNode LevelUpContainer
        {
            get
            {
                return _levelUpContainer;
            }
        }

        protected override ContainerNode CoinIcon
        {
            get
            {
                return _coinIcon;
            }
        }

        protected override BitmapTextNode TxtReward
        {
            get
            {
                return _txtReward;
            }
        }

        protected override BitmapTextNode TxtLevel
        {
            get
            {
                return _txtLevel;
            }
        }

        protected override ControlNode TrsStatus
        {
            get
            {
                return _trsStatus;
            }
        }

        protected override BitmapTextNode TxtStatusPoints
        {
            get
            {
                return _txtStatusPoints;
            }
        }

        protected override BitmapTextNode TxtPromo
        {
            get
            {
                return _txtPromo;
            }
        }

        /// <summary>
        /// The background widget, not a dedicated button node, is what the base receives as its
        /// close control.
        /// </summary>
        protected override WidgetNode CloseButton
        {
            get
            {
                return _bgContainer;
            }
        }

        /// <summary>
        /// These hook overrides turn abstract base actions into specific state-machine events on
        /// this scene's nodes, so the base never needs to know the event names.
        /// </summary>
        protected override void DisableButtonShareIt()
        {
            BtnShareIt_Disable();
        }

        protected override void ShowTrsContainer()
        {
            TrsContainer_TrsContainerShow();
        }

        protected override void ShowPromoBadge()
        {
            PromoBadge_PromoBadgeShow();
        }

        protected override void ChangeBgContainerToPromo()
        {
            BgContainer_BgPromo();
        }

        protected override void ShowAnimation()
        {
            LevelUpContainer_Show();
        }

        protected override void HideNotification()
        {
            LevelUpContainer_Hide();
        }

        /// <summary>
        /// Each helper posts one literal event name to one node's state machine; the string is
        /// passed as is, so changing its spelling or case changes which event the scene receives.
        /// </summary>
        public void LevelUpNotification_0()
        {
            _levelUpNotification.PostStateMachineEvent("0");
        }

        public void LevelUpContainer_Empty()
        {
            _levelUpContainer.PostStateMachineEvent("empty");
        }

        public void LevelUpContainer_Show()
        {
            _levelUpContainer.PostStateMachineEvent("show");
        }

        public void LevelUpContainer_Hide()
        {
            _levelUpContainer.PostStateMachineEvent("hide");
        }

        public void BgContainer_BgRegular()
        {
            _bgContainer.PostStateMachineEvent("BgRegular");
        }

        public void BgContainer_BgPromo()
        {
            _bgContainer.PostStateMachineEvent("BgPromo");
        }

        public void Content1_Regular()
        {
            _content1.PostStateMachineEvent("regular");
        }

        public void Content1_ClubPoints()
        {
            _content1.PostStateMachineEvent("clubPoints");
        }

        public void TrsContainer_TrsContainerHide()
        {
            _trsContainer.PostStateMachineEvent("TrsContainerHide");
        }

        public void TrsContainer_TrsContainerShow()
        {
            _trsContainer.PostStateMachineEvent("TrsContainerShow");
        }

        /// <summary>
        /// TrsStatus has one helper per tier event; nothing in this class chooses among them.
        /// </summary>
        public void TrsStatus_ShowDefault()
        {
            _trsStatus.PostStateMachineEvent("ShowDefault");
        }

        public void TrsStatus_ShowBronze()
        {
            _trsStatus.PostStateMachineEvent("ShowBronze");
        }

        public void TrsStatus_ShowSilver()
        {
            _trsStatus.PostStateMachineEvent("ShowSilver");
        }

        public void TrsStatus_ShowGold()
        {
            _trsStatus.PostStateMachineEvent("ShowGold");
        }

        public void TrsStatus_ShowPlatinum()
        {
            _trsStatus.PostStateMachineEvent("ShowPlatinum");
        }

        public void TrsStatus_ShowDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowDiamond");
        }

        public void TrsStatus_ShowRoyalDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowRoyalDiamond");
        }

        public void TrsStatus_ShowBlackDiamond()
        {
            _trsStatus.PostStateMachineEvent("ShowBlackDiamond");
        }

        public void ClubPointsContainer_PointsContainerHide()
        {
            _clubPointsContainer.PostStateMachineEvent("pointsContainerHide");
        }

        public void ClubPointsContainer_PointsContainerShow()
        {
            _clubPointsContainer.PostStateMachineEvent("pointsContainerShow");
        }

        public void PromoBadge_PromoBadgeHide()
        {
            _promoBadge.PostStateMachineEvent("PromoBadgeHide");
        }

        public void PromoBadge_PromoBadgeShow()
        {
            _promoBadge.PostStateMachineEvent("PromoBadgeShow");
        }

        public void BtnShareIt_NoSoundHover()
        {
            _btnShareIt.PostStateMachineEvent("noSoundHover");
        }

        public void BtnShareIt_YesSoundHover()
        {
            _btnShareIt.PostStateMachineEvent("yesSoundHover");
        }

        public void BtnShareIt_Up()
        {
            _btnShareIt.PostStateMachineEvent("up");
        }

        public void BtnShareIt_Disable()
        {
            _btnShareIt.PostStateMachineEvent("disable");
        }

        
        /// <summary>
        /// Resolves every node field from the loaded scene object and then lets the base finish its
        /// own initialization.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Lookups are chained: each node is searched for under a parent resolved earlier, so
            // the statement order must keep parents before children, for example
            // _content1contentContainer before _trsContainer and _clubPointsContainer.
            _levelUpNotification=_sceneObject.FindById<ControlNode>("LevelUpNotification");
            _levelUpContainer=_levelUpNotification.FindById<ControlNode>("LevelUpContainer");
            _bgContainer=_levelUpContainer.FindById<WidgetNode>("BgContainer");
            _contentContainer=_levelUpContainer.FindById<ContainerNode>("ContentContainer");
            _btnShareIt=_levelUpContainer.FindById<ButtonNode>("BtnShareIt");
            _content1=_contentContainer.FindById<ControlNode>("Content1");
            _txt_shareIt=_btnShareIt.FindById<BitmapTextNode>("txt_shareIt");
            _txt_shared=_btnShareIt.FindById<BitmapTextNode>("txt_shared");
            // The lower-case contentContainer under Content1 is a different node from
            // ContentContainer under LevelUpContainer, which is why it gets its own field.
            _content1contentContainer=_content1.FindById<ContainerNode>("contentContainer");
            _trsContainer=_content1contentContainer.FindById<ControlNode>("TrsContainer");
            _clubPointsContainer=_content1contentContainer.FindById<ControlNode>("clubPointsContainer");
            _txtReward=_content1contentContainer.FindById<BitmapTextNode>("txtReward");
            _txt_reward=_content1contentContainer.FindById<BitmapTextNode>("txt_reward");
            _txtLevel=_content1contentContainer.FindById<BitmapTextNode>("txtLevel");
            _promoBadge=_content1contentContainer.FindById<ControlNode>("PromoBadge");
            _coinIcon=_content1contentContainer.FindById<ContainerNode>("CoinIcon");
            _trsStatus=_trsContainer.FindById<ControlNode>("TrsStatus");
            // txt_statusPoints and TxtStatusPoints are two separate IDs under TrsContainer and
            // fill different fields; the same pairing appears below for txt_clubPoints and
            // TxtClubPoints.
            _txt_statusPoints = _trsContainer.FindById<BitmapTextNode>("txt_statusPoints");
            _txtStatusPoints=_trsContainer.FindById<BitmapTextNode>("TxtStatusPoints");
            _txt_clubPoints=_clubPointsContainer.FindById<BitmapTextNode>("txt_clubPoints");
            _txtClubPoints=_clubPointsContainer.FindById<BitmapTextNode>("TxtClubPoints");
            _txt_now=_promoBadge.FindById<BitmapTextNode>("txt_now");
            _txtPromo=_promoBadge.FindById<BitmapTextNode>("txtPromo");
            
            // Base initialization runs last, after every field is assigned, so any overridden
            // property it reads already returns a resolved node.
            base.InitializeComponents();
        }
    }
}
