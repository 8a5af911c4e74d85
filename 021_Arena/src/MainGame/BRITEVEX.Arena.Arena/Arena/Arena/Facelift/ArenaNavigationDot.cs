/*
 * Wraps an arena indicator button loaded from a scene as a page dot: the scene lookup fills the
 * button field, the constructor hooks its click and attaches an empty child container, and each
 * click is raised again as an event carrying this dot. The page index and the visual states are
 * pushed in from outside, the states as named events posted to the button's state machine.
 */
#region

using System;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

#endregion

namespace BRITEVEX.Arena.Arena.Arena.Facelift
{
    [SceneResource("Lobby/sceneArenaIndicator.object",
        ScreenConstructor.ByResolution,
        ContentSystem.Scenes.SceneVersion.Scene1080)]
    
    public class ArenaNavigationDot : UIControlV3
    {
        private readonly ContainerNode _contNode;

        public ButtonNode _arenaIndicator;

        public ArenaNavigationDot(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode,
            contentManager)
        {
            // The constructor body dereferences _arenaIndicator, so InitializeComponents must
            // already have assigned it.
            _arenaIndicator.Clicked += IconClicked;
            // The child container holds no content of its own; SetPageIndex only renames it,
            // giving each dot its own Id, such as ArenaNavigationDot_2 for index 2.
            _contNode = new ContainerNode(_arenaIndicator.Game);
            _arenaIndicator.AddChild(_contNode);
        }
        
        public event Action<ArenaNavigationDot> Clicked;

        public void SetPageIndex(int index)
        {
            _contNode.Id = "ArenaNavigationDot_" + index;
        }

        private void IconClicked()
        {
            Clicked?.Invoke(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The click handler is removed only on explicit disposal, so the button no longer
                // calls back into this dot.
                _arenaIndicator.Clicked -= IconClicked;
            }

            base.Dispose(disposing);
        }

        //Methods to control snedo state machine
        public void ArenaIndicator_NoSoundHover()
        {
            // Each of these methods posts a fixed event name to the button's state machine, passed
            // exactly as written, so ShowOff and ShowOn keep their capitals while the others are
            // lower camel case.
            _arenaIndicator.PostStateMachineEvent("noSoundHover");
        }

        public void ArenaIndicator_YesSoundHover()
        {
            _arenaIndicator.PostStateMachineEvent("yesSoundHover");
        }

        public void ArenaIndicator_Up()
        {
            _arenaIndicator.PostStateMachineEvent("up");
        }

        public void ArenaIndicator_ShowOff()
        {
            _arenaIndicator.PostStateMachineEvent("ShowOff");
        }

        public void ArenaIndicator_ShowOn()
        {
            _arenaIndicator.PostStateMachineEvent("ShowOn");
        }

        protected override void InitializeComponents()
        {
            // The button is found by the scene Id ArenaIndicator before base initialization runs,
            // and the constructor body depends on this field.
            _arenaIndicator = _sceneObject.FindById<ButtonNode>("ArenaIndicator");

            base.InitializeComponents();
        }
    }
}
