/*
 * Runs a two-round pick game: round 1 takes picks until they run out or a pick yields a big win,
 * which opens round 2 with a single pick. InitializeStartMessage rebuilds the shared fields (picks
 * left, round index, selected indexes, big-win flag) from the bonus step history when a session is
 * restored. ConvertResponceToMessage updates the same fields on each server response and yields
 * the messages for the pick, the end of a round and any switch to round 2. The selection filter,
 * round hooks and finish popup all read those fields to block repeat picks, clear picks for round
 * 2 and place the gnome.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame41 : MiniGameBase
    {
        /// <summary>
        /// Tolerance used by IsBigWin, so a level amount within 0.000001 of zero counts as a big
        /// win.
        /// </summary>
        private const double Precision = 0.000001;
        /// <summary>
        /// Keys for values set on round messages; the lowercase constants after POPUPSTATE are the
        /// state values stored under those keys.
        /// </summary>
        private const string TotalWin = "TOTALWIN";
        private const string PicksLeft = "PICKSLEFT";
        private const string DimStates = "DIMSTATES";
        private const string SelectedItems = "SELECTEDITEMS";
        private const string SelectedPoints = "SELECTEDPOINTS";
        private const string SelectedStates = "SELECTEDSTATES";
        private const string GnomeState = "GNOMESTATE";
        private const string WinState = "WINSTATE";
        private const string PointsWin = "POINTSWIN";
        private const string AllPoints = "ALLPOINTS";
        private const string AllItems = "ALLITEMS";
        private const string PopupState = "POPUPSTATE";
        private const string SoundState = "SOUNDSTATE";
        private const string Dim0 = "dim_0";
        private const string Dim1 = "dim_1";
        private const string BigWin = "big_win";
        private const string Win = "win";
        private const string Show = "show";
        private const string Default = "default";
        private const string Round2 = "2_round";
        private const string Round1 = "1_round";
        private const string GnomAppear = "gnom_appear";
        /// <summary>
        /// Format for scene item ids, filled with a pick index: index 3 gives "item_3".
        /// </summary>
        private const string Item = "item_{0}";

        /// <summary>
        /// Kept only when a restored round 1 already holds a big win, so OnRoundLoaded can find
        /// which item the gnome belongs on.
        /// </summary>
        private BRITEVEX.Shared.API.Model.GameNRE.CommonResponse _restoreMessage;
        /// <summary>
        /// Indexes already picked in the current round; OnUserSelection rejects any index found
        /// here.
        /// </summary>
        private System.Collections.Generic.List<int> _selectedIndexes = new System.Collections.Generic.List<int>();
        private int _picksLeft;
        private int _roundIndex;
        private bool _wasBigWin;

        /// <summary>
        /// Restored picks left are values[0] minus the history count: values[0] = 3 with 3 steps,
        /// one a big win, gives 0 picks and round 2, where picks are then reset to 1. With 1 step
        /// and no big win it stays in round 1 with 2 picks.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            bool hasHistory = bonusMessage.bonus_step_history != null && bonusMessage.bonus_step_history.Any();

            _wasBigWin = hasHistory && bonusMessage.bonus_step_history.Any(c => IsBigWin(c.levelAmount));

            _picksLeft = hasHistory ? (bonusMessage.values[0] - bonusMessage.bonus_step_history.Count()) : bonusMessage.values[0];
            if (_picksLeft == 0 && _wasBigWin)
            {
                _roundIndex = 2;
            }
            else
            {
                _roundIndex = 1;
            }

            initMessage.Picks = 12;
            initMessage.SetValue(TotalWin, hasHistory ? bonusMessage.bonus_step_history.Last().amount : 0);
            initMessage.SetValue(PicksLeft, _picksLeft);

            if (_roundIndex == 1)
            {
                _selectedIndexes = hasHistory ? bonusMessage.bonus_step_history.Select(s => s.userSelection).ToList() : new List<int>();
                // big_win only when the history holds exactly one step and that step is a big win;
                // win for any other history; default with no history.
                initMessage.SetValue(SoundState, hasHistory ? bonusMessage.bonus_step_history.Count() == 1 && IsBigWin(bonusMessage.bonus_step_history.First().levelAmount) ? BigWin : Win : Default);
                initMessage.SetValue(SelectedItems, _selectedIndexes);
                // With no history this passes the empty selected list, so the points and states
                // values are empty too.
                initMessage.SetValue(SelectedPoints, hasHistory ? bonusMessage.bonus_step_history.Select(s => (int)s.levelAmount) : _selectedIndexes);
                initMessage.SetValue(SelectedStates, hasHistory ? bonusMessage.bonus_step_history.Select(s => IsBigWin(s.levelAmount) ? BigWin : Win) :
                    _selectedIndexes.Select(s => s.ToString(CultureInfo.InvariantCulture)));

                initMessage.SetValue(GnomeState, _wasBigWin ? Show : Default);
                if (_wasBigWin)
                {
                    _restoreMessage = bonusMessage;
                }
            }
            else
            {
                _picksLeft = 1;
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var message = new RoundMessage();
            InitializeStartMessage(message, bonusMessage);
            return new NextRoundMessage(_roundIndex, message);

        }

        /// <summary>
        /// This is an iterator, so the field updates and SetValue calls after each yield run only
        /// when the caller resumes enumeration; the yielded message is already handed out and is
        /// filled in afterwards.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            double levelAmount = bonusMessage.levelAmount;
            int userSelection = bonusMessage.userSelection;

            RoundMessage roundMessage;
            yield return roundMessage = new RoundMessage
                                            {
                                                SelectionArgs =
                                                    GetSelectionArgs(userSelection)
                                            };

            _picksLeft--;
            _selectedIndexes.Add(userSelection);
            roundMessage.SetValue(PicksLeft, _picksLeft);
            // A round 1 big win sets no points or total here; the round change further down
            // carries the total instead.
            if (_roundIndex == 1 && IsBigWin(levelAmount))
            {
                _wasBigWin = true;
                roundMessage.Result = MessageResult.Empty;
            }
            else
            {
                if (_roundIndex == 2)
                {
                    // Appending 0 keeps Max from throwing on empty icons and makes 0 the floor:
                    // icons {5, 20, 8} give 20, so a pick worth 20 is shown as big_win.
                    var largestValue = bonusMessage.icons.Concat(new[] { 0 }).Max();
                    roundMessage.SetValue(WinState, (int)levelAmount == largestValue ? BigWin : Win);
                }
                roundMessage.Result = MessageResult.Empty;
                roundMessage.SetValue(PointsWin, levelAmount);
                roundMessage.SetValue(TotalWin, bonusMessage.amount);
            }

            // When picks run out, a Home message reveals every item's points with item ids "0" to
            // "n-1" and a dim state per item.
            if (_picksLeft == 0)
            {
                RoundMessage itemMessage;
                yield return itemMessage = new RoundMessage(MessageResult.Home);
                var allPoints = bonusMessage.icons;
                var allItems = new List<int>();
                itemMessage.SetValue(AllPoints, allPoints);
                for (int i = 0; i < allPoints.Count(); i++)
                {
                    allItems.Add(i);
                }
                itemMessage.SetValue(AllItems, allItems.Select(i => i.ToString(CultureInfo.InvariantCulture)));

                if (_roundIndex == 1)
                {
                    // In round 1 the items marked dim_1 are the big-win items (points near zero);
                    // in round 2 it is every item equal to the maximum.
                    itemMessage.SetValue(DimStates, allPoints.Select(s => IsBigWin(s) ? Dim1 : Dim0));
                }
                else
                {
                    var largestValue = bonusMessage.icons.Concat(new[] { 0 }).Max();
                    itemMessage.SetValue(DimStates, allPoints.Select(s => s == largestValue ? Dim1 : Dim0));
                }
                
            }

            // Also reached with picks still left, so a round 1 big win moves straight to round 2
            // without the reveal message; the flag may also come from a restored history.
            if (_roundIndex == 1 && _wasBigWin)
            {
                _picksLeft = 1;
                _roundIndex = 2;
                RoundMessage nextRoundMessage;
                yield return nextRoundMessage = new RoundMessage
                                                    {
                                                        Picks = _picksLeft
                                                    };
                nextRoundMessage.SetValue(TotalWin, bonusMessage.amount);
                yield return new NextRoundMessage(_roundIndex, nextRoundMessage);
                // Ends enumeration right after the round switch.
                yield break;
            }
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            // The popup shows the round 2 variant whenever a big win happened in this session.
            roundMessage.SetValue(PopupState, _wasBigWin ? Round2 : Round1);
            return roundMessage;
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            if (e.RoundIndex == 2)
            {
                // Round 1 picks are dropped so the same item indexes can be picked again in round
                // 2.
                _selectedIndexes.Clear();
            }
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            // repositioning of gnom element
            if (MiniGameEngine.CurrentRoundIndex == 1 && _wasBigWin && _restoreMessage != null)
            {
                var gnom = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(GnomAppear);
                // Uses the first big-win step in the history; First throws if none exists, but
                // _wasBigWin being true on this path means one does.
                var itemId = string.Format(Item, _restoreMessage.bonus_step_history.First(s => IsBigWin(s.levelAmount)).userSelection);
                var itemObj = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(itemId);
                gnom.Model.Position = itemObj.Model.Position;
            }
        }

        protected override string GetFormula(CommonResponse response)
        {
            // Produces "amount X totalbet = totalWin", the amount without fractional digits.
            return string.Format("{0} X {1} = {2}", response.amount.ToCommaSeparatedString(),
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Drops picks of an already chosen item and any pick once none are left; other picks
            // go on to the base handler.
            if (!_selectedIndexes.Contains(e.Index) && _picksLeft > 0)
            {
                base.OnUserSelection(sender, e);
            }
        }

        private static bool IsBigWin(double amount)
        {
            return Math.Abs(amount) < Precision;
        }
    }
}
