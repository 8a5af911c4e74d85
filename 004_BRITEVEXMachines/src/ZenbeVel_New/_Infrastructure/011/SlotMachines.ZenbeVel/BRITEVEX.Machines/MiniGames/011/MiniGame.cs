/*
 * Runs a pick game of up to 18 picks, where each pick reveals an amount that is shown as text and
 * as its index in the bonus message's value list. Picked indices go into _pressedButtons so that
 * OnUserSelection drops repeated selections. InitializeStartMessage or CreateRestoreMessages must
 * fill that list and the value list before any selection arrives. A response with more than one
 * blink entry marks the step as a bonus win and picks a sound id by the list's size. Restoring
 * rebuilds the selected buttons, amounts and blinking cells from the step history.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame11 : MiniGameBase
    {
        private const int MaxPicks = 18;
        /// <summary>
        /// Values from the bonus message; an amount's position here becomes its IconIndex, and
        /// IndexOf gives -1 when the amount is not in the list.
        /// </summary>
        private List<int> _winAmounts;
        private List<int> _pressedButtons;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = MaxPicks;
            _pressedButtons = new List<int>();
            base.InitializeStartMessage(initMessage, bonusMessage);
            _winAmounts = new List<int>(bonusMessage.values);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var history = bonusMessage.bonus_step_history ?? new CommonResponse[0];
            _pressedButtons = history.Select(s => (int)s.userSelection).ToList();
            _winAmounts = new List<int>(bonusMessage.values);

            RoundMessage restoreMessage = new RoundMessage();
            restoreMessage.Result = MessageResult.ShowInitialState;
            // Remaining picks drop by one per history step, so 5 steps leave 13.
            restoreMessage.Picks = MaxPicks - history.Length;
            restoreMessage.SetValue("SelectedIdList", history.Select(p => string.Format("btn_{0}", (int)p.userSelection)).ToList());
            restoreMessage.SetValue("SelectedIdIconIndexList", history.Select(p => _winAmounts.IndexOf((int)p.amount)).ToList());
            restoreMessage.SetValue("SelectedIdIconTextList", history.Select(p => (int)p.amount).ToList());

            // Only steps with more than one icon add blinking cells, and all of them are flattened
            // into one list.
            var blinkList = history.Where(p => p.icons.Length > 1)
                                          .SelectMany(p => p.icons)
                                          .ToList();

            //mark cells, which are in blink state 
            restoreMessage.SetValue("SelectedIdBlinkList", blinkList);
            restoreMessage.SetValue("SoundEventId", GetBlinkStateName(blinkList));

            RestoreMessages.Add(restoreMessage);  
            
            return new NextRoundMessage(1, new RoundMessage());
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // Recorded when the sequence is enumerated, before the result is built, so a later
            // repeat of this index is ignored.
            _pressedButtons.Add(localSelection);

            var roundResult = new RoundMessage
            {
                SelectionArgs = GetSelectionArgs(localSelection)
            };
            roundResult.SetValue("IconIndex", _winAmounts.IndexOf((int)response.amount));
            roundResult.SetValue("IconText", response.amount);
            AppendBlinkingStateInfo(response, roundResult);

            yield return roundResult;

            if (GameState == BonusState.Closed)
                yield return new RoundMessage { Result = MessageResult.ReturnWin };
        }

        private void AppendBlinkingStateInfo(CommonResponse response, RoundMessage message)
        {
            // In case we have last step, we need to show the latest selection
            int[] blinkingList = GameState != BonusState.Closed 
                ? response.icons
                : response.icons.Select((c, i) => new { icon = c, index = i }).Where(x => x.icon == (int)response.amount).Select(x => x.index).ToArray();

            // While the game is open the blink list is the raw icons; on the closing step it holds
            // the indices of icons equal to the amount, e.g. icons [5,20,20] with amount 20 give
            // [1,2].
            message.SetValue("BlinkList", blinkingList);
            
            message.SetValue("BlinkEventId", GetBlinkStateName(blinkingList));

            if (blinkingList.Length > 1)
            {
                message.Result = MessageResult.ReturnBonusWin;
                message.SetValue("SoundEventId", GetBlinkStateName(blinkingList));
            }
        }
    
        /// <summary>
        /// A count of 0 or 1 gives "default", 2 gives "yellow", and 3 or more gives "green".
        /// </summary>
        private string GetBlinkStateName(ICollection<int> list)
        {
            if (list.Count <= 1)
                return "default";

            if (list.Count == 2)
                return "yellow";

            return "green";
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // We need to prevent multiple button clicks(in case we have auto-play), as this has messed the logic.
            if (_pressedButtons.Contains(e.Index))
                return;

            base.OnUserSelection(sender, e);
        }
    }
}
