/*
 * Runs a two-stage pick game. In round 1 the player's choice among the server icons sets how many
 * gifts can be opened. In round 2 each pick goes to the server and comes back as a win message
 * while six gift boxes cycle on screen. InitializeStartMessage builds the box rotation, and
 * ConvertResponceToMessage and CreateRestoreMessages both take the pick count from the chosen
 * round-1 icon, live or from history. OnUserSelection blocks further picks until the server reply
 * reopens selection, and OnRoundReady, once the round-2 animation flag is set, shows boxes three
 * per cycle on a 400 ms cadence.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Autofac;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using NewMinigameEngine;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.API.Model.GameNRE;

#endregion

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame48 : MiniGameBase
    {
        /// <summary>
        /// Cleared when a round-2 pick is sent and set again when its server reply is converted, so
        /// only one pick is pending at a time.
        /// </summary>
        private bool _canSelect = true;
        private const int _showGifts = 3;
        private const int _totalGifts = 6;

        /// <summary>
        /// Picks left in round 2, set from the chosen round-1 icon and decremented before each
        /// round-2 result message is built.
        /// </summary>
        private int _picks;

        /// <summary>
        /// Boxes waiting to be shown, in display order; it starts as indices 0 to 5.
        /// </summary>
        private Queue<KeyValuePair<int, IRoundMessage>> _list;
        /// <summary>
        /// Boxes shown or picked in the current cycle; it is drained back onto the tail of _list
        /// after a cycle of three.
        /// </summary>
        private Queue<KeyValuePair<int, IRoundMessage>> _listQueue;

        /// <summary>
        /// Running count of round-2 picks, passed as the second SelectionEventArgs value to the
        /// base handler.
        /// </summary>
        private int _currentTotalPicks;
        /// <summary>
        /// Gate for the box rotation in OnRoundReady: set when FreespinsWin is sent for round 2 and
        /// cleared when the game closes.
        /// </summary>
        private bool _santaAnimationWasActivated;
        private int _renderedGifts;

        /// <summary>
        /// Start and restore both pass through here, so the two queues are rebuilt and only _list
        /// holds the six initial boxes.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = 1;
            _list = new Queue<KeyValuePair<int, IRoundMessage>>();
            _listQueue = new Queue<KeyValuePair<int, IRoundMessage>>();
            for (var i = 0; i < _totalGifts; i++)
            {
                _list.Enqueue(GetCicleBoxMessage(i));
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var message = new RoundMessage();
            InitializeStartMessage(message, bonusMessage);
            if (bonusMessage.bonus_step_history.Length == 0)
            {
                return new NextRoundMessage(0, message);
            }
            // The first history step is the round-1 choice, and its icon at the chosen index is
            // the number of gifts the player may open.
            var selection = bonusMessage.bonus_step_history.FirstOrDefault().userSelection;
            // With exactly one step, round 1 is finished but no gift is open yet: round 1 is
            // replayed with the saved icons, round 2 is queued with the full pick count, and play
            // resumes at round 1.
            if (bonusMessage.bonus_step_history.Length == 1)
            {
                var values = bonusMessage.bonus_step_history.FirstOrDefault().icons;

                _picks = bonusMessage.bonus_step_history[0].icons[selection];
                _currentTotalPicks = 0;
                var firstRoundMessage = GetFirstRoundMessage(selection, values.OfType<object>());
                firstRoundMessage.SetPicksManually = true;
                RestoreMessages.Add(firstRoundMessage);
                var nextMessage = new RoundMessage { Picks = _picks };
                nextMessage.SetValue("scene_type", "level2");
                RestoreMessages.Add(new NextRoundMessage(2, nextMessage));

                return new NextRoundMessage(1, message);
            }
            // With more steps, each step after the first is an opened gift. Example: an icon value
            // of 5 and four history steps give three shown gifts and two picks left.
            var totalGiftCount = _picks = bonusMessage.bonus_step_history[0].icons[selection];
            var showedGifts = bonusMessage.bonus_step_history.Count() - 1;

            message.Picks = totalGiftCount - showedGifts;
            _currentTotalPicks = showedGifts;
            _picks = message.Picks;
            message.TotalWin = (int) bonusMessage.bonus_step_history.Last().amount;

            // Play resumes inside round 2 with the "level2_static" scene, so the animation message
            // is replayed and the rotation gate is set here directly.
            var santaAnim = new RoundMessage { Result = MessageResult.FreespinsWin };
            _santaAnimationWasActivated = true;
            RestoreMessages.Add(santaAnim);
            message.SelectionArgs = new SelectionEventArgs(bonusMessage.bonus_step_history.Last().icons.First(),
                showedGifts);
            message.SetValue("scene_type", "level2_static");

            return new NextRoundMessage(2, message);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            if (MiniGameEngine.CurrentRoundIndex == 1)
            {
                // A selection outside the icons array is reported through _resultSource, and the
                // sequence ends without messages.
                if (response.userSelection >= response.icons.Length)
                {
                    _resultSource.SetException(new UnexpectedMiniGameResponseException(GameId,
                        "we get from server incorrect userSelection >= icons.Length", response));
                    yield break;
                }
                _picks = response.icons[response.userSelection];
                var firstRound = GetFirstRoundMessage(response.userSelection, response.icons.Cast<object>());
                yield return firstRound;
                
                // The round-1 reply yields three messages: the revealed icons, the move to round 2
                // with the pick count, and the FreespinsWin message that starts the box animation.
                var selectRound = new RoundMessage { Picks = _picks };
                selectRound.SetValue("scene_type", "level2");
                yield return new NextRoundMessage(2, selectRound);

                var santaAnim = new RoundMessage { Result = MessageResult.FreespinsWin };
                yield return santaAnim;
            }
            if (MiniGameEngine.CurrentRoundIndex == 2)
            {
                // The server reply for the pending pick reopens selection.
                _canSelect = true;
                var totalWin = (int)response.levelAmount;
                // _picks is decremented before the call, so the message carries the picks left
                // after this one: for example, 3 becomes 2.
                var nextRoundMessage = GetRoundMessage((int) response.amount, --_picks, totalWin, localSelection);
                nextRoundMessage.Result = MessageResult.PickComplete;
                nextRoundMessage.SelectionArgs = LastSelection;
                nextRoundMessage.SelectionArgs.RestoreDefaults = true;
                yield return nextRoundMessage;
                // The picked box is queued so that it rejoins the rotation at the next refill.
                _listQueue.Enqueue(GetCicleBoxMessage(LastSelection.Index));

                // After the last pick the rotation gate is cleared, and FreespinsStopped ends the
                // animation.
                if (GameState == BonusState.Closed)
                {
                    _santaAnimationWasActivated = false;
                    yield return new RoundMessage { Result = MessageResult.FreespinsStopped };
                    yield break;
                }
            }
        }

        private IRoundMessage GetFirstRoundMessage(int userSelection, IEnumerable<object> values)
        {
            return new RoundMessage
            {
                SelectionArgs = GetSelectionArgs(userSelection),
                Result = MessageResult.FreeSpinsAdded,
                AllValues = values
            };
        }

        /// <summary>
        /// Loading round 2 directly also sends the animation message and opens the rotation gate,
        /// as the restore path does.
        /// </summary>
        protected override void OnRoundLoaded(object sender, System.EventArgs e)
        {
            base.OnRoundLoaded(sender, e);
            if (MiniGameEngine.CurrentRoundIndex == 2)
            {
                MiniGameEngine.ProceedMessage(new RoundMessage { Result = MessageResult.FreespinsWin }, false);
                _santaAnimationWasActivated = true;
            }
        }

        /// <summary>
        /// The index serves as both the pair key and the "BoxIndex" value of the message that draws
        /// one box.
        /// </summary>
        private KeyValuePair<int, IRoundMessage> GetCicleBoxMessage(int index)
        {
            var message = new RoundMessage { Result = MessageResult.FreeSpinsAdded };
            message.SetValue("BoxIndex", index);
            return new KeyValuePair<int, IRoundMessage>(index, message);
        }

        /// <summary>
        /// Outside round 2, or once the game is closed, the selection goes to the base class
        /// unchanged.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            if (GameState == BonusState.Closed || MiniGameEngine.CurrentRoundIndex != 2)
            {
                base.OnUserSelection(sender, e);
                return;
            }
            // A second tap before the server answers is dropped here.
            if (MiniGameEngine.CurrentRoundIndex != 2 || !_canSelect)
            {
                return;
            }
            // RowSelected with "CURIND" is sent at once for on-screen feedback, and then base
            // sends the pick with the running pick count.
            _canSelect = false;
            _currentTotalPicks++;
            var message = new RoundMessage { Result = MessageResult.RowSelected, SelectionArgs = GetSelectionArgs(e.Index) };
            message.SetValue("CURIND", e.Index);

            MiniGameEngine.ProceedMessage(message, true);

            base.OnUserSelection(sender, new SelectionEventArgs(e.Index, _currentTotalPicks));
        }

        /// <summary>
        /// Each ready tick of round 2 with the gate open shows at most one box, and only if 400 ms
        /// have passed since the last one.
        /// </summary>
        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            if (MiniGameEngine.CurrentRoundIndex == 2 && _santaAnimationWasActivated)
            {
                var curTime = System.DateTime.Now;
                // Boxes are taken only while more than three wait. Example: from 0 to 5, three
                // ticks show 0, 1 and 2. The next tick sends FreespinsRoundComplete and, because
                // three were shown, moves 0, 1 and 2 back, so _list becomes 3, 4, 5, 0, 1, 2.
                if (_list.Count > 3 && _lastRenderTime.AddMilliseconds((int)_roudCycle.Milliseconds) < curTime)
                {
                    var mess = _list.Dequeue();
                    MiniGameEngine.ProceedMessage(mess.Value, false);

                    // A box already in _listQueue, such as a picked one, is not queued twice.
                    if (_listQueue.All(i => i.Key != mess.Key))
                        _listQueue.Enqueue(mess);
                    _renderedGifts++;

                    _lastRenderTime = curTime;
                    return;
                }
                else
                {
                    MiniGameEngine.ProceedMessage(new RoundMessage { Result = MessageResult.FreespinsRoundComplete }, false);
                }

                // The refill is reached only from the else branch, after a cycle has completed.
                if (_renderedGifts >= _showGifts)
                {
                    MoveMessagesInMainQueue();
                    _renderedGifts = 0;
                }
            }
        }

        /// <summary>
        /// Order is kept, so returned boxes come after the ones still waiting.
        /// </summary>
        private void MoveMessagesInMainQueue()
        {
            while (_listQueue.Count > 0)
            {
                _list.Enqueue(_listQueue.Dequeue());
            }
        }

        /// <summary>
        /// Minimum gap between two shown boxes; OnRoundReady adds its Milliseconds component, which
        /// is 400.
        /// </summary>
        private readonly System.TimeSpan _roudCycle = System.TimeSpan.FromMilliseconds(400);
        private System.DateTime _lastRenderTime = System.DateTime.Now;
    }
}
