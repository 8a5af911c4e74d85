/*
 * Runs a two-round picking minigame on top of MiniGameBase: the round 0 pick adds the picked
 * icon's value to the allowed fail budget, and each round 1 pick is counted as a heart or a fail
 * from the server response. ConvertResponceToMessage dispatches on the engine's current round
 * index to GetInitMessage or GetValidMessage. These yield message sequences and update the shared
 * counters _maxFailCnt, _curFailCnt and _heartsSelected, along with the win and lose index lists.
 * CreateRestoreMessages rebuilds the same state from the step history when a session resumes.
 * GetFinishMessage then reads the counters to report the outcome.
 */
using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames
{
	// Heaven and Hell picking minigame
	// round 0: the selected item sets the allowed fail count
	// round 1: heart selection, counts fails and wins until the game is closed
	internal class MiniGame261 : MiniGameBase
    {
        #region formatters

        // request parameters and settings wrappers 
        private string ArgumentMerger(int first, int second)
        {
            // Packs max fails then current fails into one value, e.g. first 3 and second 1 gives
            // "3_1".
            return $"{first}_{second}";
        }

        #endregion formatters

        const int STARTING_FAILS = 0;
        const int TOTAL_ROUNDS = 3;

		// current fails count, max fail count
		int _curFailCnt;
		int _maxFailCnt;
		/// <summary>
		/// Sent to the client as STEPS_AMOUNT; InitializeStartMessage and CreateRestoreMessages
		/// replace it with the server's values.
		/// </summary>
		int[] _stepsToHeaven = new int[10];
		
		/// <summary>
		/// Local indices already resolved as fails and as wins; the final reveal skips both.
		/// </summary>
		List <int> _loseInd = new List<int>();
		List <int> _winInd = new List<int>();

		int _heartsSelected = 0;

		// animates the init selection, then starts the heart selection round
		private IEnumerable<IMessageCore> GetInitMessage(int localSelection, List<int> icons)
		{
			var result = new RoundMessage { Result = MessageResult.Animate, SelectedValue = localSelection, SelectionArgs = GetSelectionArgs(localSelection), AllValues = icons.Cast<object>()};
			// Because this is an iterator, the addition runs only when the sequence is enumerated.
			// Example: icons {2,3,5} with localSelection 1 adds 3 to the budget.
			_maxFailCnt += icons[localSelection];
			yield return result;
			// Opens round 1 with 15 picks and sends the counters and the index range 0..9.
			var nextRound = new RoundMessage { Picks = 15, Result = MessageResult.FullInfo };
			nextRound.SetValue("FailCount", ArgumentMerger(_maxFailCnt, _curFailCnt));
			nextRound.SetValue("i", Enumerable.Range(0, 10).ToArray());
			nextRound.SetValue("STEPS_AMOUNT", _stepsToHeaven);
			nextRound.SetValue("FAILNUM", _maxFailCnt);
			yield return new NextRoundMessage(1, nextRound);
		}

		// angle in degrees from the source object to the target object
		private static int AngleToTarget(SceneObject source, SceneObject target)
		{
			// Y is negated before the angle is taken. Example: source (0,0) and target (10,-10)
			// give a=(10,10), so atan(1)=π/4 and the result is -45.
			var a = new Vector2D(target.Model.WorldPosition.X - source.Model.WorldPosition.X,
				-(target.Model.WorldPosition.Y - source.Model.WorldPosition.Y));

			var ang = Math.Atan(a.Y / a.X);
			// Atan only covers -90..90 degrees, so a negative X adds π. Example: target (-10,0)
			// gives π and the result is -180.
			var angle =  a.X >= 0 ? ang : Math.PI + ang;

			return -Convert.ToInt32((180 * angle) / Math.PI);
		}

		// while the game is open returns the selection outcome;
		// on the closing selection returns its outcome and then the remaining icons
		private IEnumerable<IMessageCore> GetValidMessage(CommonResponse response, int localSelection)
		{
			// Scene ids are built from the raw userSelection, and the target holder from the fail
			// count before this pick changes it.
			var selection = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>((FastString)string.Format("item{0}", response.userSelection));
			var targetHolder = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>((FastString)string.Format("targetHolder_{0}", _curFailCnt));

			int angle = AngleToTarget(selection, targetHolder);

			if (GameState != BonusState.Closed)
			{
				// While the game is open, only the first icon decides: a value above zero is a
				// heart (Animate), and zero or below is a fail.
				var result = new RoundMessage { Picks = 15, Result = response.icons[0] > 0 ? MessageResult.Animate : MessageResult.Fail, SelectionArgs = GetSelectionArgs(localSelection) };

				if(result.Result == MessageResult.Fail)
				{
					_loseInd.Add(localSelection);
				}
				else
				{
					_winInd.Add(localSelection);
				}

				_heartsSelected += result.Result == MessageResult.Animate ? 1 : 0;
				// The fail count rises only on a non-Animate result, and this happens before
				// FailCount is written.
				_curFailCnt = result.Result != MessageResult.Animate ? ++_curFailCnt : _curFailCnt;
				result.SetValue("FailCount", ArgumentMerger(_maxFailCnt, _curFailCnt));
				result.SetValue("WINNUM", _heartsSelected);
				result.SetValue("FAILNUM", _maxFailCnt);
				result.SetValue("Angle", angle);

				yield return result;

			}
			else
			{
				// win or lose on last selection, animate then complete
				var result = new RoundMessage { SelectionArgs = GetSelectionArgs(localSelection) };
				// On the closing pick the icon at localSelection decides instead: zero is a fail
				// and any other value animates.
				result.Result = response.icons[localSelection] == 0 ? MessageResult.Fail : MessageResult.Animate;
				_curFailCnt = result.Result != MessageResult.Animate ? ++_curFailCnt : _curFailCnt;
				_heartsSelected += result.Result == MessageResult.Animate ? 1 : 0;
				result.SetValue("FailCount", ArgumentMerger(_maxFailCnt, _curFailCnt));
				result.SetValue("WINNUM", _heartsSelected);
				result.SetValue("FAILNUM", _maxFailCnt);
				result.SetValue("Angle", angle);

				if (result.Result == MessageResult.Fail)
				{
					_loseInd.Add(localSelection);
				}
				yield return result;

				// The reveal lists every index not yet picked, split on a zero icon value.
				// Example: icons {0,1,1,0} with lose {0} and win {2} gives LOSEICONS {3} and
				// WINICONS {1}.
				var fMsg = new RoundMessage{ Result = MessageResult.Reveal };
				var loseIcons = new List<int>();
				var winIcons = new List<int>();
				for (int i = 0; i < response.icons.Length; i++)
				{
					if (!_loseInd.Contains(i) && !_winInd.Contains(i))
					{
						((response.icons[i] == 0) ? loseIcons : winIcons).Add(i);
					}
				}
				fMsg.SetValue("LOSEICONS", loseIcons);
				fMsg.SetValue("WINICONS", winIcons);
				yield return fMsg;
			}
		}

		// finish message reports the win or lose event
		protected override IRoundMessage GetFinishMessage(CommonResponse response)
		{
			var finishMessage = base.GetFinishMessage(response);
			// Reports "lose" only when the fail count equals the budget exactly; any other count
			// reports "win".
			finishMessage.SetValue("EVENTID", _curFailCnt == _maxFailCnt ? "lose" : "win");
			return finishMessage;
		}



		// initialize base class message with round specific parameters
		protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
		{
			// values must hold an int[], or the cast throws.
			_stepsToHeaven = (int[])bonusMessage.values;
			// Round 0 allows a single pick.
			initMessage.Picks = 1;
			base.InitializeStartMessage(initMessage, bonusMessage);
		}
		// generate restore message messages!
		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			// The first history entry is the round 0 pick, and its userSelection indexes that
			// entry's icons.
			int reelOfInitMessage = bonusMessage.bonus_step_history[0].userSelection;
			// Entries with exactly one icon are treated as round 1 picks.
			var validMessage = bonusMessage.bonus_step_history.Select(x=>x).Where(x=>x.icons.Length==1).ToArray();

			_stepsToHeaven =(int[])bonusMessage.values;

			// If only the init step is recorded, GetInitMessage is replayed into RestoreMessages,
			// which also applies the budget because the loop enumerates it. The game then resumes
			// at round 0.
			if (bonusMessage.bonus_step_history.Length == 1)
			{
				foreach (IMessageCore restoreMessage in GetInitMessage(reelOfInitMessage, bonusMessage.bonus_step_history[0].icons.ToList())) 
				{
					RestoreMessages.Add(restoreMessage);
				}
				var roundMessage = new RoundMessage();
				InitializeStartMessage(roundMessage, bonusMessage);
				return new NextRoundMessage(0, roundMessage);
			}
			// On this path GetInitMessage is not replayed, so the budget is added here.
			_maxFailCnt += bonusMessage.bonus_step_history[0].icons[reelOfInitMessage];
			var finalTurn = new RoundMessage { Result = MessageResult.Win, Picks = 15 };
			
			var selections = new List<int>();
			var finalTurnSelections = new List<int>();

			foreach (var val in validMessage)
			{
				// An icon value of 1 counts as a heart; any other value counts as a fail.
				if (val.icons[0] == 1)
				{
					selections.Add(val.userSelection);
				}
				else
				{
					finalTurnSelections.Add(val.userSelection);
				}
			}
			
			_winInd = selections;
			_loseInd = finalTurnSelections;
			
			finalTurn.SetValue("WINNERS", selections);
			finalTurn.SetValue("LOOSERS", finalTurnSelections);
			// Counters are rebuilt from the list sizes. Example: picks with icons {1},{0},{1} give
			// _heartsSelected 2, _curFailCnt 1 and CURRENT_STEP "step_2".
			_curFailCnt = finalTurnSelections.Count;
			_heartsSelected = selections.Count;
			finalTurn.SetValue("i", Enumerable.Range(0, 10).ToArray());
			finalTurn.SetValue("FailCount", ArgumentMerger(_maxFailCnt, _curFailCnt));
			finalTurn.SetValue("FAILNUM", _maxFailCnt);
			finalTurn.SetValue("CURRENT_STEP", _heartsSelected > 0 ? $"step_{_heartsSelected}" : "default");
			finalTurn.SetValue("STEPS_AMOUNT", _stepsToHeaven);
			
			RestoreMessages.Add(finalTurn);
			

			var endState = new RoundMessage { Result = MessageResult.FullInfo };
			endState.SetValue("i", Enumerable.Range(0, 9).ToArray());
			endState.SetValue("STEPS_AMOUNT", _stepsToHeaven = bonusMessage.values);
			endState.SetValue("FailCount", ArgumentMerger(_maxFailCnt, _curFailCnt));
			endState.SetValue("FAILNUM", _maxFailCnt);
			// Resumes play in round 1.
			return new NextRoundMessage(1, endState);
		}

		// convert response into states and return enumeration of minigame  event messages
		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
		{
			// Only rounds 0 and 1 exist here; any other index throws NotSupportedException.
			switch (MiniGameEngine.CurrentRoundIndex)
			{
				case 0:
					return GetInitMessage(localSelection, response.icons.ToList());
				case 1:
					return GetValidMessage(response, localSelection);
				default:
					throw new NotSupportedException();
			}
		}
		// on init step the selection must be inside the response icons
		protected override bool ValidateResponse(CommonResponse response, int localSelection, out string errorMessage)
		{
			// In round 0 the pick must index into the response icons. Otherwise the base class
			// validation decides.
			if (MiniGameEngine.CurrentRoundIndex == 0 && response.icons.Length <= localSelection)
			{
				errorMessage = string.Format("Local selection index {0} is out of response icons count",
					localSelection);
				return false;
			}
			return base.ValidateResponse(response, localSelection, out errorMessage);
		}

	}
}
