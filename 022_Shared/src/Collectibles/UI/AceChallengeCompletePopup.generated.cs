/*
 * Code-behind for a collectibles popup scene that reports a completed challenge and closes once
 * the player acknowledges it. The attributes bind the class to its scene files.
 * InitializeComponents finds the Popup control and the two buttons inside it, and the constructor
 * wires both button clicks to DoClose. The close button, the acknowledgement button and the back
 * button all close with Unit.Nothing, so callers cannot tell which one was used. The other public
 * methods only forward named events to the state machines of those nodes.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups 
{
    [MultiSceneResource(SceneVersion.V1, "SlotoCards/Popups/AceChallengeComplete/sceneAceChallengeCompletePopup@.object", "SlotoCards/Popups/AceChallengeComplete/sceneAceChallengeSummerCompletePopup@.object")]
    [SceneResource("SlotoCards/Popups/AceChallengeComplete/sceneAceChallengeCompletePopup@.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public class AceChallengeCompletePopup : PopupV3<Unit>
    {
        #region Variables
        public ControlNode _popup;
        public ButtonNode _gotItBtn;
        public ButtonNode _closeBtn;
        #endregion
        
        public AceChallengeCompletePopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager) 
        {
            // Subscribing here relies on the button fields already being assigned.
            // InitializeComponents is their only assignment in this class.
            _closeBtn.Clicked += () => { DoClose(Unit.Nothing); };
            _gotItBtn.Clicked += () => { DoClose(Unit.Nothing); };
        
        }
          

    	#region SUI Events
        
        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }
        
        #region PopupScripts
        
        public void Popup_ShowFadeIn()
        {
            _popup.PostStateMachineEvent("ShowFadeIn");
        }
        
        public void Popup_ShowFadeOut()
        {
            _popup.PostStateMachineEvent("ShowFadeOut");
        }
        #endregion
        
        #region GotItBtnScripts
        
        public void GotItBtn_NoSoundHover()
        {
            _gotItBtn.PostStateMachineEvent("noSoundHover");
        }
        
        public void GotItBtn_YesSoundHover()
        {
            _gotItBtn.PostStateMachineEvent("yesSoundHover");
        }
        
        public void GotItBtn_Up()
        {
            _gotItBtn.PostStateMachineEvent("up");
        }
        #endregion
        
        #region CloseBtnScripts
        
        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }
        
        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }
        
        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }
        #endregion
        #endregion
    
        #region InitializeComponents
        protected override void InitializeComponents() 
        {
            _popup = _sceneObject.FindById<ControlNode>("Popup");
            // Both buttons are searched under Popup, not the whole scene, so they have to stay
            // children of that node.
            _gotItBtn = _popup.FindById<ButtonNode>("GotItBtn");
            _closeBtn = _popup.FindById<ButtonNode>("CloseBtn");
            
            // The base initialization runs after the three lookups.
            base.InitializeComponents();
        }
        #endregion
    }
}
