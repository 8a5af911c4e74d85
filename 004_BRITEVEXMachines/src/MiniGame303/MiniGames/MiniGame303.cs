/*
 * Runs a two-round pick game on top of MiniGameBase. In the intro round the server's choice fixes
 * how many fails are allowed. The hat round then walks a ladder of step values one pick at a time.
 * ConvertResponceToMessage turns each live server response into round messages, picking the branch
 * by MiniGameEngine.CurrentRoundIndex. CreateRestoreMessages rebuilds the same state from a saved
 * response and jumps straight to the hat round. Both paths set _steps and _maxFailCount before any
 * hat-round message is built. The win, lose and finish messages advance _currentStep and
 * _failCount as they are created, so the order of message creation decides the values they carry.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame30;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame303 : MiniGameBase
    {
        /// <summary>
        /// A response counts as won when bonusFinishType is above 1; this single rule drives both
        /// the mascot message and the final popup state.
        /// </summary>
        private bool IsWinner(CommonResponse response) => response.bonusFinishType > 1;

        protected override string GetFormula(CommonResponse response)
        {
            // Splits the total win into a base amount and a multiplier: base = totalWin /
            // multiplayer * winningSet, multiplier = multiplayer / winningSet as a double. For
            // example, totalWin 600, multiplayer 6 and winningSet 2 give 200 and 3, shown as "200
            // x 3 = 600".
            return $"{(response.totalWin / response.multiplayer * response.winningSet).ToCommaSeparatedString()} x {((double)response.multiplayer / response.winningSet).ToCommaSeparatedStringWithFractional()} = {response.totalWin.ToCommaSeparatedStringWithFractional()}";
        }

        /// <summary>
        /// Sorts the server values in ascending order and scales each one by p / multiplayer *
        /// totalbet * winningSet in integer arithmetic, evaluated left to right. For example,
        /// values {20, 10}, multiplayer 10, totalbet 5 and winningSet 1 become {5, 10}.
        /// </summary>
        private int[] GetStepValues(CommonResponse response) => response.values.OrderBy(p => p).Select(p => p / response.multiplayer * (int)response.totalbet * response.winningSet).ToArray();

        /// <summary>
        /// Scaled step ladder, sent to the client as AllValues of the hat-round init message.
        /// </summary>
        private int[] _steps;
        /// <summary>
        /// Fails allowed in the hat round, taken from the intro choice.
        /// </summary>
        private int _maxFailCount;
        /// <summary>
        /// One shared empty array, used wherever no picks or dimmed steps exist yet.
        /// </summary>
        private int[] _emptyArray = new int[0];
        /// <summary>
        /// Number of successful hat picks so far; CreateWinMessage advances it.
        /// </summary>
        private int _currentStep;
        /// <summary>
        /// Number of failed hat picks so far; the lose and finish messages advance it.
        /// </summary>
        private int _failCount;

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            _steps = GetStepValues(bonusMessage);
            // On restore the intro response is not replayed, so the allowed fail count is read
            // from the list stored under "FAILS", indexed by the "NUMBER_OF_ROOM" selection. For
            // example, FAILS [3, 4, 5] with room 1 gives 4.
            _maxFailCount = this.ExtractAdditionalData(bonusMessage, IntroRoundValuesKey)[System.Convert.ToInt32(bonusMessage.additionalValues[IntroRoundUserSelectionKey])];

            RoundMessage roundMessage;
            RoundMessage restoreMessage;

            // additionalIcons holds the hat picks already made; when it is null or empty, the hat
            // round restarts with fresh state.
            if (bonusMessage.additionalIcons != null && bonusMessage.additionalIcons.Length > 0)
            {
                var selectedIds = bonusMessage.additionalIcons.Select(System.Convert.ToInt32).ToArray();
                // An id of 0 is a failed pick and any other id is a successful step. For example,
                // picks [5, 0, 7] give 1 fail, current step 2, 15 − 3 = 12 picks left, dimmed
                // steps [0, 1] and sound id min(1, 3) = 1.
                _failCount = selectedIds.Count(p => p == 0);
                _currentStep = (selectedIds.Length - _failCount);

                roundMessage = CreateInitHatRoundMessage(HatRoundMaxPicks - selectedIds.Length, System.Math.Min(_failCount, 3), _currentStep, _currentStep > 0 ? System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Range(0, _currentStep)) : _emptyArray);
                // The server icons go out as the selected ids, and each picked id becomes a win or
                // lose dimmed state.
                restoreMessage = CreateRestoreMessage(bonusMessage.icons, selectedIds);
            }
            else
            {
                roundMessage = CreateEmptyHatRoundMessage();
                restoreMessage = CreateRestoreMessage(_emptyArray, _emptyArray);
            }

            // The restore message is queued on the base RestoreMessages list, while the returned
            // message opens the hat round.
            RestoreMessages.Add(restoreMessage);
            return new NextRoundMessage(HatRoundIndex, roundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            // Any round index other than the two known ones yields no messages.
            switch (MiniGameEngine.CurrentRoundIndex)
            {
                case IntroRoundIndex:
                    yield return CreateIntroRoundResultMessage(bonusMessage);

                    _steps = GetStepValues(bonusMessage);
                    // Same value the restore path reads from FAILS: the icons hold the fail limits
                    // and userSelection picks one.
                    _maxFailCount = bonusMessage.icons[bonusMessage.userSelection];

                    // After the intro result, the game moves to the hat round with all picks, step
                    // 0 and no fails.
                    yield return new NextRoundMessage(MiniGameEngine.CurrentRoundIndex + 1, CreateEmptyHatRoundMessage());
                    break;
                case HatRoundIndex:
                    // A positive first value marks the pick as a win.
                    yield return bonusMessage.values[0] > 0 ? CreateWinMessage(bonusMessage) : CreateLoseMessage(bonusMessage);

                    // Once the state is Closed, the pick just shown was the last one, so the
                    // finish message follows it, and the mascot message follows only a win.
                    if (GameState == BonusState.Closed)
                    {
                        yield return CreateFinishMessage(bonusMessage);

                        if (IsWinner(bonusMessage))
                        {
                            yield return CreateDancingPedroMessage();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Echoes the intro pick along with every icon value so the client can reveal all options.
        /// </summary>
        private RoundMessage CreateIntroRoundResultMessage(CommonResponse bonusMessage)
        {
            var introMessage = new RoundMessage
            {
                SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
                AllValues = System.Linq.Enumerable.Cast<object>(bonusMessage.icons)
            };
            return introMessage;
        }

        /// <summary>
        /// SoundIdKey carries the fail count passed in, which callers cap at 3. DimmedSteps lists
        /// the step indexes already passed.
        /// </summary>
        private RoundMessage CreateInitHatRoundMessage(int picks, int currentFailCount, int currentStep, System.Collections.IEnumerable dimmedSteps)
        {
            var round1Information = new RoundMessage
            {
                Result = MessageResult.IncreaseRound,
                AllValues = System.Linq.Enumerable.Cast<object>(_steps),
                Picks = picks
            };

            round1Information.SetValue(MaxFailCountKey, _maxFailCount);
            round1Information.SetValue(SoundIdKey, currentFailCount);
            round1Information.SetValue(SelectedStepKey, currentStep);
            round1Information.SetValue(DimmedStepsKey, dimmedSteps);

            return round1Information;
        }

        /// <summary>
        /// A fresh hat round: all picks available, with InitialStep used as both the fail count and
        /// the current step.
        /// </summary>
        private RoundMessage CreateEmptyHatRoundMessage() => CreateInitHatRoundMessage(HatRoundMaxPicks, InitialStep, InitialStep, _emptyArray);

        /// <summary>
        /// Reads _failCount, so callers must set it first. FailIndexes lists 0 up to _failCount −
        /// 1, for example [0, 1] for two fails.
        /// </summary>
        private RoundMessage CreateRestoreMessage(System.Collections.IEnumerable selectedIds, IEnumerable<int> selectedValues)
        {
            var restoreResultMessage = new RoundMessage(MessageResult.RestoreGame);
            restoreResultMessage.SetValue(FailCountKey, _failCount);
            restoreResultMessage.SetValue(FailIndexesKey, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Range(0, _failCount)));

            restoreResultMessage.SetValue(SelectedIdsKey, selectedIds);
            restoreResultMessage.SetValue(SelectedValuesKey, selectedValues.Select(p => p > 0 ? RestoreDimWinState : RestoreDimLoseState));

            return restoreResultMessage;
        }

        /// <summary>
        /// CurrentStep reports the step before the increment and NextStep the step after it. For
        /// example, _currentStep 2 sends 2 and 3 and leaves 3.
        /// </summary>
        private RoundMessage CreateWinMessage(CommonResponse bonusMessage)
        {
            var win = new RoundMessage
            {
                Result = MessageResult.WinGame,
                SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
            };

            win.SetValue(CurrentStep, _currentStep++);
            win.SetValue(NextStepKey, _currentStep);
            win.SetValue(FailCountKey, _failCount);
            return win;
        }

        private RoundMessage CreateLoseMessage(CommonResponse bonusMessage)
        {
            var lose = new RoundMessage
            {
                Result = MessageResult.LoseGame,
                SelectionArgs = GetSelectionArgs(bonusMessage.userSelection)
            };

            // FailIndex is the fail count before this pick, or MaxFailIndex once the game is
            // closed. FailCount reports the value before the increment, and SoundId the value
            // after it, capped at 3. For example, _failCount 1 while still open sends 1, 1 and 2.
            lose.SetValue(FailIndexKey, GameState != BonusState.Closed ? _failCount : MaxFailIndex);
            lose.SetValue(FailCountKey, _failCount++);
            lose.SetValue(SoundIdKey, System.Math.Min(_failCount, 3));

            return lose;
        }

        /// <summary>
        /// Only zIcons entries that are string-to-object dictionaries are kept (OfType drops the
        /// rest); a positive "value" maps to dimmed_win, anything else to dimmed_lose.
        /// </summary>
        private RoundMessage CreateFinishMessage(CommonResponse bonusMessage)
        {
            var finish = new RoundMessage
            {
                Result = MessageResult.Finish,
                AllValues = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.OfType<Dictionary<string, object>>(bonusMessage.zIcons), p => System.Convert.ToInt32(p[FinishMessageValueKey]) > 0 ? DimWinState : DimLoseState))
            };

            // Reports the current fail count, then advances the counter.
            finish.SetValue(FailCountKey, _failCount++);
            return finish;
        }

        private RoundMessage CreateDancingPedroMessage()
        {
            return new RoundMessage(MessageResult.MascotDancing);
        }

        /// <summary>
        /// Extends the base finish message with a "win" or "lose" popup state, using the same
        /// IsWinner rule.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finishMessage = base.GetFinishMessage(response);
            finishMessage.SetValue(WinStateKey, IsWinner(response) ? FinalPopupWinState : FinalPopupLoseState);

            return finishMessage;
        }

        /// <summary>
        /// These round indexes are compared against MiniGameEngine.CurrentRoundIndex, so they must
        /// match the engine's round order.
        /// </summary>
        private const int IntroRoundIndex = 0;
        private const int HatRoundIndex = 1;
        private const int InitialStep = 0;
        private const int HatRoundMaxPicks = 15;
        private const int MaxFailIndex = 4;

        /// <summary>
        /// "NUMBER_OF_ROOM" and "FAILS" are also written as literals in RestoreConverter, so both
        /// places must change together.
        /// </summary>
        private const string IntroRoundUserSelectionKey = "NUMBER_OF_ROOM";
        private const string IntroRoundValuesKey = "FAILS";
        private const string MaxFailCountKey = "MaxFailCount";
        private const string SoundIdKey = "SoundId";
        private const string FailCountKey = "FailCount";
        private const string SelectedStepKey = "SelectedStep";
        private const string DimmedStepsKey = "DimmedSteps";
        private const string FailIndexesKey = "FailIndexes";
        private const string SelectedIdsKey = "SelectedIds";
        private const string SelectedValuesKey = "SelectedValues";
        private const string CurrentStep = "CurrentStep";
        private const string NextStepKey = "NextStep";
        private const string FailIndexKey = "FailIndex";
        private const string WinStateKey = "WinState";

        /// <summary>
        /// The static_ states are used when rebuilding picks on restore; the plain dimmed states
        /// are used in the live finish message.
        /// </summary>
        private const string RestoreDimWinState = "static_dimmed_win";
        private const string RestoreDimLoseState = "static_dimmed_lose";
        private const string DimWinState = "dimmed_win";
        private const string DimLoseState = "dimmed_lose";

        private const string FinalPopupWinState = "win";
        private const string FinalPopupLoseState = "lose";

        private const string FinishMessageValueKey = "value";
    }
}
