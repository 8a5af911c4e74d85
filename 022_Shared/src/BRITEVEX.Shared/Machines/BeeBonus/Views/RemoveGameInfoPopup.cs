/*
 * Shows a three-page info popup that changes page through page buttons, left and right arrows or
 * swipes. Each of these ends in PageButtonClicked, which records the page and updates the page and
 * arrow states.
 */
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Machines.Views;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Events;

namespace BRITEVEX.Shared.Machines.Views
{
    [SceneResource("Popups/sceneRemoveGameInfoPopup@.object", ScreenConstructor.RootSceneObject)]
    public partial class RemoveGameInfoPopup : Popup<Unit>
    {
        public RemoveGameInfoPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _page1Btn.Clicked += () => PageButtonClicked(0);
            _page2Btn.Clicked += () => PageButtonClicked(1);
            _page3Btn.Clicked += () => PageButtonClicked(2);
            // The ternary changes _page before passing it, stopping at 0 on the left and 2 on the
            // right.
            _leftBtn.Clicked += () => PageButtonClicked(_page != 0 ? _page -= 1 : 0);
            _rightBtn.Clicked += () => PageButtonClicked(_page != 2 ? _page += 1 : 2);
            _pages.IsTouchable = true;
            _pages.TouchEvent += OnPagesTouchEvent;
            // Starts on page 0 with the left arrow disabled.
            PageButtonClicked(0);
        }

        private void OnPagesTouchEvent(SceneObject so, AbstractTouchEvent e)
        {
            var swipeEvent = e as SwipeEvent;
            if (swipeEvent != null)
            {
                // A left swipe moves forward and a right swipe back, with the same bounds as the
                // arrows; touches that are not swipes are ignored.
                switch (swipeEvent.Direction)
                {
                    case SwipeDirection.Left:
                        PageButtonClicked(_page != 2 ? _page += 1 : 2);
                        break;
                    case SwipeDirection.Right:
                        PageButtonClicked(_page != 0 ? _page -= 1 : 0);
                        break;
                }
            }
        }

        private void PageButtonClicked(int page)
        {
            _page = page;
            _pages.PostStateMachineEvent(_states[page]);
            // The left arrow is disabled on page 0 and the right one on page 2.
            _leftBtn.PostStateMachineEvent(_page != 0 ? BtnState.Enabled : BtnState.Disabled);
            _rightBtn.PostStateMachineEvent(_page != 2 ? BtnState.Enabled : BtnState.Disabled);
        }
    }
}
