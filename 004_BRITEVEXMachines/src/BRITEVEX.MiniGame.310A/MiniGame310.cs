/*
 * Runs a two-round pick bonus over twelve board items. Each server reply is turned into messages
 * for the engine. Round 0 only forwards the server's icons and moves play into round 1. In round
 * 1, ConvertResponceToMessage updates three shared fields with each pick: the opened indexes, the
 * count of jackpot items found and the scaled running total. GetCorrectWinAmount converts every
 * server amount into displayed units using a divisor cached on its first use. When the bonus
 * closes, the unpicked items are revealed. If exactly three jackpot items were found, they count
 * as wins added to the total; otherwise they are dimmed. CreateRestoreMessages either rebuilds the
 * shared fields from saved server values or starts fresh, and both paths return a move into round
 * 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame310 : MiniGameBase
    {
        #region Constants

        /// <summary>
        /// Keys under which values are stored on round messages through SetValue.
        /// </summary>
        private const string Item = "ITEM";
        private const string Items = "ITEMS";
        private const string Objects = "OBJECTS";
        private const string Amount = "AMOUNT";
        private const string State = "STATE";
        private const string ItmStates = "ITMSTATES";
        private const string ObjStates = "OBJSTATES";

        /// <summary>
        /// Item state strings written under ITMSTATES. The object_ variants mark items that held a
        /// jackpot value.
        /// </summary>
        private const string Win = "win";
        private const string ObjectWin = "object_win"; 
        private const string Lose = "lose";
        private const string Dimmed = "dimmed";
        private const string ObjectDimmed = "object_dimmed";

        /// <summary>
        /// Finding exactly this many jackpot items makes the finish state "win" and turns the
        /// closing reveal into extra wins.
        /// </summary>
        private const int ItemsToWin = 3;
        /// <summary>
        /// A jackpot value of 0 marks an ordinary item, and anything above it marks a jackpot item.
        /// The constant is also used as the zero starting total of round 1.
        /// </summary>
        private const int NoJackpotValue = 0;

        #endregion

        #region Fields

        /// <summary>
        /// Indexes already opened in round 1. OnUserSelection refuses repeats, and these indexes
        /// are left out of every reveal.
        /// </summary>
        private List<int> _selectedIndexes = new List<int>();
        private int _itemsCollected;
        /// <summary>
        /// Running total in displayed units, built from GetCorrectWinAmount results rather than
        /// copied from the server's total.
        /// </summary>
        private int _totalWin;
        private int _betMultiplier;
        /// <summary>
        /// Null until the first GetCorrectWinAmount or GetFormula call. After that it stays fixed
        /// at multiplier / bet multiplier, using integer division, for the rest of the game.
        /// </summary>
        private int? _iconCountMultiplier;

        /// <summary>
        /// The twelve board positions 0 to 11; the unpicked items are this set minus
        /// _selectedIndexes.
        /// </summary>
        private readonly int[] _allIndexes = Enumerable.Range(0, 12).ToArray();
        private const int WindowsRoundIndex = 0;
        private const int RosesRoundIndex = 1;

        #endregion

        #region MiniGameBase override

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Read before any amount is scaled, because GetCorrectWinAmount is passed this value.
            _betMultiplier = AdditionalParams.SpinResponse.Bet.MultiplierValue;
            // A bonusMaxLevel of zero or less falls back to a single pick.
            initMessage.Picks = bonusMessage.bonusMaxLevel > 0 ? bonusMessage.bonusMaxLevel : 1;
            initMessage.TotalWin = 0;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var initMessage = new RoundMessage();

            // Restores only when RESTORE_ICONS exists, is not null and holds at least one value;
            // any other case takes the fresh-start path.
            if (bonusMessage.additionalValues.ContainsKey("RESTORE_ICONS") && 
                bonusMessage.additionalValues["RESTORE_ICONS"] != null &&
                bonusMessage.GetAdditionalValues("RESTORE_ICONS").Any())
            {
                _betMultiplier = AdditionalParams.SpinResponse.Bet.MultiplierValue;
                var multiplier = bonusMessage.multiplayer;
                var totalBet = bonusMessage.totalbet;

                var states = bonusMessage.GetAdditionalValues("STATE_ITEMS");
                // Counting the STATE_ITEMS entries above zero rebuilds _itemsCollected; for
                // example [0, 2, 0, 1] gives 2, and the positive values 2 and 1 become object
                // indexes 1 and 0.
                var statesWithoutWinningOnLastRound = states.Where(j => j > NoJackpotValue).ToList();
                var values = bonusMessage.GetAdditionalValues("RESTORE_ICONS").Select(p => GetCorrectWinAmount(p, multiplier, _betMultiplier, totalBet));

                _selectedIndexes = bonusMessage.GetAdditionalValues("RESTORE_CHOISES");
                _itemsCollected = statesWithoutWinningOnLastRound.Count();
                _totalWin = GetCorrectWinAmount(bonusMessage.amount, multiplier, _betMultiplier, totalBet);
                var restoreMessage = new RoundMessage
                {
                    Picks = bonusMessage.bonusMaxLevel,               
                    Result = MessageResult.FinalOpenRule,
                    TotalWin = _totalWin
                };

                restoreMessage.SetValue(Items, _selectedIndexes);
                restoreMessage.SetValue(Amount, values);
                restoreMessage.SetValue(Objects, statesWithoutWinningOnLastRound.Select(GetJackpotObjectIndex));
                restoreMessage.SetValue(State, _itemsCollected);
                // Each saved state maps to "win" when it is 0 and to "object_win" otherwise,
                // keeping the saved order.
                restoreMessage.SetValue(ItmStates, states.Select(j => j == NoJackpotValue ? Win : ObjectWin));
                restoreMessage.SetValue(ObjStates, states.Select(j => j.ToString(CultureInfo.InvariantCulture)));

                RestoreMessages.Add(restoreMessage);
            }
            else
            {
                InitializeStartMessage(initMessage, bonusMessage);
            }

            // Round 1 is offered only the items not yet picked; on a fresh start _selectedIndexes
            // is empty, so all twelve are offered.
            initMessage.SetValue(Items, _allIndexes.Except(_selectedIndexes));

            return new NextRoundMessage(RosesRoundIndex, initMessage);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var message = base.GetFinishMessage(response);
            // Exactly ItemsToWin jackpot items gives "win"; any other count gives "lose".
            message.SetValue(State, _itemsCollected == ItemsToWin ? Win : Lose);

            return message;
        }

        protected override string GetFormula(CommonResponse response)
        {
            // Shares the cached divisor with GetCorrectWinAmount. With multiplier 6 and bet
            // multiplier 2, the divisor is 3 and the middle term is 6 / 3 = 2, so a scaled amount
            // of 37 reads "37 x 2 = " followed by the server's totalWin.
            _iconCountMultiplier = _iconCountMultiplier ?? response.multiplayer / _betMultiplier;
            return string.Format("{0} x {1} = {2}",
												 GetCorrectWinAmount(response.amount, response.multiplayer, _betMultiplier, response.totalbet).ToCommaSeparatedString(),
                         (response.multiplayer / _iconCountMultiplier).Value.ToCommaSeparatedString(),
                         response.totalWin.ToCommaSeparatedString());
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A repeated pick of an already opened item is dropped before it reaches the base
            // handling.
            if (_selectedIndexes.Contains(e.Index))
            {
                return;
            }

            base.OnUserSelection(sender, e);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {            
            var selection = bonusMessage.userSelection;

            // Round 0 yields only the icons and the switch to round 1; none of the pick fields
            // change.
            if (MiniGameEngine.CurrentRoundIndex == WindowsRoundIndex)
            {
                yield return CreateChoosePicksMessage(selection, bonusMessage.icons);

                yield return CreateRosesRoundMessage(bonusMessage.bonusMaxLevel);

                yield break;
            }

            // Recorded before the reveal below so that the current pick is excluded from the
            // unpicked items.
            _selectedIndexes.Add(selection);

            var jackpotValue = bonusMessage.jackpot;
            var picks = bonusMessage.bonusMaxLevel;
            var multiplier = bonusMessage.multiplayer;
            var totalBet = bonusMessage.totalbet;
            var correctWinAmount = GetCorrectWinAmount(bonusMessage.levelAmount, multiplier, _betMultiplier, totalBet);

            // Every pick adds its scaled levelAmount to the total, whether or not it holds a
            // jackpot.
            _totalWin += correctWinAmount;

            if (jackpotValue > NoJackpotValue)
            {
                _itemsCollected++;

                yield return CreateBigWinMessage(selection, correctWinAmount, _totalWin, picks, bonusMessage.jackpot);
            }
            else
            {
                yield return CreateWinMessage(selection, correctWinAmount, _totalWin, picks);
            }

            // Until the bonus state is Closed, only the pick's own message is sent.
            if (GameState != BonusState.Closed)
            {
                yield break;
            }

            var unPickedIndexes = _allIndexes.Except(_selectedIndexes).ToList();
            // Icons hold one amount per board position and are read by absolute index, so the list
            // has to cover every unpicked index.
            var unPickedAmounts = bonusMessage.icons.ToList();

            // With all jackpot items found, each unpicked amount is added to the total and shown
            // as a win, between the LosePlayerEffect start and complete messages.
            if (_itemsCollected == ItemsToWin)
            {
                yield return new RoundMessage(MessageResult.LosePlayerEffect);
                foreach (var unPickedIndex in unPickedIndexes)
                {
                    var unPickedAmount = GetCorrectWinAmount(unPickedAmounts[unPickedIndex], multiplier, _betMultiplier, totalBet);

                    _totalWin += unPickedAmount;

                    yield return CreateWinMessage(unPickedIndex, unPickedAmount, _totalWin, picks);
                }

                yield return new RoundMessage(MessageResult.LosePlayerEffectComplete);

                yield break;
            }

            // Otherwise the unpicked items are revealed dimmed, carrying their scaled amounts and
            // the jackpot values read from bonusMessage.values by the same index.
            var unPickedPoints = new List<int>(unPickedIndexes.Count);
            var unPickedJackpots = new List<int>(unPickedIndexes.Count);

            foreach (var unPickedIndex in unPickedIndexes)
            {
                unPickedPoints.Add(GetCorrectWinAmount(unPickedAmounts[unPickedIndex], multiplier, _betMultiplier, totalBet));
                unPickedJackpots.Add(bonusMessage.values[unPickedIndex]);
            }

            yield return CreateDimMessage(unPickedIndexes, unPickedPoints, unPickedJackpots);
        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Round 0 message: the raw icons are stored under AMOUNT without scaling.
        /// </summary>
        private RoundMessage CreateChoosePicksMessage(int selection, IEnumerable picks)
        {
            var message = new RoundMessage(MessageResult.GreenSpinActivated)
            {
                SelectionArgs = GetSelectionArgs(selection),
            };

            message.SetValue(Amount, picks);

            return message;
        }

        private RoundMessage CreateWinMessage(int selection, int amount, int totalWin, int picks)
        {
            var message = new RoundMessage(MessageResult.GreenSpinActivated)
            {
                SelectionArgs = GetSelectionArgs(selection),
                Picks = picks,
                TotalWin = totalWin
            };

            message.SetValue(Amount, amount);

            return message;
        }
        
        /// <summary>
        /// Jackpot pick: ITEM gets the jackpot value as text, ITEMS the count found so far (already
        /// raised by the caller) and STATE the object index, so a value of 3 gives 2.
        /// </summary>
        private RoundMessage CreateBigWinMessage(int selection, int amount, int totalWin, int picks, int jackpotValue)
        {
            var message = new RoundMessage(MessageResult.LightBulbBonus)
            {
                SelectionArgs = GetSelectionArgs(selection),
                Picks = picks,
                TotalWin = totalWin
            };

            message.SetValue(Amount, amount);
            message.SetValue(Item, jackpotValue.ToString(CultureInfo.InvariantCulture));
            message.SetValue(Items, _itemsCollected);
            message.SetValue(State, GetJackpotObjectIndex(jackpotValue));

            return message;
        }

        /// <summary>
        /// TotalWin reuses NoJackpotValue as a plain zero, and every index is offered for picking.
        /// </summary>
        private NextRoundMessage CreateRosesRoundMessage(int picks)
        {
            var roundMessage = new RoundMessage { Picks = picks, TotalWin = NoJackpotValue };

            roundMessage.SetValue(Items, _allIndexes);

            return new NextRoundMessage(RosesRoundIndex, roundMessage);
        }

        private static RoundMessage CreateDimMessage(IEnumerable<int> unPickedIds,
                                                     IEnumerable<int> unPickedPoints,
                                                     IEnumerable<int> unPickedJackpots)
        {
            var message = new RoundMessage(MessageResult.RevealUnselected);
            // Materialised once because the jackpot values are enumerated twice below.
            var jackpots = unPickedJackpots.ToList();

            message.SetValue(Items, unPickedIds);
            message.SetValue(Amount, unPickedPoints);
            message.SetValue(ObjStates, jackpots.Select(j => j.ToString(CultureInfo.InvariantCulture)));
            message.SetValue(ItmStates, jackpots.Select(j => j > NoJackpotValue ? ObjectDimmed : Dimmed));

            return message;
        }

        /// <summary>
        /// Computes amount / (multiplier / cached divisor) × totalBet and truncates the result.
        /// Example: multiplier 6 and bet multiplier 2 cache a divisor of 3; then amount 50 and
        /// totalBet 1.5 give 50 / 2 × 1.5 = 37.5, returned as 37. Because the divisor is cached on
        /// the first call, later calls reuse it even when their multiplier or betMultiplier differ.
        /// </summary>
        private int GetCorrectWinAmount(double amount, int multiplier, int betMultiplier, double totalBet)
        {
            _iconCountMultiplier = _iconCountMultiplier ?? multiplier / betMultiplier;

            var amountMultipliedByValues = amount / (multiplier / _iconCountMultiplier);

            var serverWinAmount = (int)(amountMultipliedByValues * totalBet);

            return serverWinAmount;
        }

        /// <summary>
        /// Shifts a jackpot value down by one to an object index: 1 gives 0 and 3 gives 2.
        /// </summary>
        private static int GetJackpotObjectIndex(int jackpotValue)
        {
            return jackpotValue - 1;
        }

        #endregion
    }
} 
