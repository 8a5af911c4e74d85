/*
 * Runs the scatter variant of game 256 as a walk along a track of positions with a limited number
 * of picks. The constructor builds the start round from the response values. When a step history
 * is present it prepares a restore instead: it keeps the last step, sets the shown selection and
 * recounts the remaining picks. Each user selection spends a pick. Each converted response moves
 * the marker one position at a time up to the server's target, may grant an extra pick, and then
 * either continues or ends with a finish message. Picks, position and the recovered step are
 * shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    class ScatterMiniGame256 : ISubGame256
    {
        public INextRoundMessage StartMessage { get; private set;  }

        public void SetFinishMessage(IRoundMessage response)
        {
        }

        const string POSITION = "position";
        /// <summary>
        /// Starts at three and is changed by the constructor's history recount, by each user
        /// selection and by each extra pick.
        /// </summary>
        int _availablePicks = 3;
        /// <summary>
        /// During the restore recount, a step landing on one of these positions spends no pick,
        /// unless it is the last step.
        /// </summary>
        readonly int[] _winPickPositions = { 6, 13 };
        /// <summary>
        /// -1 means before the first position, so the first increment lands on 0.
        /// </summary>
        int _currentPosition = -1;
        private readonly IMiniGame _miniGameEngine;
        /// <summary>
        /// Set only in the restore case and cleared once it has been replayed in OnRoundReady;
        /// while it is set, conversion skips the selection message.
        /// </summary>
        CommonResponse _lastRecoveredStep;

	    public IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, IRoundMessage roundMessage)
		{
            // The selection message is produced only for live steps, because during restore the
            // constructor has already set the selection.
            if (_lastRecoveredStep == null)
            {
                int selection = bonusMessage.icons[0];
                if (selection == 0)
                {
                    selection++; // for animation plays well
                }
                yield return new RoundMessage {SelectedValue = selection};
            }

            // _availablePicks updating on previous step
            int targetPosition = Convert.ToInt32(bonusMessage.zIcons[0]);

	        while (_currentPosition + 1 < targetPosition)
	        {
                var stepMessage = new RoundMessage(MessageResult.SubgameRoundResult);
                stepMessage.SetValue(POSITION, ++_currentPosition);
                yield return stepMessage;
	        }

            var positionMessage = new RoundMessage(MessageResult.JackPotWin);
            positionMessage.SetValue(POSITION, ++_currentPosition);
            yield return positionMessage;

            // A level amount of -1 grants an extra pick, and the message reports the new pick
            // count and the current position.
            if ((int)bonusMessage.levelAmount == -1)
            {
                yield return new RoundMessage(MessageResult.SubgameExtraPick)
                {
                    Picks = ++_availablePicks,
                    SelectedValue = _currentPosition
                };
            }
			
			// If picks remain, a MiniGameRestore message continues the game; with none left, the
			// finish message shows the coins animation only when the amount equals the last start
			// value.
			if (_availablePicks > 0)
			{
                yield return new RoundMessage(MessageResult.MiniGameRestore);
			}
			else
			{
                var finishMessage = new RoundMessage(BaseMessage.SubgameMiniMessage);
                finishMessage.SetValue("CoinsAnimation", _maxValue == (int)bonusMessage.amount ? "show" : "default");
                yield return finishMessage;
			}
		}

        public void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Picks is decremented before the message is built, so the message carries the count
            // after this pick: 3 becomes 2.
            _miniGameEngine.ProceedMessage(new RoundMessage(MessageResult.BonusRoundResult) { Picks = --_availablePicks }, false);
        }

        public void OnRoundReady(RoundReadyEventArgs e)
        {
            // Only Pass results act: a pending restore step is replayed through the normal
            // conversion; otherwise a background animation is requested.
            if (e.RoundContext.Result == MessageResult.Pass)
            {
                if (_lastRecoveredStep != null)
                {
                    foreach (var message in ConvertResponceToMessage(_lastRecoveredStep, new RoundMessage()))
                    {
                        _miniGameEngine.ProceedMessage(message, false);
                    }
                    // Cleared so that later conversions emit the selection message again.
                    _lastRecoveredStep = null;
                }
                else
                {
                    _miniGameEngine.ProceedMessage(new RoundMessage(MessageResult.SubgameBackgroundAnimation), false);
                }
            }
        }

        public void OnRoundLoaded(object sender, EventArgs e)
        {

        }

        private readonly int _maxValue;
		
        public ScatterMiniGame256(IMiniGame miniGameEngine, CommonResponse response)
        {
            _miniGameEngine = miniGameEngine;
            // init engine
            var rm = new RoundMessage();
            var list = response.values.Cast<object>().ToList();

            rm.AllValues = list;
            // The last start value is kept as the maximum for the coins-animation check at the
            // finish.
            _maxValue = Convert.ToInt32(list.Last());

            // Indexes 0 to n-1, one for each value, so five values give {0, 1, 2, 3, 4}.
            var indexList = new List<int>();
            for (var i = 0; i < list.Count; i++)
            {
                indexList.Add(i);
            }
            rm.SetValue("valueIndexes", indexList);

            // Restore case
            if (response.bonus_step_history != null && response.bonus_step_history.Length > 0)
            {
                _lastRecoveredStep = response.bonus_step_history.Last();
                // Zero is raised to 1, the same way live conversion does.
                int lastSelectedValue = Convert.ToInt32(_lastRecoveredStep.icons[0]);
                if (lastSelectedValue == 0)
                {
                    lastSelectedValue++;
                }
                rm.SelectedValue = lastSelectedValue;

                // if after 2 wips player get 3 win
                for (int i = 0; i < response.bonus_step_history.Length; i++)
                {
                    // A step costs a pick unless its position is 6 or 13, and the last step always
                    // costs one; positions {2, 6, 9} cost two picks, leaving 3 - 2 = 1.
                    if (!_winPickPositions.Contains(Convert.ToInt32(response.bonus_step_history[i].zIcons[0])) 
                        || i + 1 == response.bonus_step_history.Length)
                    {
                        _availablePicks--;
                    }
                }
               
                // A restore starts at round 1 and is flagged as a restore.
                StartMessage = new NextRoundMessage(1, rm) { IsRestore = true };
            }
            else
            {
                //Spin initial selected pick
                rm.SelectedValue = new Random().Next(1, 7);
                // A fresh game starts at round 0; the initial selection above is a random value
                // from 1 to 6, because the upper bound of Next is exclusive.
                StartMessage = new NextRoundMessage(0, rm);
            }
            // Set after both branches so that the restore recount is included.
            rm.Picks = _availablePicks;
        }
    }
}
