/*
 * Runs a bonus round of up to four shifts over twelve tip jars, in which the player picks jars and
 * each pick is sent to the processor. Per-shift winnings are summed against that shift's goal.
 * OnInitialize looks up the scene nodes and Init builds the selection. OnStart or OnRestore then
 * loads the goals and the current shift, and WaitForResult loops over picks. The last pick of a
 * shift, detected by a reply carrying more than one icon, hands control to ProcessShift.
 * ProcessShift reveals the remaining jars and counts up the totals, then either advances to the
 * next shift, ends the round as a win or lets the loop stop. The pick methods share _picks,
 * _selectedIndexes, _shiftPicks, _totalWin and _shiftIndex, and the shift methods reset them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using MiniGames.Rounds;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame268;

namespace MiniGames.Rounds
{
    internal class TipJarRound : SceneBase
    {
        /// <summary>
        /// Transition state applied once per shift to the goal slider, shift indicator, background
        /// and jar glows to move their visuals forward one step.
        /// </summary>
        private const string StepState = "step";
        private const string PointsNeedName = "points_need";

        private const int ShiftsCount = 4;
        private const int PicksPerShift = 2;
        private const int IconsOnFirstPick = 1;
        private const int DefaultValue = 0;

        private const float TextChangeDuration = 2000.0f;
        private const float MoneyStateDelay = 333.0f;
        /// <summary>
        /// Each shift owns a quarter of the progress bar, so four shifts fill the range 0 to 1.
        /// </summary>
        private const float GoalStepInterval = 0.25f;

        private readonly MachineScreenController _controller;

        private SceneObject[] _tipJarTables;
        private List<SceneObject> _tipJarsGlow;

        private SceneObject[] _instructionPointsNeed;
        private SceneObject _shiftIndicator;
        private SceneObject _goalSlider;
        private TextSceneObject _goalSliderPoints;
        private SceneObject _tipsProgress;
        private TextSceneObject _goalText;
        private TextSceneObject _totalWinText;
        private SceneObject _background;
        private SceneObject _multiplier;
        private SceneObject _jukebox;
        private SceneObject _instruction;
        private SceneObject _instructionAnim;
        private SceneObject _bgSound;
        private SceneObject _itemSound;
        private ProgressBar _progressBar;

        private AbstractButton[] _tipJarButtons;
        private bool _isActive;
        private int _picks;
        private int _shiftIndex;
        private int[] _goals;
        private long _totalWin;

        private float _progressBarMax;
        private SelectionItem[] _tipJars;
        private List<int> _selectedIndexes;
        private Selection _jarSelection;
        /// <summary>
        /// Jars picked in the current shift mapped to their processed replies; cleared when a new
        /// shift starts.
        /// </summary>
        private Dictionary<SelectionItem, PickDto> _shiftPicks;

        private enum InstructionStates
        {
            Pick2Tips,
            PickAgain,
            YouNeed,
            GoalReached,
            Advance,
            AllWins
        }

        private InstructionStates _currentInstructionState;

        public bool IsWin { get; private set; }

        public TipJarRound(MachineScreenController controller)
        {
            _controller = controller;
        }

        protected override string ScenePath
        {
            get { return "bonus/round/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _shiftPicks = new Dictionary<SelectionItem, PickDto>(PicksPerShift);
            _tipJars = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 12).Select((b => new SelectionItem(b))).ToArray();
            _tipJarTables = PatternNodeSelector.Select<SceneObject>(Scene, "table_{0}", 12).ToArray();
            _shiftIndicator = Scene.ById("shift");
            _goalSlider = Scene.ById("goal");
            _goalSliderPoints = Scene.ById<TextSceneObject>("goal_points");
            _tipsProgress = Scene.ById("progress");
            _goalText = Scene.ById<TextSceneObject>("goal_text");
            _totalWinText = Scene.ById<TextSceneObject>("total_win_text");
            _background = Scene.ById("bg");
            _jukebox = Scene.ById("jukebox");
            _instruction = Scene.ById("instruction");
            _instructionAnim = Scene.ById("instruction_anim");
            _instructionPointsNeed = Scene.AllById<SceneObject>(PointsNeedName).ToArray();
            _multiplier = Scene.ById("x3");
            _bgSound = Scene.ById("bg_sound");
            _itemSound = Scene.ById("item_sound");
            // The progress node's parent is cast to ProgressBar, so the scene must nest "progress"
            // inside a progress bar.
            _progressBar = (ProgressBar)_tipsProgress.Parent;

            // Indexing the second node assumes the scene has at least two "points_need" nodes.
            _instructionPointsNeed[1].Visible = false;

            _tipJarsGlow = new List<SceneObject>(12);
            for (var i = 0; i < 12; i++)
                _tipJarsGlow.Add(Scene.ById(string.Format("table_{0}", i)).ById("glow"));
        }

        protected override void Init()
        {
            // Moves the side panel before any round state is reset.
            ShiftPanel(_controller);

            IsWin = false;
            _isActive = true;
            // _selectedIndexes is created here and OnRestore adds to it, so Init must run before
            // OnRestore.
            _selectedIndexes = new List<int>(PicksPerShift);
            _currentInstructionState = InstructionStates.Pick2Tips;
            // The bar maximum is captured once and later used to clamp every animated value.
            _progressBarMax = _progressBar.Numeric.Max;

            _tipJarButtons = _tipJars
                .Select((t => t.Item))
                .OfType<AbstractButton>()
                .ToArray();

            _jarSelection =
                new Selection(_tipJars.Select((t => t.Item)));

            _totalWinText.ChangeText(DefaultValue);
            _goalText.ChangeText(DefaultValue);
        }

        public async Task WaitForResult(Processor processor)
        {
            var converter = new PickConverter();
            List<SceneObject> enabledTables = null;
            SelectionItem tipJar;
            PickDto dto;

            // Keeps a table only if its position is not among the jars picked this shift.
            Func<SceneObject, int, bool> exceptSelected = (t, i) => _selectedIndexes.All((v => v != i));

            while (_isActive)
            {
                var choice = await _jarSelection.SelectionResult();

                // Picking an already chosen jar re-arms a fresh selection without spending a pick.
                if (_selectedIndexes.Contains(choice.SelectedIndex))
                {
                    _jarSelection = new Selection(_tipJars.Select((t => t.Item)));
                    continue;
                }

                _selectedIndexes.Add(choice.SelectedIndex);

                _picks--;
                // When the shift's picks run out, the unselected jars and tables are dimmed and
                // the remaining points needed are shown before the last pick is processed.
                if (_picks == 0)
                {
                    enabledTables = _tipJarTables.Where(exceptSelected).ToList();
                    _jarSelection.Unsubscribe();

                    _tipJarButtons.ToState("dimmed", "up");
                    enabledTables.ToState("dimmed");

                    foreach (var instructionPointsNeed in _instructionPointsNeed)
                        instructionPointsNeed.ChangeText((int)(_goals[_shiftIndex] - _totalWin));

                    await ChangeInstructionState(InstructionStates.YouNeed);
                }

                tipJar = _tipJars.FirstOrDefault((k => k.Item == choice.SelectedObject));

                dto = await processor.Process<PickDto>(choice, converter);

                ProcessPick(dto, tipJar);

                // Only the reply to a shift's last pick carries the full icon set. The loop is
                // stopped here, and ProcessNextShiftAdvance sets _isActive back to true only when
                // the goal is reached before the final shift.
                if (dto.Icons.Length > IconsOnFirstPick)
                {
                    _isActive = false;
                    await ProcessShift(dto.Icons);
                }
            }
        }

        private void ProcessPick(PickDto dto, SelectionItem jar)
        {
            // Dictionary.Add throws if the same jar is added twice in one shift; the duplicate
            // check in WaitForResult keeps repeat picks out.
            _shiftPicks.Add(jar, dto);

            jar.SetAmount(0);

            // The instruction switch is not awaited, so the jar's pick state and sound start while
            // the hide animation runs. Once YouNeed is showing it is not replaced.
            if (_currentInstructionState != InstructionStates.YouNeed)
                ChangeInstructionState(InstructionStates.PickAgain);

            jar.ChangeState("pick");

            // The sound is set to "off" before "win" so every pick enters the win state from off.
            _itemSound.ToState("off");
            _itemSound.ToState("win");
        }

        private async Task ProcessShift(IEnumerable<int> icons)
        {
            const int shiftDelay = 1000;

            await Scene.WaitAsync(shiftDelay);

            _itemSound.ToState("off");

            // totalNeed starts as what the shift still needs and drops by each pick's amount; at
            // zero or below the goal is reached.
            var totalNeed = _goals[_shiftIndex] - _totalWin;
            var goal = _goals[_shiftIndex];
            var prevGoal = _shiftIndex > 0 ? _goals[_shiftIndex - 1] : 0;
            // On the final shift there is no next goal, so the last goal is reused.
            var nextGoal = _shiftIndex < _goals.Length - 1 ? _goals[_shiftIndex + 1] : _goals.Last();

            bool goalReached = false;
            bool jukeboxAnimated = false;

            _tipJarButtons
                .Except(_shiftPicks.Keys.Select((k => k.Item)))
                .ChangeText(icons.Where((icon, i) => !_shiftPicks.Values.Select(v => v.Selection).Contains(i)).ToList());

            foreach (var pick in _shiftPicks)
            {
                var levelAmount = pick.Value.LevelAmount;
                var pickJar = pick.Key.Item;
                float currValue;

                _totalWin += levelAmount;
                totalNeed -= levelAmount;
                // Recomputed after every pick, so the value left after the last pick decides
                // whether the round advances.
                goalReached = !(totalNeed > 0);

                // Progress example: shift 0, goals 100 then 300, total 120 gives overshoot 0.25 +
                // 0.25*20/200 = 0.275. Shift 0 with total 40 gives 0 + 0.25*40/100 = 0.1.
                if (totalNeed < 0)
                    currValue = (_shiftIndex + 1) * GoalStepInterval +
                                GoalStepInterval * (_totalWin - goal) / (float)(nextGoal - goal);
                else
                    currValue = _shiftIndex * GoalStepInterval +
                                GoalStepInterval * (_totalWin - prevGoal) / (float)(goal - prevGoal);

                pickJar.ToState("money");
                _itemSound.ToState("money");

                await Scene.WaitAsync(MoneyStateDelay);

                if (goalReached && !jukeboxAnimated)
                {
                    // wonValue is the part of this pick that closed the gap. Need 30 and pick 50
                    // leave totalNeed at -20, so wonValue is 30 and the delay is 2000*30/50 = 1200
                    // ms. The jar counts to 30, the instruction switches to GoalReached, then the
                    // jar counts to 50 over the remaining 800 ms.
                    var wonValue = levelAmount - Math.Abs(totalNeed);
                    var relativeDelay = TextChangeDuration * wonValue / levelAmount;
                    jukeboxAnimated = true;

                    AnimateJukeboxAndInstruction(totalNeed, _progressBar, currValue, _progressBarMax, true, relativeDelay);

                    _totalWinText.AnimateDigitValue(_totalWin, TextChangeDuration);

                    _jukebox.ToState("default");
                    _jukebox.ToState("blink");
                    _progressBar.AnimateValue(currValue < _progressBarMax ? currValue : _progressBarMax,
                        TextChangeDuration);

                    await pickJar.AnimateDigitValueAsync(wonValue, relativeDelay);
                    ChangeInstructionState(InstructionStates.GoalReached);

                    if (wonValue < levelAmount)
                        await pickJar.AnimateDigitValueAsync(levelAmount, TextChangeDuration - relativeDelay);
                }
                else
                {
                    // The points-needed text keeps animating only until the goal-reached branch
                    // has run; later picks update just the total, jukebox and bar.
                    AnimateJukeboxAndInstruction(totalNeed, _progressBar, currValue, _progressBarMax,
                        !jukeboxAnimated, TextChangeDuration);
                    await pickJar.AnimateDigitValueAsync(levelAmount, TextChangeDuration);
                }

                await Scene.WaitAsync(1000); // show won text

                _itemSound.ToState("off");
            }

            _tipJarButtons.ToState("money_dimmed", "dimmed");

            await Scene.WaitAsync(TextChangeDuration); // let show won values

            // If the goal was not reached, nothing resets _isActive, so WaitForResult's loop ends
            // with IsWin still false.
            if (goalReached)
            {
                if (_shiftIndex == ShiftsCount - 1)
                {
                    IsWin = true;
                    await ChangeInstructionState(InstructionStates.AllWins);
                    await _multiplier.ToStateAsync("win");
                    // After the final shift the shown total is tripled, matching the "x3"
                    // multiplier node.
                    await _totalWinText.AnimateDigitValueAsync(_totalWin * 3, TextChangeDuration);
                }
                else
                    await ProcessNextShiftAdvance();
            }
        }

        private void AnimateJukeboxAndInstruction(long currGoalAmount, ProgressBar progressBar,
            float progressBarValue, float maxProgressBarNumeric, bool animateInstruction = true,
            float durationForInstruction = TextChangeDuration)
        {
            if (animateInstruction)
                foreach (var instructionPointsNeed in _instructionPointsNeed)
                    instructionPointsNeed.AnimateDigitValue(currGoalAmount >= 0 ? currGoalAmount : 0,
                        durationForInstruction);

            _totalWinText.AnimateDigitValue(_totalWin, TextChangeDuration);

            _jukebox.ToState("default");
            _jukebox.ToState("blink");
            progressBar.AnimateValue(progressBarValue < maxProgressBarNumeric ? progressBarValue : maxProgressBarNumeric,
                TextChangeDuration);
        }

        private async Task ProcessNextShiftAdvance()
        {
            // Moves to the next goal, plays the advance and pick instructions, steps the visuals,
            // then re-arms the jars. Setting _isActive last lets WaitForResult's loop take the
            // next pick.
            _shiftIndex++;

            var goalGo = _goals[_shiftIndex];

            await ChangeInstructionState(InstructionStates.Advance);
            await Scene.WaitAsync(1500);
            await ChangeInstructionState(InstructionStates.Pick2Tips);

            _jukebox.ToState("default");

            _goalSlider.ToTransitionState(StepState);
            _shiftIndicator.ToTransitionState(StepState);
            _background.ToTransitionState(StepState);

            _goalText.AnimateDigitValue(goalGo, 1000);
            _tipJarButtons.ToState("up");
            _tipJarTables.ToState("default");
            _bgSound.ToState(string.Format("on_{0}", _shiftIndex + 1));

            await _goalSlider.AnimateDigitValueAsync(goalGo, 1000);

            foreach (var glow in _tipJarsGlow)
                glow.ToTransitionState(StepState);

            foreach (var button in _tipJarButtons)
                button.IsTouchable = true;

            _jarSelection = new Selection(_tipJars.Select((t => t.Item)));

            _selectedIndexes.Clear();
            _shiftPicks.Clear();
            // A new shift always starts with the full two picks.
            _picks = PicksPerShift;
            _isActive = true;
        }

        private async Task ChangeInstructionState(InstructionStates newState)
        {
            // The hide animation is awaited so the instruction text only changes while hidden.
            await _instructionAnim.ToStateAsync("hide");
            CompleteInstructionState(newState);
        }

        private void CompleteInstructionState(InstructionStates newState)
        {
            _currentInstructionState = newState;
            // The state name comes from the enum's ordinal, e.g. GoalReached becomes
            // "instruction_3".
            _instruction.ToState($"instruction_{(int)newState}");
            _instructionAnim.ToState("show");
        }

        private void InitProperties(IValuesDto initDto, long totalWin, int shiftIndex, bool isHalfRound)
        {
            _picks = isHalfRound ? 1 : PicksPerShift;
            _totalWin = totalWin;
            _shiftIndex = shiftIndex;

            // Drops the last of the received values, e.g. five values become four goals.
            _goals = initDto.Values.Reverse().Skip(1).Reverse().ToArray();
            _totalWinText.ChangeText(_totalWin);

            // A half round means one pick of the shift is already done, so one pick remains and
            // the "pick again" instruction shows.
            _currentInstructionState = isHalfRound ? InstructionStates.PickAgain : InstructionStates.Pick2Tips;
            _bgSound.ToState($"on_{_shiftIndex + 1}");
            _instruction.ToState($"instruction_{(int)_currentInstructionState}");

            var goal = _goals[_shiftIndex];
            var prevGoal = _shiftIndex > 0 ? _goals[_shiftIndex - 1] : 0;
            var progress = (ProgressBar)_tipsProgress.Parent;

            _goalText.ChangeText(goal);
            _goalSliderPoints.ChangeText(goal);
            // Uses the same quarter-per-shift formula as ProcessShift's in-progress case.
            progress.Numeric.Value = _shiftIndex * GoalStepInterval +
                                     GoalStepInterval * ((_totalWin - prevGoal) / (float)(goal - prevGoal));

            // Replays one step transition per completed shift, e.g. shift index 2 applies two
            // steps, so restored visuals match the current shift.
            for (var i = 1; i <= _shiftIndex; i++)
            {
                _goalSlider.ToTransitionState(StepState);
                _shiftIndicator.ToTransitionState(StepState);
                _background.ToTransitionState(StepState);

                foreach (var glow in _tipJarsGlow)
                    glow.ToTransitionState(StepState);
            }
        }

        public void OnRestore(RestoreDto restoreDto)
        {
            const int half = 2;
            const int piece = 2;

            var history = restoreDto.History;
            var last = history.Last();
            var length = history.Length;
            // Each shift is two history entries, so an odd length means a shift was left after one
            // pick. Length 3 gives shift 1, the total from entry 1 and one pick left; length 4
            // gives shift 2 and the last total.
            var isHalf = length % piece != 0;
            var prevTotalWin = isHalf ? (length > 1 ? history[history.Length - 2].TotalWin : 0) : last.TotalWin;

            InitProperties(restoreDto, prevTotalWin, length / half, isHalf);

            if (isHalf)
            {
                // The already made pick is put back into the shift state so ProcessShift will
                // count it with the next pick.
                var halfPickSelectedItem = _tipJars[last.Selection];

                _selectedIndexes.Add(last.Selection);
                halfPickSelectedItem.ChangeState("pick");
                _shiftPicks.Add(halfPickSelectedItem, last);
                halfPickSelectedItem.Item.ChangeText(0);
                ChangeInstructionState(InstructionStates.PickAgain);
            }
        }

        public void OnStart(Processor processor)
        {
            var data = processor.ProcessStart<StartDto>(new StartConverter());

            // A fresh start begins at shift 0 with a zero total and both picks available.
            InitProperties(data, 0, 0, false);
        }

        public void TurnOffBgMusic()
        {
            _bgSound.ToState("off");
        }

        public void PlayStartSound()
        {
            Scene.ById("start_sound").ToState("play");
        }

        private void ShiftPanel(MachineScreenController screenController)
        {
            var sidePanel = Scene.FindById<SceneObject>("side_panel");
            var bg = Scene.FindById<SceneObject>("bg");

            // Only runs when both nodes exist in the scene.
            if (sidePanel != null && bg != null)
            {
                var coordinateSystem = screenController.GetGameCoordinateSystem();
                var leftCoord = coordinateSystem.Left;

                // Places the panel at the right edge, Left plus Width, minus the background's X
                // when Left is positive. With Left 0 and Width 1920 the panel sits at X 1920.
                sidePanel.Model.Position = new Vector2D(coordinateSystem.Width + leftCoord -
                                                        (leftCoord > 0 ? bg.Model.Position.X : 0), sidePanel.Model.Position.Y);
            }
        }
    }
}
