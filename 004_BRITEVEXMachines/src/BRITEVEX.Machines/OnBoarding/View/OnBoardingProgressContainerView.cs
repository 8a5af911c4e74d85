/*
 * Scene view for the onboarding left panel. During initialization it finds the tutorial panels
 * container by id, and it uses that node's width as its offset. It raises width and deactivation
 * events only when its controller asks, and its button methods do nothing.
 */
using System;
using System.Threading.Tasks;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.LeftSideBar;

namespace BRITEVEX.Machines.OnBoarding.View
{
    [SceneResource("Onboarding/PanelContainer/sceneOnboardingProgresContainer.object")]
    public class OnBoardingProgressContainerView : UIControlV3, ILeftSidePanel
    {
        /// <summary>
        /// Assigned in InitializeComponents; Offset and the show/hide methods need it to be set
        /// first.
        /// </summary>
        public ControlNode _tutorialPanelsViewContainer;

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers does not
        /// throw.
        /// </summary>
        public event Action<float> WidthChanged = _ => { };
        public event Action<LeftPanelType> TabClicked = _ => { };
        public event Action Activated = () => { };
        public event Action Deactivated = () => { };
        public event Func<ShowMeModel, Task> ShowMeRequested = _ => Task.CompletedTask;
        public AbstractNode Content => this;

        public float Offset => _tutorialPanelsViewContainer.BoundingRect.Width;


        public LeftPanelType PanelType => LeftPanelType.ONBOARDING;
        public PanelShowingMode ShowingMode { get; set; }

        public bool IsMinimized => false;

        public OnBoardingProgressContainerView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        { }

        public void Deactivate()
        {
            Deactivated();
        }

        public void ChangeWidth(float newWidth)
        {
            WidthChanged(newWidth);
        }

        /// <summary>
        /// Toggles both this view and the inner container, so the inner node's Hidden flag stays in
        /// step with the panel.
        /// </summary>
        public void ShowPanel()
        { 
            Hidden = false;
            _tutorialPanelsViewContainer.Hidden = false; 
        }

        public void HidePanel()
        { 
            Hidden = true;
            _tutorialPanelsViewContainer.Hidden = true; 
        }

        public void ShowButton(LeftPanelType panelType)
        {
        }

        public void HideButton(LeftPanelType panelType)
        {
        }

        protected override void InitializeComponents()
        {
            // Looks up the node before the base initialization runs.
            _tutorialPanelsViewContainer = _sceneObject.FindById<ControlNode>("TutorialPanelsViewContainer");
            base.InitializeComponents();
        }


    }
}
