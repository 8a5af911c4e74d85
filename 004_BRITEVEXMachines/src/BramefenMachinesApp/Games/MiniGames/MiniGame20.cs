/*
 * Runs a two-stage bonus game. An intro pick decides the payout multiplier and whether one or both
 * grids are active. Each later response adds a numbered ball, highlights the matching cell in each
 * active grid and records the win row per grid. Grid lists, value arrays and ball-slot counters
 * are set in CreateInitMsg, so it must run before any cell, result or ball message is built.
 * Restore rebuilds that state from saved data, replays every step but the last as restore
 * messages, then plays the last step live. On close, both grid wins are summed and scaled by
 * multiplier and total bet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame20 : MiniGameBase
    {
        #region Consts

        /// <summary>
        /// Cell name: {0} is the grid (0 or 1) and {1} the ball value's index in that grid's value
        /// list, e.g. a value at index 2 of grid 1 gives "grid_1.item2"; an absent value gives
        /// index -1.
        /// </summary>
        private const string WinInGridCell = "grid_{0}.item{1}";
        /// <summary>
        /// {1} is the win row read from the response's icons for that grid.
        /// </summary>
        private const string WinInGridRow = "grid_{0}.result_win_{1}";
        private const string GridStates = "grid_{0}.dimmed";
        private const string GridCell = "gridCell";
        private const string MultiplierName = "multiplier";
        /// <summary>
        /// Picked values above this switch on the second grid: 4..6 become multipliers 1..3.
        /// </summary>
        private const int MaxMultiplier = 3;
        /// <summary>
        /// Ball placeholder index is the slot counter plus this offset, so the first live ball
        /// lands on placeholder 3.
        /// </summary>
        private const int OffsetBall = 3;
        /// <summary>
        /// Once the slot counter passes this, each new ball first shifts every shown ball down one
        /// placeholder.
        /// </summary>
        private const int MaxBallPostion = 9;

        #endregion

        #region Custom Parameters

        /// <summary>
        /// First placeholder used by balls rebuilt on restore; 0..3 depending on how many steps
        /// were restored.
        /// </summary>
        private int _startBallPositioon;
        private int _currentMultiplier = 1;
        private bool _isTwoGrids;
        private List<int> _gridValues0;
        private List<int> _gridValues1;
        private int _winAmountGrid0;
        private int _winAmountGrid1;
        /// <summary>
        /// Balls added so far in live play. Restore caps it at 9; a live ball can push it to 10,
        /// which triggers the shift.
        /// </summary>
        private int _currentBallPosition;
        /// <summary>
        /// Index of the ball object the next ball message uses. After a shift it becomes the ball
        /// pushed off placeholder 0, so that object is reused.
        /// </summary>
        private int _replacedBallIndex;
        /// <summary>
        /// Grid 0 pays from the reversed values array, grid 1 from the array in its given order.
        /// </summary>
        private int[] _valuesGrid0;
        private int[] _valuesGrid1;
        /// <summary>
        /// Selects intro or main messages in ConvertResponceToMessage. Cleared once intro messages
        /// are enumerated, or up front when a restore has picks.
        /// </summary>
        private bool _isIntroRound = true;
        private List<CommonResponse> _restoreSteps;
        private double _totalWin;
        private int _restoredBallCount;
        /// <summary>
        /// Pairs of (ball object index, placeholder index) for every ball currently on screen.
        /// </summary>
        private readonly List<Tuple<int, int>> _ballShown = new List<Tuple<int, int>>();

        #endregion

        #region Overrides

        /// <summary>
        /// Builds an init message from the saved additional values. With no picks it replays the
        /// intro and stays in round 0. With picks it replays earlier steps into round 1 and plays
        /// the last step live.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            RestoreMessages.Add(new RoundMessage(MessageResult.Info));

            var showCollectedResponse = new CommonResponse
                                            {
                icons = bonusMessage.GetAdditionalValues("MULTIPLIERS").ToArray(),
                values=bonusMessage.GetAdditionalValues("RESTORE_ICONS").ToArray(),
                userSelection=Convert.ToInt32(bonusMessage.GetAdditionalValue<object>("NUMBER_OF_ROOM")),
                wilds=  bonusMessage.GetAdditionalValues("WILDS").ToArray(),
                multiplayer = bonusMessage.multiplayer,
            };

            // No picks yet: the intro flag is still set, so the converted messages are the intro
            // pick messages.
            if (bonusMessage.userChoices == null)
            {
                foreach (var restoreMessage in ConvertResponceToMessage(showCollectedResponse))
                {
                    restoreMessage.IsRestore = true;
                    RestoreMessages.Add(restoreMessage);
                }

                return new NextRoundMessage(0, new RoundMessage(MessageResult.InitData));
            }

            _isIntroRound = false;

            //Ball Values
            var restoreSteps = new List<CommonResponse>();

            //Baseline Multipliers
            var multipliers = bonusMessage.savedDataByLevels.Skip(1).ToArray();

            CommonResponse finishResponse = null;

            //Init and SEt till current round
            for (var i = 0; i < bonusMessage.userChoices.Length; i++)
            {
                var restoreStep = new CommonResponse
                {
                    levelAmount = bonusMessage.userChoices[i],
                    icons = multipliers[i]
                };

                // The last pick is kept out of the replayed steps; it is converted later as a live
                // message so the game finishes or waits from there.
                if ((i + 1) == (bonusMessage.userChoices.Length))
                {
                    finishResponse = restoreStep;
                    continue;
                }

                restoreSteps.Add(restoreStep);
            }

            // Must precede the loop: it fills the grid value lists, value arrays and _isTwoGrids
            // that CreateShowWinCell and ShowCollectedResult read.
            var restrotMgs = CreateInitMsg(showCollectedResponse, showCollectedResponse.icons[showCollectedResponse.userSelection]);

            var gridCellValues = new List<string>();

            _restoreSteps = restoreSteps;

            // Under 9 steps, balls start at placeholder 3, just like live play, and all of them
            // are restored.
            if (restoreSteps.Count < MaxBallPostion)
            {
                _startBallPositioon = OffsetBall;
                _restoredBallCount = restoreSteps.Count;
            }
            else if (restoreSteps.Count < (MaxBallPostion + OffsetBall))
            {
                // 9 to 11 steps start earlier so the last ball ends on placeholder 11; e.g. 10
                // steps give start 2 and placeholders 2..11.
                _startBallPositioon = MaxBallPostion + OffsetBall - restoreSteps.Count;
                _restoredBallCount = restoreSteps.Count;
            }
            else
            {
                // 12 or more steps fill placeholders 0..11; only 12 balls are counted.
                _startBallPositioon = 0;
                _restoredBallCount = MaxBallPostion + OffsetBall;
            }

            //Show all Collect Resutls
            for (var i = 0; i < restoreSteps.Count; i++)
            {
                //BallsPosition
                if (i < _restoredBallCount)
                {
                    _ballShown.Add(new Tuple<int, int>(_replacedBallIndex++, i + _startBallPositioon));
                    // Restore caps the slot counter at 9, so the finishing live ball lands on
                    // placeholder 12 without shifting.
                    _currentBallPosition = _currentBallPosition < MaxBallPostion
                                               ? _currentBallPosition + 1
                                               : _currentBallPosition;
                }

                ////Show resutl
                gridCellValues.Add(CreateShowWinCell(restoreSteps[i], true));

                // Replaying each result overwrites the per-grid win amounts, so they hold the last
                // replayed step before the finish step runs.
                RestoreMessages.Add(ShowCollectedResult(restoreSteps[i].icons, true));

                if (_isTwoGrids)
                {
                    gridCellValues.Add(CreateShowWinCell(restoreSteps[i], false));
                    RestoreMessages.Add(ShowCollectedResult(restoreSteps[i].icons, false));
                }
            }

            // All highlighted cell names, both grids interleaved per step, go in one init message.
            restrotMgs.SetValue(GridCell, gridCellValues);

            foreach (var restoreMessage in ConvertResponceToMessage(finishResponse))
            {
                restoreMessage.IsRestore = true;
                RestoreMessages.Add(restoreMessage);
            }

            return new NextRoundMessage(1, restrotMgs) { RoundMessage = { Result = MessageResult.InitData } };
        }

        /// <summary>
        /// After a restore into round 1, places static balls for the restored steps. The values,
        /// colours and placeholders mirror what the live ball messages would have set.
        /// </summary>
        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            if (MiniGameEngine.CurrentRoundIndex == 1 && _restoreSteps != null)
            {
                // Only the last _restoredBallCount steps get balls; e.g. 15 steps with 12 restored
                // skip the first 3.
                var positionBase = _restoreSteps.Count > _restoredBallCount ? _restoreSteps.Count - _restoredBallCount : 0;

                var currentSteps = _restoreSteps.Skip(positionBase).ToList();

                for (var i = 0; i < currentSteps.Count; i++)
                {
                    var currentValue = (int)currentSteps[i].levelAmount;

                    //get Ball
                    var ball = (MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>("ball_st_" + i));

                    //Set Values
                    foreach (var textSceneObject in ball.FindByType<TextSceneObject>())
                    {
                        textSceneObject.Text = currentValue.ToString();
                    }

                    //Set Grid Frame
                    var ballFrames = ball.FindById<SceneObject>("allBalls");
                    // The colour matches the value's index in grid 0's list; a value not in that
                    // list gives "color_-1".
                    ballFrames.PostStateMachineEvent("color_" + (_gridValues0.IndexOf(currentValue)));

                    //Set poistion
                    var plch = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>("plch_" + (i + _startBallPositioon));
                    ball.Model.Position = plch.Model.Position;
                }
            }
        }

        /// <summary>
        /// Both branches are lazy iterators, so the intro flag and other state change only when the
        /// caller enumerates the messages.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection = 0)
        {

            if (_isIntroRound)
            {
                foreach (var msg in CreateIntroRoundMessages(bonusMessage))
                {
                    yield return msg;
                }
            }
            else
            {
                foreach (var msg in CreateMainRoundMessages(bonusMessage))
                {

                    yield return msg;
                }
            }
        }

        /// <summary>
        /// Yields the cell highlights, an optional shift of all balls, the new ball, the row
        /// results, and then the end or wait message.
        /// </summary>
        private IEnumerable<IMessageCore> CreateMainRoundMessages(CommonResponse bonusMessage)
        {
            var firstGridCell = new RoundMessage(MessageResult.Collect);
            firstGridCell.SetValue(GridCell, CreateShowWinCell(bonusMessage, true));
            yield return firstGridCell;

            if (_isTwoGrids)
            {
                var secondGridCell = new RoundMessage(MessageResult.Collect);
                secondGridCell.SetValue(GridCell, CreateShowWinCell(bonusMessage, false));
                yield return secondGridCell;
            }

            //Increment Ball
            if (_currentBallPosition > MaxBallPostion)
            {
                // Counter 10 drops back to 9, and every ball moves down one placeholder so the new
                // ball can take placeholder 12.
                _currentBallPosition--;

                //Positions change
                var msg = new RoundMessage { Result=MessageResult.ChangeEvent};

                var updatedBalls = new List<int>();
                var updatedPositions = new List<int>();

                for (var i = 0; i < _ballShown.Count; i++)
                {
                    var updatedBall = _ballShown[i].Item1;
                    var updatedPos = _ballShown[i].Item2 - 1;

                    // A ball leaving placeholder 0 is not moved; its object index becomes the next
                    // one to reuse.
                    if (updatedPos < 0)
                    {
                        _replacedBallIndex = updatedBall;
                        continue;
                    }

                    updatedBalls.Add(updatedBall);
                    updatedPositions.Add(updatedPos);
                    _ballShown[i]=new Tuple<int, int>(updatedBall, updatedPos);
                }

                msg.SetValue("ballIndexes", updatedBalls);

                msg.SetValue("newPositions", updatedPositions);

                yield return msg;

            }

            //Add Ball
            var ball = CreateBallMessage(bonusMessage);
            // The ball message is built first, then marked as entering before it is yielded.
            ball.Result = MessageResult.ShowEntering;
            yield return ball;

            yield return ShowCollectedResult(bonusMessage.icons);

            if (_isTwoGrids)
            {
                yield return ShowCollectedResult(bonusMessage.icons, false);
            }

            // Total win = multiplier × total bet × (grid 0 win + grid 1 win); e.g. wins 5 and 3,
            // multiplier 2, bet 1.5 give 24.
            if (GameState == BonusState.Closed)
            {
                var totalAmount = _winAmountGrid0 + _winAmountGrid1;

                bonusMessage.amount = (totalAmount);
                _totalWin = _currentMultiplier * bonusMessage.totalbet * (totalAmount);
                
                bonusMessage.multiplayer = _currentMultiplier;
                bonusMessage.totalWin = _totalWin;
                yield return new RoundMessage(MessageResult.EndAnimation);
            }
            else
            {
                yield return new RoundMessage(MessageResult.WaitForPicks);
            }
        }

        /// <summary>
        /// The picked cell's value, not its index, feeds both the grocery round message and the
        /// grid setup.
        /// </summary>
        private IEnumerable<IMessageCore> CreateIntroRoundMessages(CommonResponse bonusMessage)
        {
            _isIntroRound = false;
            //Main Cell
            var gridCells = bonusMessage.icons;
            var localSelectionIndex = gridCells[bonusMessage.userSelection];
            var groceryRound = GetRoundMessage(0, 0, localSelectionIndex, bonusMessage.userSelection);

            //Unselected Items
            var localSelection = 0;
            var localSelectedItems = new List<object>();
            for (var i = 0; i < gridCells.Length; i++)
            {
                if (i == bonusMessage.userSelection)
                { continue; }

                localSelectedItems.Add(gridCells[i]);
                // Each unpicked cell gets a key "unselectedItem0", "unselectedItem1" and so on,
                // holding that cell's index in icons.
                groceryRound.SetValue("unselectedItem" + localSelection++, i);
            }

            groceryRound.AllValues = gridCells.Cast<object>();

            groceryRound.Result = MessageResult.Collect;
            yield return groceryRound;
            
            var m = CreateInitMsg(bonusMessage, localSelectionIndex);
            // Returns round 1 with the grid setup, which is where main-round messages start.
            yield return new NextRoundMessage(1, m);
        }

        /// <summary>
        /// Records the ball on placeholder counter + 3 with the next object index, then advances
        /// both counters.
        /// </summary>
        private RoundMessage CreateBallMessage(CommonResponse bonusMessage)
        {
            var ballRoundMessage = new RoundMessage();
            var currentValue = (int)bonusMessage.levelAmount;

            ballRoundMessage.SetValue("currentPosition", _currentBallPosition);
            ballRoundMessage.SetValue("colorIndex", (_gridValues0.IndexOf(currentValue)));
            ballRoundMessage.SetValue("replacedBallIndex", _replacedBallIndex);
            ballRoundMessage.SetValue("OffsetBall", OffsetBall + _currentBallPosition);

            ballRoundMessage.SelectedValue = currentValue;
            //save Balls shown
            _ballShown.Add(new Tuple<int, int>(_replacedBallIndex++, _currentBallPosition + OffsetBall));
            _currentBallPosition++;

            return ballRoundMessage;
        }

        private RoundMessage CreateInitMsg(CommonResponse bonusMessage, int selectedValue)
        {
            // The wilds split in half for the two grids; 10 wilds give 5 each, while 11 give grid
            // 0 five and grid 1 six.
            var divider = (int)(bonusMessage.wilds.Length * 0.5);
            var positions = new List<int>(divider);
            var countRows = new List<int>();
            
            for (var i = 0; i < divider; i++)
                positions.Add(i);

            for (var i = 0; i < 5; i++)
                countRows.Add(i);
            
            _gridValues0 = bonusMessage.wilds.Take(divider).ToList();
            _gridValues1 = bonusMessage.wilds.Skip(divider).ToList();

            var msg = new RoundMessage(MessageResult.ChangeGrid);

            // E.g. a pick of 5 opens both grids with multiplier 2; a pick of 2 keeps one grid,
            // dims and locks grid 1, multiplier 2.
            if (selectedValue > MaxMultiplier)
            {
                _currentMultiplier = selectedValue - MaxMultiplier;
                _isTwoGrids = true;
                
                msg.SetValue("isGrid1Locked", "default");
            }
            else
            {
                _currentMultiplier = selectedValue;
                msg.SetValue("grid", string.Format(GridStates, 1));
                msg.SetValue("isGrid1Locked", "lock");
            }

            // Anything outside 1..3, such as a pick of 0 or 7, falls back to multiplier 1.
            if (_currentMultiplier > MaxMultiplier || _currentMultiplier <=0)
                _currentMultiplier = 1;

            msg.SetValue("cells", positions);
            msg.SetValue("gridValues0", _gridValues0);
            msg.SetValue("gridValues1", _gridValues1);

            //Set Grid Values
            _valuesGrid1 = bonusMessage.values;
            // _valuesGrid1 is the response's own array, so the scaling below also changes it; grid
            // 0 gets a reversed copy.
            _valuesGrid0 = bonusMessage.values.Reverse().ToArray();

            //Set Multiplier on values
            if (bonusMessage.multiplayer != _currentMultiplier)
            {
                // The response's multiplier is split into the local multiplier and a value scale;
                // e.g. 6 with local 2 triples every grid value.
                var baseValue = bonusMessage.multiplayer / _currentMultiplier;

                for (var i = 0; i < _valuesGrid1.Length; i++)
                {
                    _valuesGrid0[i] *= baseValue;
                    _valuesGrid1[i] *= baseValue;
                }
            }

            msg.OtherValues = _valuesGrid1.Cast<object>();
            msg.SetValue("Grid0Values", _valuesGrid0);
            msg.SetValue("countRows", countRows);
            msg.SetValue(MultiplierName, _currentMultiplier);
            msg.Picks = divider;
            return msg;
        }

        /// <summary>
        /// Reads this grid's win row from icons, emits its row and grid state names, and stores the
        /// row's value as that grid's win amount.
        /// </summary>
        private RoundMessage ShowCollectedResult(IList<int> icons, bool isFirstGrid = true)
        {
            var gridIndex = isFirstGrid ? 0 : 1;

            //save wining
            var win = icons[gridIndex];


            // A negative row means no win for this grid; an empty message is returned and the
            // stored win is left unchanged.
            if (win < 0)
                return new RoundMessage();

            var roundMessage = new RoundMessage(MessageResult.Draw);
            roundMessage.SetValue("gridRow", string.Format(WinInGridRow, gridIndex, win));
            roundMessage.SetValue("grid", string.Format(GridStates, gridIndex));

            if (isFirstGrid)
            {
                _winAmountGrid0 = _valuesGrid0[win];
                roundMessage.SelectedValue = _winAmountGrid0;
            }
            else
            {
                _winAmountGrid1 = _valuesGrid1[win];
                roundMessage.SelectedValue = _winAmountGrid1;
            }

            return roundMessage;
        }

        /// <summary>
        /// Grid 1 looks the ball value up in its own list, so the same value can sit at different
        /// indices in the two grids.
        /// </summary>
        private string CreateShowWinCell(CommonResponse bonusMessage, bool isFirstGrid)
        {
            var currentValue = (int)bonusMessage.levelAmount;

            if (!isFirstGrid)
                return string.Format(WinInGridCell, 1, _gridValues1.IndexOf(currentValue));

            return string.Format(WinInGridCell, 0, _gridValues0.IndexOf(currentValue));
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            // Restarts selection only when round 1 waits for picks while the game is still in its
            // intro state.
            if (MiniGameEngine.CurrentRoundIndex == 1 && GameState == BonusState.Intro && e.RoundContext.Result == MessageResult.WaitForPicks)
            {
                MiniGameEngine.CurrentRound.GetSelectionInfo().RestoreDefaults(true);
                MiniGameEngine.CurrentRound.Start();
            }
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Stops the round and posts an info message before the base class handles the pick.
            MiniGameEngine.CurrentRound.Stop(false);
            MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Info), false);
            base.OnUserSelection(sender, e);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var winFinish = base.GetFinishMessage(response);
            winFinish.SetValue(MultiplierName, _currentMultiplier);
            return winFinish;
        }

        /// <summary>
        /// Formula text follows the total-win calculation, e.g. "8 X 2 X 1.5 = 24".
        /// </summary>
        protected override string GetFormula(CommonResponse response)
        {
            return string.Concat(new object[]
            {
                response.amount.ToCommaSeparatedStringWithFractional(),
                " X ",
                 _currentMultiplier,
                " X ",
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                " = ",
                response.totalWin.ToCommaSeparatedStringWithFractional()
            });
        }

        protected override MiniGameResult CreateMiniGameResult(bool isShare)
        {
            // The reported win is the total computed when the game closed, or 0 if it never
            // closed.
            return new MiniGameResult(isShare, 0, _totalWin, false);
        }
        #endregion
    }
}
