using System.Collections.Generic;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.Bottom.Icons;

namespace BRITEVEX.Arena.Panels.Bottom
{
    // scene paths and side node names chosen: no file of the sources gives them
    [SceneResource("BottomBar/scene@.object", ScreenConstructor.SynchronousLoading, SceneVersion.V3),
     MultiSceneResource(SceneVersion.V3, "BottomBar/scene@.object", "BottomBar/sceneInnerCircle@.object")]
    public partial class FaceliftBottomPanel : UIControlV3
    {
        public enum Position
        {
            Left,
            Right
        }

        private readonly UIFactory _uiFactory;
        private readonly Dictionary<Position, List<BottomPanelIconDivider>> _dividers = new Dictionary<Position, List<BottomPanelIconDivider>>
        {
            { Position.Left, new List<BottomPanelIconDivider>() },
            { Position.Right, new List<BottomPanelIconDivider>() }
        };

        public LinearLayoutGroupNode _leftSide;
        public LinearLayoutGroupNode _rightSide;

        public FaceliftBottomPanel(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(rootNode, contentManager)
        {
            _uiFactory = uiFactory;
        }

        public void ClearPanel(Position position)
        {
            var side = SideOf(position);
            side.RemoveAllChildren(ComponentRemoveMode.None);
            foreach (var divider in _dividers[position])
            {
                divider.Dispose();
            }
            _dividers[position].Clear();
        }

        public void SetElements(IList<BottomPanelIconLayoutContainer> elements, Position position)
        {
            var side = SideOf(position);
            for (var i = 0; i < elements.Count; i++)
            {
                if (i > 0)
                {
                    var divider = _uiFactory.CreateAndInitialize<BottomPanelIconDivider>();
                    divider.SetDividerSize(elements.Count);
                    _dividers[position].Add(divider);
                    side.AddChild(divider);
                }
                side.AddChild(elements[i]);
            }
            side.Arrange();
        }

        private LinearLayoutGroupNode SideOf(Position position)
        {
            return position == Position.Left ? _leftSide : _rightSide;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearPanel(Position.Left);
                ClearPanel(Position.Right);
                DisposePromotions();
            }
            base.Dispose(disposing);
        }

        protected override void InitializeComponents()
        {
            _leftSide = _sceneObject.FindById<LinearLayoutGroupNode>("LeftSide");
            _rightSide = _sceneObject.FindById<LinearLayoutGroupNode>("RightSide");
            InitializePromotionComponents();
            base.InitializeComponents();
        }
    }
}
