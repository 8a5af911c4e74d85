using Facebook.Common;
using Evtero;
using Unit = Evtero.Unit;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.Machines.Slots.Components.PayTable.GenericPayTable
{
    using Unit = Evtero.Unit;

    [SceneResource("GenericPayTable/scene.object")]
    public class GenericPayTablePopup : PopupV3<Unit>
    {
        readonly ButtonNode _nextPageBtn;
        readonly ButtonNode _prevPageBtn;
        readonly ContainerNode _page;
        SoundPlayerNode _closeSoundSceneObject;
        int _currentPage;
        ImageStreamNode[] _pageNodes;

        public GenericPayTablePopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) :
            base(rootSceneObject, contentManager)
        {
            _sceneObject.BfSearch<ButtonNode>("back_to_game").Clicked += BackButtonOnClicked;
            _nextPageBtn = _sceneObject.BfSearch<ButtonNode>("next");
            _prevPageBtn = _sceneObject.BfSearch<ButtonNode>("back");
            _prevPageBtn.Clicked += ShowPreviousPage;
            _nextPageBtn.Clicked += ShowNextPage;
            _page = _sceneObject.BfSearch<ContainerNode>("pages");
            TouchableArea = new Rectangle(_sceneObject.BoundingRect.Size);
            TouchEvent += OnTouchEvent;
        }

        public GenericPayTablePopup WithSoundsScene(AbstractNode sounds)
        {
            _closeSoundSceneObject = (SoundPlayerNode) sounds;
            return this;
        }

        public GenericPayTablePopup WithPages(ImageStreamNode[] pageNodes)
        {
            _page.Hidden = true;
            _pageNodes = pageNodes;
            foreach (ImageStreamNode pageNode in pageNodes)
            {
                pageNode.Hidden = true;
                _page.AddChild(pageNode);
            }
            _pageNodes[0].Hidden = false;
            _page.Hidden = false;

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            TouchEvent -= OnTouchEvent;
            _prevPageBtn.Clicked -= ShowPreviousPage;
            _nextPageBtn.Clicked -= ShowNextPage;
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnloadHierarchy();
            }
        }

        private void OnTouchEvent(WidgetNode widget, AbstractTouchEvent e)
        {
            var swipeEvent = e as SwipeEvent;
            if (swipeEvent != null)
            {
                if (swipeEvent.Direction == SwipeDirection.Left)
                    ShowNextPage();
                else if (swipeEvent.Direction == SwipeDirection.Right)
                    ShowPreviousPage();
                e.Accept();
            }
        }

        private void BackButtonOnClicked()
        {
            if (_closeSoundSceneObject != null)
            {
                _closeSoundSceneObject.Stop();
                _closeSoundSceneObject.Play();
            }

            DoClose(Unit.Nothing);
        }

        private void ShowPreviousPage()
        {
            _pageNodes[_currentPage].Hidden = true;
            _currentPage--;
            if (_currentPage < 0)
                _currentPage = _pageNodes.Length - 1;
            _pageNodes[_currentPage].Hidden = false;
        }

        private void ShowNextPage()
        {
            _pageNodes[_currentPage].Hidden = true;
            _currentPage++;
            if (_currentPage > (_pageNodes.Length - 1))
                _currentPage = 0;
            _pageNodes[_currentPage].Hidden = false;
        }
    }
}
