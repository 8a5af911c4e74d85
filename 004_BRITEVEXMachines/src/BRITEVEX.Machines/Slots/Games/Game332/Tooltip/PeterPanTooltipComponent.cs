/*
 * Fills two progressive tooltips, labelled Wendy and London, with the average total bet stored in
 * the current response's progressive states. Clicking the left button fills the Wendy tooltip from
 * the state with id 1, and clicking the right button fills the London tooltip from the state with
 * id 0. The label and tooltip names are overridden here and used both by the base tooltip
 * component and for the scene lookups in OnInitialize. The click handlers are attached on
 * initialization and detached on dispose.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
namespace BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels
{
    using System.Linq;

    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;

    using Networking.Model;

    using Shared.API.Model;
    using Shared.API.Model.GameNRE;

    using Slots.NoWinLinesSlot.Components;

    public class PeterPanTooltipComponent : NoWinLinesTooltipComponent
    {
        private const string BetTextId = "bet_text";
        /// <summary>
        /// Ids of the progressive states read for each tooltip; they must match the ids in the
        /// response's progressive states.
        /// </summary>
        private const int WendyProgressStateId = 1;
        private const int LondonSkyProgressStateId = 0;

        protected override string LeftLabel
        {
            get
            {
                return "wendyLabel";
            }
        }

        protected override string LeftTooltip
        {
            get
            {
                return "wendyTooltip";
            }
        }

        protected override string RightLabel
        {
            get
            {
                return "londonLabel";
            }
        }

        protected override string RightTooltip
        {
            get
            {
                return "londonTooltip";
            }
        }

        private Button _leftButton;
        private Button _rightButton;

        private TextSceneObject _leftBetText;
        private TextSceneObject _rightBetText;

        public PeterPanTooltipComponent(Game game)
            : base(game)
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _leftButton = GameEnvironment.RootScene.BFSearch<Button>(FastString.Make(LeftLabel));
            _rightButton = GameEnvironment.RootScene.BFSearch<Button>(FastString.Make(RightLabel));

            // The bet text is searched inside each tooltip object found by the tooltip name;
            // unlike the buttons, no null check is made here.
            _leftBetText = GameEnvironment.RootScene.BFSearch<SceneObject>(LeftTooltip).BFSearch<TextSceneObject>(BetTextId);
            _rightBetText = GameEnvironment.RootScene.BFSearch<SceneObject>(RightTooltip).BFSearch<TextSceneObject>(BetTextId);

            // Handlers are attached only for buttons that were found, and OnDispose detaches under
            // the same check.
            if (_leftButton != null)
            {
                _leftButton.Clicked += OnWendyClick;
            }

            if (_rightButton != null)
            {
                _rightButton.Clicked += OnLondonClick;
            }
        }

        private void OnWendyClick()
        {
            var wendyState = GetProgressState(StateMachine.MakeRequest.CurrentResponse, WendyProgressStateId);
            // The value is computed from the current response at click time, so it reflects the
            // latest spin.
            _leftBetText.Text = GetAverageTotalBet(wendyState).ToCommaSeparatedStringWithFractional();
        }

        private void OnLondonClick()
        {
            var londonState = GetProgressState(StateMachine.MakeRequest.CurrentResponse, LondonSkyProgressStateId);
            _rightBetText.Text = GetAverageTotalBet(londonState).ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Multiplies bet value by line count and by the bet multiplier, treating a non-positive
        /// multiplier as 1. Example: bet 0.5, 20 lines and multiplier 0 give 0.5 × 20 × 1 = 10.
        /// </summary>
        private double GetAverageTotalBet(NreProgressiveState progressState)
        {
            return progressState.betValue * progressState.linesCount * (progressState.betMultiplierValue > 0 ? progressState.betMultiplierValue : 1);
        }

        private NreProgressiveState GetProgressState(SpinResponseEx response, int stateId)
        {
            // First throws if the response has no progressive state with this id.
            return response.ProgressiveStates.First(state => state.id == stateId);
        }

        protected override void OnDispose()
        {
            if (_leftButton != null)
            {
                _leftButton.Clicked -= OnWendyClick;
            }

            if (_rightButton != null)
            {
                _rightButton.Clicked -= OnLondonClick;
            }

            base.OnDispose();
        }
    }

}
