/*
 * Shows a paged paytable with previous and next buttons and an optional close sound. The page
 * count comes from the child states of the "pages" state machine, or 1 when there is none, and
 * _currentPage moves between 0 and PageCount - 1. Each move posts a page_N event and switches the
 * two buttons between their "dis" and "up" states. The back button plays the close sound supplied
 * through WithSoundsScene and then closes, and disposal detaches the handlers and unloads the
 * content.
 */
using System.Linq;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.V3
{
    [MachinesSceneResource("slot/popups/paytable/scene.object")]
    public class PaytablePopup : PopupV3<Unit>
    {
        private const string CloseSoundName = "paytable_close";

        /// <summary>
        /// Set once in the constructor; navigation keeps _currentPage within 0 to PageCount - 1.
        /// </summary>
        protected int PageCount;

        private readonly ButtonNode _backButton;
        private readonly ButtonNode _nextPageBtn;
        private readonly ButtonNode _prevPageBtn;
        private readonly ControlNode _page;

        private int _currentPage;

        private SoundPlayerNode _closeSound;

        public PaytablePopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            _backButton = _sceneObject.BfSearch<ButtonNode>("back_to_game");
            if (_backButton != null)
            {
                _backButton.Clicked += BackButtonOnClicked;
            }

            _nextPageBtn = _sceneObject.BfSearch<ButtonNode>("next");
            _prevPageBtn = _sceneObject.BfSearch<ButtonNode>("back");

            if (_prevPageBtn != null)
            {
                _prevPageBtn.Clicked += PrevPageBtnOnClicked;
            }
            if (_nextPageBtn != null)
            {
                _nextPageBtn.Clicked += NextPageBtnOnClicked;
            }

            _page = _sceneObject.BfSearch<ControlNode>("pages");
            // Without a pages node or a state machine the paytable counts as one page, so both
            // buttons start disabled.
            PageCount = _page != null && _page.StateMachine != null ? _page.StateMachine.Children.Count : 1;

            // Navigation starts at page 0, so previous starts disabled. No page event is posted
            // here, so the first page shown is the state machine's initial state.
            DisableButton(_prevPageBtn);
            if (PageCount <= 1)
            {
                DisableButton(_nextPageBtn);
            }
        }

        public PaytablePopup WithSoundsScene(AbstractNode sounds)
        {
            // Accepts the sound node itself; otherwise it searches the given scene for
            // paytable_close and uses that node or the first SoundPlayerNode found under it.
            _closeSound = sounds as SoundPlayerNode;
            if (_closeSound == null && sounds != null)
            {
                var node = sounds.BfSearch(CloseSoundName);
                _closeSound = node as SoundPlayerNode ?? (node != null ? node.FindByType<SoundPlayerNode>().FirstOrDefault() : null);
            }

            return this;
        }

        private void BackButtonOnClicked()
        {
            if (_closeSound != null)
            {
                // Stop before Play makes each close trigger a fresh playback.
                _closeSound.Stop();
                _closeSound.Play();
            }

            DoClose(Unit.Nothing);
        }

        private void PrevPageBtnOnClicked()
        {
            // Mirrors the next handler: page 0 is a no-op, reaching page 0 disables previous, and
            // any backward move enables next.
            if (_currentPage == 0)
            {
                return;
            }

            _currentPage--;
            if (_currentPage == 0)
            {
                DisableButton(_prevPageBtn);
            }

            EnableButton(_nextPageBtn);
            ShowPage(_currentPage);
        }

        private void NextPageBtnOnClicked()
        {
            // Trace with PageCount 3: from page 1 a click moves to 2, the last page, so next is
            // disabled, previous is enabled and page_2 is shown. A further click returns here with
            // nothing changed.
            if (_currentPage >= PageCount - 1)
            {
                return;
            }

            _currentPage++;
            if (_currentPage == PageCount - 1)
            {
                DisableButton(_nextPageBtn);
            }

            EnableButton(_prevPageBtn);
            ShowPage(_currentPage);
        }

        protected virtual void ShowPage(int index)
        {
            if (_page != null)
            {
                _page.PostStateMachineEvent($"page_{index}");
            }
        }

        private static void DisableButton(ButtonNode btn)
        {
            if (btn == null)
            {
                return;
            }

            // The visual state and the Disabled flag are set together, so the button's look
            // matches whether it responds; EnableButton does the same with "up".
            btn.PostStateMachineEvent("dis");
            btn.Disabled = true;
        }

        private static void EnableButton(ButtonNode btn)
        {
            if (btn == null)
            {
                return;
            }

            btn.PostStateMachineEvent("up");
            btn.Disabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (_backButton != null)
            {
                _backButton.Clicked -= BackButtonOnClicked;
            }
            if (_prevPageBtn != null)
            {
                _prevPageBtn.Clicked -= PrevPageBtnOnClicked;
            }
            if (_nextPageBtn != null)
            {
                _nextPageBtn.Clicked -= NextPageBtnOnClicked;
            }

            base.Dispose(disposing);

            if (disposing)
            {
                ContentManager.UnloadHierarchy();
            }
        }
    }
}
