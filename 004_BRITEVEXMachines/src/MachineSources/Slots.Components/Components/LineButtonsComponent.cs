/*
 * Drives the line selection buttons. It gathers them by id at initialization and keeps them
 * untouchable except while the state machine is in Idle. A tap sets the bet manager's line count
 * from the number in the button id. Every line change repaints all buttons, posting "up_1" to
 * those at or below the selected count and "up_2" to the rest. Handlers are attached at start and
 * detached at stop, so the two must pair.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;

namespace BRITEVEX.Machines.Slots.Components
{
    public class LineButtonsComponent : SlotComponentBase
    {
        protected const string Pattern = "line_btn_";

        protected readonly BetManager _betManager;
        protected List<Button> _lineButtons;
        protected BottomPanelSounds _sounds;


        public LineButtonsComponent(BetManager betManager)
        {
            _betManager = betManager;
        }


        protected override void OnInitialize()
        {
            _lineButtons = new List<Button>();
            _lineButtons.AddRange(GetAllLineButtons());

            _sounds = new BottomPanelSounds(GameEnvironment.RootScene, GameEnvironment.TickableObject);

            // Buttons stay untouchable until Idle is first entered.
            DisableButtons();
        }


        protected virtual IEnumerable<Button> GetAllLineButtons()
        {
            var buttons = new List<Button>();

            // Ids run from "line_btn_1" to "line_btn_" + MaxLines, and FindAllById allows several
            // buttons to share one line number.
            for (var i = 1; i <= _betManager.MaxLines; i++)
            {
                var buttonsFromScene = GameEnvironment.RootScene.FindAllById<Button>(Pattern + i);
                buttons.AddRange(buttonsFromScene);
            }
            return buttons;
        }

        protected override void OnStart()
        {
            // Paints the current selection before any change events are subscribed.
            UpdateView(_betManager.CurrentLines);


            foreach (var lineButton in _lineButtons)
                lineButton.TouchUp += OnButtonClicked;

            _betManager.LinesChanged += OnBetManagerLinesChanged;

            StateMachine.Idle.Entering += EnableButtons;
            StateMachine.Idle.Exited += DisableButtons;
        }


        protected override void OnStop()
        {
            foreach (var lineButton in _lineButtons)
                lineButton.TouchUp -= OnButtonClicked;

            _betManager.LinesChanged -= OnBetManagerLinesChanged;

            StateMachine.Idle.Entering -= EnableButtons;
            StateMachine.Idle.Exited -= DisableButtons;
        }


        private void OnButtonClicked(SceneObject sceneObject, Touch touch, Touch arg3)
        {
            // During autospins a tap changes nothing and plays no sound.
            if (GameEnvironment.SlotState.IsAutospins) return;

            var lineBetCount = ExtractId(sceneObject);
            var currentLines = _betManager.CurrentLines;

            // The sound is chosen before SetLines changes the count; tapping the current count
            // plays no sound but still calls SetLines.
            if (lineBetCount > currentLines)
                _sounds.OnLineIncreaseClick();
            else if (lineBetCount < currentLines)
                _sounds.OnLineDecreaseClick();

            _betManager.SetLines(lineBetCount, false);
        }


        /// <summary>
        /// The second flag is ignored; only the new count drives the view.
        /// </summary>
        private void OnBetManagerLinesChanged(int count, bool a)
        {
            UpdateView(count);
        }


        private void UpdateView(int selectedId)
        {
            foreach (var btn in _lineButtons)
            {
                var buttonLineCount = ExtractId(btn);
                // With 5 lines selected, button 3 gets "up_1" and button 7 gets "up_2".
                btn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make(buttonLineCount <= selectedId ? "up_1" : "up_2")));
            }
        }


        protected virtual int ExtractId(IGameComponent sceneObject)
        {
            // Parses everything after the prefix, so "line_btn_12" gives 12; int.Parse throws when
            // that remainder is not a plain number.
            return int.Parse(sceneObject.Id.String.Substring(Pattern.Length));
        }


        protected void EnableButtons()
        {
            SetButtonsTouchable(true);
        }


        protected void DisableButtons()
        {
            SetButtonsTouchable(false);
        }


        private void SetButtonsTouchable(bool isTouchable)
        {
            foreach (var btn in _lineButtons)
                btn.IsTouchable = isTouchable;
        }
    }
}
