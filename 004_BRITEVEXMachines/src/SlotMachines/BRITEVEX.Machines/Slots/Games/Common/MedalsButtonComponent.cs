/*
 * Opens and closes the medals explorer dialog from the info button, and leaves enabling and
 * disabling the button to MedalsButtonEnableDisableLogic. Initialize finds the nodes and registers
 * a touch filter on the topmost feature scene. Start subscribes to the button click, the filter
 * click and the make-request state, and gives the game environment to the logic object; Stop and
 * Dispose remove those registrations. SetMedalsButtonRegistrarConfig must be called before Start,
 * because OnStart uses the logic object it creates.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations;
using Evtero;
using Evtero.Events.Filters;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    /// <summary>
    /// Компонент для управления кнопкой "Мератбонусы" доски, демонстрирующий заработанные игроком мертиты.
    /// </summary>
    public class MedalsButtonComponent : SlotComponentBase {
        private TooltipTouchEventFilter _eventFilter;
        private ControlNode _explorer;
        private ButtonNode _meritButton;
        /// <summary>
        /// Guards show and hide so each posts its event only from the opposite state. It is set
        /// before "show" is awaited but cleared only after "hide" completes.
        /// </summary>
        private bool _isMeritsBoardShown;
        private MedalsButtonEnableDisableLogic _buttonLogic;

        public void SetMedalsButtonRegistrarConfig(MedalsButtonRegistrarConfig medalsButtonRegistrarConfig) {
            // The logic object decides when to switch, and these callbacks only post "up" or "dis"
            // to the button.
            _buttonLogic = new MedalsButtonEnableDisableLogic(medalsButtonRegistrarConfig, EnableButton, DisableButton);
        }

        protected override void OnInitialize() {
            base.OnInitialize();

            _meritButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("btn_info");
            _explorer = GameEnvironment.RootScene.BfSearch("medals_explorer_dialog").FindByControl();
            _eventFilter = new TooltipTouchEventFilter();
            // Any click this filter reports reaches Hide once OnStart has subscribed it.
            Scenes.FeatureTopMost.EventFilters.Add(_eventFilter);
        }

        protected override void OnStart() {
            base.OnStart();
            _meritButton.Clicked += ShowMeritsBoard;
            _eventFilter.OnClick += Hide;
            // Entering the MakeRequest state closes an open board.
            GameEnvironment.GameStateMachine.MakeRequest.Entering += HideMeritsBoard;
            _buttonLogic.AddedHandlers(GameEnvironment);
        }

        protected override void OnStop() {
            _meritButton.Clicked -= ShowMeritsBoard;
            GameEnvironment.GameStateMachine.MakeRequest.Entering -= HideMeritsBoard;
            _buttonLogic.RemoveHandlers(GameEnvironment);
            base.OnStop();
        }

        protected override void OnDispose() {
            _eventFilter.OnClick -= Hide;
            Scenes.FeatureTopMost.EventFilters.Remove(_eventFilter);
            base.OnDispose();
        }

        /// <summary>
        /// The touch point is ignored; any reported click hides the board.
        /// </summary>
        private void Hide(Point obj) {
            HideMeritsBoard();
        }

        private async void ShowMeritsBoard() {
            if (!_isMeritsBoardShown) {
                // Setting the flag before awaiting means a second click during the show transition
                // does not post "show" again.
                _isMeritsBoardShown = true;
                await _explorer.PostStateMachineEventAsync("show");
            }
        }

        private async void HideMeritsBoard() {
            if (_isMeritsBoardShown) {
                await _explorer.PostStateMachineEventAsync("hide");
                // Because the flag is cleared only after "hide" completes, ShowMeritsBoard ignores
                // clicks made while the board is hiding.
                _isMeritsBoardShown = false;
            }
        }

        private void DisableButton() {
            _meritButton.PostStateMachineEvent("dis");
        }

        private void EnableButton() {
            _meritButton.PostStateMachineEvent("up");
        }
    }
}
