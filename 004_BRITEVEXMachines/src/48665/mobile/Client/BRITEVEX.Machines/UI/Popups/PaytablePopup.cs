/*
 * Shows a paged paytable popup. The constructor finds the back, next and prev buttons and the
 * "pages" scene object, counts pages from the children of that object's state machine, and wires
 * the click handlers. Paging keeps _currentPage between 0 and PageCount - 1 by disabling the prev
 * button at 0 and the next button at the last index, and each step posts a "page_N" event through
 * the overridable ShowPage. WithSoundsScene is an optional fluent step that supplies a close
 * sound, which is restarted before DoClose runs.
 */
using System.Linq;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.Attributes;
using SYDENOR.Common;
using BRITEVEX.Machines.Slots.Games.Game334;
using BRITEVEX.Machines.Slots.Games.Common.BigVideo;

// ReSharper disable CheckNamespace
namespace BRITEVEX.Machines.UI.Popups
// ReSharper restore CheckNamespace
{
    [MachinesSceneResource("popups/paytable/scene.object")]
    public class PaytablePopup : SYDENOR.Common.UI.Popup<Unit>
    {
        /// <summary>
        /// Protected so subclasses can shrink it after construction; NextPageBtnOnClicked compares
        /// against PageCount - 1 on every click, so a change takes effect on the next step.
        /// </summary>
        protected int PageCount;

        private readonly Evtero.SceneV2.Widgets.Button _nextPageBtn;
        private readonly Evtero.SceneV2.Widgets.Button _prevPageBtn;
        private readonly Evtero.Scene.SceneObject _page;

        private int _currentPage;

        private Evtero.Scene.BaseSoundSceneObject _closeSoundSceneObject;

        public PaytablePopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            var backButton = _sceneObject.BFSearch<Evtero.SceneV2.Widgets.Button>("back_to_game");
            backButton.Clicked += BackButtonOnClicked;

            _nextPageBtn = _sceneObject.BFSearch<Evtero.SceneV2.Widgets.Button>("next");
            _prevPageBtn = _sceneObject.BFSearch<Evtero.SceneV2.Widgets.Button>("back");

            _prevPageBtn.Clicked += PrevPageBtnOnClicked;
            _nextPageBtn.Clicked += NextPageBtnOnClicked;

            // The popup starts on page 0, so going back is blocked from the start, while the next
            // button keeps its initial state.
            DisabelButton(_prevPageBtn);

            _page = _sceneObject.BFSearch<Evtero.Scene.SceneObject>("pages");
            PageCount = _page.StateMachine.Children.Count;
        }

        private void BackButtonOnClicked()
        {
            // Stopping first makes the sound start again from its beginning if it is still
            // playing.
            if (_closeSoundSceneObject != null)
            {
                _closeSoundSceneObject.Stop();
                _closeSoundSceneObject.Play();
            }

            DoClose(Unit.Nothing);
        }

        public PaytablePopup WithSoundsScene(Evtero.Scene.SceneObject sounds)
        {
            var obj = sounds.BFSearch<Evtero.Scene.SceneObject>("paytable_close");
            // Only the first component is taken, and only if it is a BaseSoundSceneObject;
            // otherwise the field stays null and closing plays no sound.
            if (obj != null && obj.Components.All.Any())
            {
                _closeSoundSceneObject = obj.Components.All[0] as Evtero.Scene.BaseSoundSceneObject;
            }

            return this;
        }

        private void PrevPageBtnOnClicked()
        {
            _currentPage--;
            if (_currentPage == 0)
            {
                DisabelButton(_prevPageBtn);
            }
            else
            {
                EnableButton(_prevPageBtn);
            }

            EnableButton(_nextPageBtn);

            ShowPage(_currentPage);
        }

        private void NextPageBtnOnClicked()
        {
            _currentPage++;
            // With PageCount 4 the clicks go 0 to 1 to 2 to 3, and at 3 the next button is
            // disabled so the index cannot pass the last page.
            if (_currentPage == PageCount - 1)
            {
                DisabelButton(_nextPageBtn);
            }
            else
            {
                EnableButton(_nextPageBtn);
            }

            EnableButton(_prevPageBtn);

            ShowPage(_currentPage);
        }

        protected virtual void ShowPage(int index)
        {
            _page.PostStateMachineEvent($"page_{index}");
        }

        /// <summary>
        /// The "dis" and "up" events drive the button's look, while IsTouchable blocks or allows
        /// the clicks themselves, so both steps are needed together.
        /// </summary>
        private void DisabelButton(Evtero.SceneV2.Widgets.Button btn)
        {
            btn.StateMachine.PostEvent(new Evtero.Events.ParamEvent<Evtero.FastString>("dis"));
            btn.IsTouchable = false;
        }

        private void EnableButton(Evtero.SceneV2.Widgets.Button btn)
        {
            btn.StateMachine.PostEvent(new Evtero.Events.ParamEvent<Evtero.FastString>("up"));
            btn.IsTouchable = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The content manager is unloaded only on explicit disposal, after the base class has
            // released its own resources.
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}
