/*
 * Runs a pick bonus game in which the first pick reveals an icon value that becomes the number of
 * allowed failed picks, after which up to 30 picks are either wins, each moving a slider up the
 * server's win-value ladder, or losses that use up those fails. Server responses pass through
 * ConvertResponceToMessage, which emits first-round messages in round 0 and a win or lose message
 * in later rounds, then the end sequence once the bonus closes. CreateRestoreMessages rebuilds the
 * same counters from step history, so the live and restored paths share _failsCount,
 * _failPicksCount, _winPicksCount, _pressedButtons and _winValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Core.Interface;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.Infra.Components;
using SM.Platform.Utility;
using BRITEVEX.Shared.API.Model.GameNRE;
using MinigameEngine.Infrastructure.Interface;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame31 : MiniGameBase
    {
        private const int MaxPicks = 30;

        private readonly MachineScreenController _screenController;

        /// <summary>
        /// Holds only picks made after the first round, and GetFinishMessage reveals every item
        /// index not in this list.
        /// </summary>
        private readonly List<int> _pressedButtons = new List<int>(MaxPicks);
        /// <summary>
        /// Number of lose picks allowed, taken from the icon value at the first-round selection.
        /// </summary>
        private int _failsCount;
        private int _failPicksCount;
        private int _winPicksCount;
        private int[] _winValues;

        private bool _isGameRestored;

        public MiniGame31(MachineScreenController screenController)
        {
            _screenController = screenController;
        }

        private int[] WinValues
        {
            // Falls back to an empty array when no values have arrived yet.
            get { return _winValues ?? new int[0]; }
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Only one pick is offered before the round that allows MaxPicks.
            initMessage.Picks = 1;
            _winValues = bonusMessage.values;
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            _isGameRestored = true;

            // The first history step is always the first-round pick, and its index drives both the
            // fail limit and the next round number.
            int localSelection = bonusMessage.bonus_step_history[0].userSelection;
            _winValues = bonusMessage.values;

            // With only the first step recorded, the first-round result is replayed when icons
            // exist, and the game restarts at round 0 with a fresh start message.
            if (bonusMessage.bonus_step_history.Length == 1)
            {
                if (bonusMessage.bonus_step_history[0].icons != null)
                {
                    RestoreMessages.AddRange(GetWinFirstRoundMessage(localSelection, bonusMessage.bonus_step_history[0].icons.ToList()));
                }
                var roundMessage = new RoundMessage();
                InitializeStartMessage(roundMessage, bonusMessage);
                return new NextRoundMessage(0, roundMessage);
            }

            var round = new RoundMessage {Result = MessageResult.RoundStarted};
            var histories = bonusMessage.bonus_step_history.Skip(1).ToArray();
            _pressedButtons.AddRange(histories.Select(i => i.userSelection));

            // The fail limit is read from the first step's icons, which must be present on this
            // path.
            _failsCount = bonusMessage.bonus_step_history[0].icons[localSelection];
            // A step counts as a loss when levelAmount truncates to 0 and as a win when it is
            // above 0.
            _failPicksCount = histories.Count(p => (int)p.levelAmount == 0);
            _winPicksCount = histories.Count(p => p.levelAmount > 0);
            round.Picks = MaxPicks;
            round.SetValue("SelectedItemIdList", histories.Select(p => string.Format("item_{0}", p.userSelection)).ToList());
            round.SetValue("ItemEventIdList", histories.Select(p => p.levelAmount > 0 ? "win" : "lose").ToList());
            round.SetValue("WinSoundEventId", histories.Any(p => p.levelAmount > 0) ? "play" : "default");
            round.SetValue("LoseSoundEventId", histories.Any(p => (int)p.levelAmount == 0) ? "play" : "default");
            // Produces fail_0 up to fail_(n-1), matching the FailsCount values 0 through n-1 that
            // live lose picks send; for 2 failed picks this gives fail_0 and fail_1.
            round.SetValue("FailsCountList", Enumerable.Range(1, _failPicksCount).Select(i => string.Format("fail_{0}", i - 1)).ToList());
            round.SetValue("FailsLeft", _failsCount - _failPicksCount);
            RestoreMessages.Add(round);

            // Adds one ValueChanged message per restored win pick, each with the slider value
            // indexed by the total restored win count.
            for (int index = 0; index < _winPicksCount; index++)
            {
                var restoreWin = new RoundMessage { Result = MessageResult.ValueChanged };
                restoreWin.SetValue("SliderText", WinValues[_winPicksCount]);
                RestoreMessages.Add(restoreWin);
            }

            return GetStartRoundMessage(localSelection);
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            // The panel is shifted in every loaded round except the first and the last.
            if (MiniGameEngine.CurrentRoundIndex > 0 &&
                MiniGameEngine.CurrentRoundIndex != MiniGameEngine.LastRoundIndex)
            {
                ShiftPanel(MiniGameEngine.CurrentRound);
            }
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                foreach (var message in GetWinFirstRoundMessage(localSelection, response.icons.ToList()))
                {
                    yield return message;
                }
            }
            else
            {
                // The first-round pick is not recorded here, so it stays eligible for a
                // hidden-value reveal.
                _pressedButtons.Add(localSelection);
                yield return response.levelAmount > 0
                    ? GetWinMessage(localSelection)
                    : GetLoseMessage(localSelection);
            }

            // The end sequence is emitted in this order: an optional EntireWin, hidden-value
            // reveals, then GameEnded.
            if (GameState == BonusState.Closed)
            {
                if (IsBigWin(response))
                {
                    yield return new RoundMessage {Result = MessageResult.EntireWin};
                }
                foreach (var finishMessage in GetFinishMessage(response.icons))
                {
                    yield return finishMessage;
                }
                yield return new RoundMessage {Result = MessageResult.GameEnded};
            }
        }

        private IMessageCore GetWinMessage(int localSelection)
        {
            // The counter is raised before indexing, so with values [10, 20, 40] the first win
            // shows 20 while the start message showed 10.
            _winPicksCount++;
            var message = new RoundMessage { Result = MessageResult.WinSelection, SelectedValue = localSelection, SelectionArgs = GetSelectionArgs(localSelection) };
            message.SetValue("SliderText", WinValues[_winPicksCount]);
            return message;
        }

        private IMessageCore GetLoseMessage(int localSelection)
        {
            var message = new RoundMessage { Result = MessageResult.LoseSelection, SelectedValue = localSelection, SelectionArgs = GetSelectionArgs(localSelection) };
            // Post-increment sends the number of fails before this one, and FailsLeft then uses
            // the new count; with 3 allowed, the first loss sends FailsCount 0 and FailsLeft 2.
            message.SetValue("FailsCount", _failPicksCount++);
            message.SetValue("FailsLeft", _failsCount - _failPicksCount);
            return message;
        }

        private IEnumerable<IMessageCore> GetWinFirstRoundMessage(int localSelection, IList<int> icons)
        {
            var message = new RoundMessage { Result = MessageResult.WinSelection, SelectedValue = localSelection, SelectionArgs = GetSelectionArgs(localSelection), AllValues = icons.Cast<object>() };
            // Sets the fail limit before GetStartRoundMessage reads it.
            _failsCount = icons[localSelection];
            // Each icon value v is turned into the name duck_(v-2), so a value of 5 gives duck_3.
            message.SetValue("DuckCont", icons.Select(i => string.Format("duck_{0}", i - 2)));
            yield return message;

            yield return GetStartRoundMessage(localSelection);
        }

        protected virtual IEnumerable<IMessageCore> GetFinishMessage(int[] values)
        {
            var list = new List<IMessageCore>(0);
            if (values.Any())
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (!_pressedButtons.Contains(i))
                    {
                        var roundMessage = new RoundMessage { Result = MessageResult.ShowHiddenValue };
                        roundMessage.SetValue("ItemId", i);
                        // Unpicked items are dimmed as wins when their value is positive and as
                        // losses otherwise.
                        roundMessage.SetValue("ItemEvent", values[i] > 0 ? "dim_win" : "dim_lose");
                        list.Add(roundMessage);
                    }
                }
            }
            return list;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A restored game ignores clicks in round 0 because its first pick is already known.
            if (MiniGameEngine.CurrentRoundIndex == 0 && _isGameRestored)
            {
                return;
            }
            base.OnUserSelection(sender, e);
        }

        private INextRoundMessage GetStartRoundMessage(int localSelection)
        {
            // The next round is chosen by the first pick's index plus one, so picking item 2 moves
            // to round 3.
            var number = localSelection + 1;
            var message = new RoundMessage { Picks = MaxPicks };
            message.SetValue("FailsCount", _failsCount);
            // One row name per win value, row_0 up to row_(n-1), shown alongside the values
            // themselves.
            message.SetValue("OilProfitsItems", Enumerable.Range(0, WinValues.Length).Select(i => string.Format("row_{0}", i)));
            message.SetValue("OilProfitsItemsValues", WinValues);
            message.SetValue("SliderText", WinValues[0]);
            return new NextRoundMessage(number, message);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var result = base.GetFinishMessage(response);
            var winType = IsBigWin(response) ? "big_win" : "small_win";
            result.SetValue("WinType", winType);
            return result;
        }

        private bool IsBigWin(CommonResponse response)
        {
            // A win counts as big only when the amount, truncated to int, equals the top value of
            // the ladder.
            return WinValues[_winValues.Length - 1] == (int)response.amount;
        }

        private void ShiftPanel(IRound round)
        {
            var scene = round.Scene;
            var panel = scene.FindById<SceneObject>((FastString)"panel");
            var bg = scene.FindById<SceneObject>((FastString)"bg");
            if (panel != null && bg != null)
            {
                var gameCs = _screenController.GetGameCoordinateSystem();
                var offset = gameCs.Left;
                // When the game area's left edge is positive, the panel's X is the width minus the
                // background's X; otherwise it is the width plus the negative offset. Width 1280
                // with Left -100 gives 1380, and Left 50 with bg X 200 gives 1080.
                panel.Model.Position = new Vector2D(gameCs.Width - (offset > 0 ? bg.Model.Position.X : -offset), panel.Model.Position.Y);
            }
        }
    }
}
