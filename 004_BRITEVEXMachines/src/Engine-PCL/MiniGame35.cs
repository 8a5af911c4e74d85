/*
 * Runs a three-round pick bonus that builds a monster in the order legs, body, head, where each
 * round's picked level amount is turned into one of three colour indices through the nested
 * MonsterBody lookup over the server's values array. Server responses come in through
 * ConvertResponceToMessage, which always emits a ShowWin message for the pick; when a response
 * carries icons it also closes the round, records the body part and total win, and queues the
 * popup fade and the next-round message. CreateRestoreMessages rebuilds the same state from the
 * step history after a reconnect. The final message shows all three parts and the payout formula.
 * _roundIndex, _notSelectedIds, _totalWin and _monsterBody are shared by all of these paths.
 */
namespace BRITEVEX.Machines.MiniGames
{
    using System.Collections.Generic;
    using System.Linq;

    using Evtero;
    using Evtero.Actions;
    using Evtero.Ext;
    using Evtero.Graphics;

    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;

    using BRITEVEX.Machines.MiniGames.Infra;
    using BRITEVEX.Shared.API.Model.GameNRE;

    using IMessageCore = MinigameEngine.Infrastructure.Messaging.IMessageCore;

    internal class MiniGame35 : MiniGameBase
    {
        #region Fields
        /// <summary>
        /// Pick count placed on every NextRound message.
        /// </summary>
        private const int MaxPicks = 20;
        /// <summary>
        /// Button indices 0 to 8 still unpicked in the current round; each pick removes one and a
        /// round win refills the full range.
        /// </summary>
        private readonly HashSet<int> _notSelectedIds = new HashSet<int>(Enumerable.Range(0, 9));
        /// <summary>
        /// Created from the server values on start or restore, so every path that resolves a colour
        /// depends on one of those having run first.
        /// </summary>
        private MonsterBody _monsterBody;
        /// <summary>
        /// Round this class expects next; it is incremented on a round win before the engine's own
        /// round index moves on, which OnUserSelection relies on.
        /// </summary>
        private int _roundIndex = 1;
        /// <summary>
        /// Last cumulative win taken from the server; 0 until the first round is won or restored.
        /// </summary>
        private int _totalWin;
        #endregion

        #region Methods
        /// <summary>
        /// RoundIndex is fixed at 1 because a fresh start always begins with the legs round.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            this._monsterBody = new MonsterBody(bonusMessage.values);
            initMessage.TotalWin = this._totalWin;
            initMessage.SetValue("RoundIndex", 1);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        /// <summary>
        /// History steps with icons are completed rounds and the trailing steps without icons are
        /// picks in the unfinished round; the result points at round _roundIndex.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            this._monsterBody = new MonsterBody(bonusMessage.values);
            this._roundIndex = 1;
            if (bonusMessage.bonus_step_history != null)
            {
                var restoredResults = bonusMessage.bonus_step_history.Where(i => i.icons != null && i.icons.Any()).ToList();
                // Example: two steps with icons give _roundIndex 3, so legs and body are already
                // set and the head round is in progress.
                this._roundIndex = restoredResults.Count + 1;
                // LastOrDefault is only read when at least one round was completed, because
                // _roundIndex is then above 1.
                this._totalWin = this._roundIndex == 1 ? 0 : (int)restoredResults.LastOrDefault().amount;

                // Completed steps are in round order, so step i sets the part for round i + 1.
                for (int i = 0; i < restoredResults.Count; i++)
                {
                    this.SetMonsterPartOfBody(i + 1, (int)restoredResults[i].levelAmount);
                }
                
                var showPartOfBody = new RoundMessage(MessageResult.Restore);
                var partOfBodyId = new List<string>(3);
                var partOfBody = new List<string>(3);
                // Only parts from finished rounds are shown again; the head is never restored
                // because completing round 3 leaves no round to restore.
                if (this._roundIndex > 1)
                {
                    partOfBodyId.Add("foot");
                    partOfBody.Add(this.GetMosterColorByState(this._monsterBody.Legs, "_appear"));
                }

                if (this._roundIndex > 2)
                {
                    partOfBodyId.Add("body");
                    partOfBody.Add(this.GetMosterColorByState(this._monsterBody.Body, "_appear"));
                }

                showPartOfBody.SetValue("PartsOfBody", partOfBodyId);
                showPartOfBody.SetValue("MonsterStates", partOfBody);

                // Walking back from the newest step and stopping at the first step with icons
                // yields only the picks made in the current round.
                var userChoices = bonusMessage.bonus_step_history.Reverse().TakeWhile(p => p.icons == null || !p.icons.Any()).ToList();
                this._notSelectedIds.RemoveWhere(i => userChoices.Any(u => u.userSelection == i));
                showPartOfBody.SetValue("SelectedIndexes", userChoices.Select(i => i.userSelection));
                showPartOfBody.SetValue("SelectedValues", userChoices.Select(i => i.levelAmount));
                // These picks are resolved against the current round's part, so a value that does
                // not map to a colour there throws in GetMosterColorByState.
                showPartOfBody.SetValue("SelectedMonsterStates", userChoices.Select(i => this.GetMosterColorByState(this.GetMonsterPartOfBody(this._roundIndex, (int)i.levelAmount))));
                showPartOfBody.SetValue("MonsterStateIds", userChoices.Select(i => this.GetMonsterPartOfBody(this._roundIndex, (int)i.levelAmount) + 1).Distinct());
                this.RestoreMessages.Add(showPartOfBody);
            }

            // Passing _roundIndex - 1 makes the returned message announce round _roundIndex.
            return this.GetNextRoundMessage(this._roundIndex - 1);
        }

        /// <summary>
        /// Yields nothing while the engine has no round yet. A pick without icons produces only the
        /// ShowWin message; a pick with icons also ends the round.
        /// </summary>
        protected override IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            if (this.MiniGameEngine.CurrentRoundIndex <= 0)
            {
                yield break;
            }

            // Resolve the colour from the engine's round index, not _roundIndex, since _roundIndex
            // is incremented further down in this same response.
            var monsterState = this.GetMonsterPartOfBody(this.MiniGameEngine.CurrentRoundIndex, (int)bonusMessage.levelAmount);
            var isWin = bonusMessage.icons != null && bonusMessage.icons.Any();
            yield return this.GetWinMessage(monsterState, (int)bonusMessage.levelAmount, bonusMessage.userSelection);
            if (isWin)
            {
                // Queued messages are cleared and the button set is refilled before the finish
                // messages, so the next round starts with all nine buttons free.
                this.ClearMessagesQuery();
                this._notSelectedIds.UnionWith(Enumerable.Range(0, 9));
                this._roundIndex++;

                // The body part must be stored before GetFinishRoundMessage runs, because that
                // message reads Legs, Body and Head.
                this.SetMonsterPartOfBody(this.MiniGameEngine.CurrentRoundIndex, (int)bonusMessage.levelAmount);
                this._totalWin = (int)bonusMessage.amount;
                yield return this.GetFinishRoundMessage(monsterState, (int)bonusMessage.levelAmount, bonusMessage.icons, bonusMessage.userSelection, this.MiniGameEngine.CurrentRoundIndex);
                // No hide-popup message is emitted once the bonus is closed.
                if (this.GameState != BonusState.Closed)
                {
                    yield return this.GetRemovePopupMessage();
                }

                yield return this.GetNextRoundMessage(this.MiniGameEngine.CurrentRoundIndex);
            }
        }

        /// <summary>
        /// Fades the level holder out through ClosePopupAction.
        /// </summary>
        private IMessageCore GetRemovePopupMessage()
        {
            return new RoundMessage(MessageResult.Game)
                       {
                           DynamicActions =
                               {
                                   { "HidePopup", this.ClosePopupAction() }
                               }
                       };
        }

        /// <summary>
        /// Picks are dropped while the engine's round index is behind _roundIndex, which happens
        /// after a round win and before the engine enters the next round.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            if (this.MiniGameEngine.CurrentRoundIndex < this._roundIndex)
            {
                return;
            }

            base.OnUserSelection(sender, e);
        }

        /// <summary>
        /// Rounds outside 1 to 3 return -1, which GetMosterColorByState rejects.
        /// </summary>
        private int GetMonsterPartOfBody(int roundIndex, int levelAmount)
        {
            switch (roundIndex)
            {
                case 1:
                    return this._monsterBody.GetMonsterLegs(levelAmount);
                case 2:
                    return this._monsterBody.GetMonsterBody(levelAmount);
                case 3:
                    return this._monsterBody.GetMonsterHead(levelAmount);
            }

            return -1;
        }

        /// <summary>
        /// Rounds outside 1 to 3 leave the body unchanged.
        /// </summary>
        private void SetMonsterPartOfBody(int roundIndex, int levelAmount)
        {
            switch (roundIndex)
            {
                case 1:
                    this._monsterBody.SetMonsterLegs(levelAmount);
                    break;
                case 2:
                    this._monsterBody.SetMonsterBody(levelAmount);
                    break;
                case 3:
                    this._monsterBody.SetMonsterHead(levelAmount);
                    break;
            }
        }

        /// <summary>
        /// Removes the pick from _notSelectedIds before listing the rest, so the list names only
        /// buttons still free, as "btn_" plus the index.
        /// </summary>
        private IRoundMessage GetWinMessage(int mosterState, int levelAmount, int userSelection)
        {
            this._notSelectedIds.Remove(userSelection);
            var showWinMessage = new RoundMessage
                                     {
                                         Result = MessageResult.ShowWin,
                                         SelectionArgs = this.GetSelectionArgs(userSelection),
                                         SelectedValue = levelAmount
                                     };

            // The state id is sent one-based, so colour index 0 goes out as 1.
            showWinMessage.SetValue("MonsterStateId", mosterState + 1);
            showWinMessage.SetValue("MonsterState", this.GetMosterColorByState(mosterState));
            showWinMessage.SetValue(
                "NotSelectedIds",
                this._notSelectedIds.Select(i => string.Format("btn_{0}", i)).ToList());

            return showWinMessage;
        }

        /// <summary>
        /// The parts list grows with the round: only the legs after round 1, legs and body after
        /// round 2, and all three after round 3.
        /// </summary>
        private IRoundMessage GetFinishRoundMessage(int mosterState, int levelAmount, int[] values, int userSelection, int roundIndex)
        {
            var finishRoundMessage = new RoundMessage
                                         {
                                             Result = MessageResult.FinishRound,
                                             SelectionArgs = this.GetSelectionArgs(userSelection),
                                             SelectedValue = levelAmount,
                                             TotalWin = this._totalWin
                                         };

            // Collects the positions in values that hold the one-based state id. Example: values
            // {2, 1, 2} with state 1 give items 0 and 2, sent as "item_0" and "item_2".
            var winItems = values.Select((i, index) => i == mosterState + 1 ? index : -1).Where(i => i != -1).ToArray();
            finishRoundMessage.SetValue("WinItems", winItems.Select(i => string.Format("item_{0}", i)));
            finishRoundMessage.SetValue("MonsterState", this.GetMosterColorByState(mosterState, "_total_win"));

            var partOfBody = new List<string>(3);
            var PartOfBodyState = new List<string>(3);
            partOfBody.Add("foot");
            PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Legs, "_appear"));
            if (roundIndex >= 2)
            {
                partOfBody.Add("body");
                PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Body, "_appear"));
            }

            if (roundIndex == 3)
            {
                partOfBody.Add("head");
                PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Head, "_appear"));
            }

            finishRoundMessage.SetValue("PartsOfBody", partOfBody);
            finishRoundMessage.SetValue("MonsterStates", PartOfBodyState);
            // Only in round 3: "colored_1" when all three parts share a colour, "colored_3" when
            // all differ, and "colored_2" otherwise; earlier rounds send an empty array.
            finishRoundMessage.SetValue(
                "MultiplayerElement",
                roundIndex != 3 ? new string[] { } : new[]
                                                {
                                                    this._monsterBody.Is1Colored ? "colored_1" :
                                                    this._monsterBody.Is3Colored ? "colored_3" : "colored_2"
                                                });

            // In round 3 a single-colour monster gets "dinamic_" plus the legs colour, and any
            // other monster gets plain "dinamic".
            finishRoundMessage.SetValue(
                "MultiplayerState",
                roundIndex != 3 ? new string[] { } : new[] { this._monsterBody.Is1Colored ? string.Format("dinamic_{0}", this.GetMosterColorByState(this._monsterBody.Legs)) : "dinamic" });
            return finishRoundMessage;
        }

        /// <summary>
        /// Takes the round just finished and announces the one after it, carrying the current total
        /// win and the show-popup fade-in.
        /// </summary>
        private INextRoundMessage GetNextRoundMessage(int currentRoundIndex)
        {
            var newRoundIndex = currentRoundIndex + 1;
            var nextRoundMessage = new RoundMessage
                                       {
                                           Result = MessageResult.NextRound,
                                           Picks = MaxPicks,
                                           TotalWin = this._totalWin
                                       };
            nextRoundMessage.SetValue("RoundIndex", newRoundIndex);
            // Before round 3 the head is still -1, so Is2Colored is true only when legs and body
            // match; that case is sent as "colored_1" and any other case as "colored_3".
            if (newRoundIndex == 3)
            {
                nextRoundMessage.SetValue("MultiplayerElement", this._monsterBody.Is2Colored ? "colored_1" : "colored_3");
                nextRoundMessage.SetValue("MultiplayerState", this._monsterBody.Is2Colored ? string.Format("dinamic_{0}", this.GetMosterColorByState(this._monsterBody.Legs)) : "dinamic");
            }

            nextRoundMessage.DynamicActions.Add("ShowPopup", this.OpenPopupAction());
            return new NextRoundMessage(newRoundIndex, nextRoundMessage);
        }

        /// <summary>
        /// Maps colour index 0, 1 or 2 to its name and appends stateAction when one is given; for
        /// example 1 with "_appear" gives "blue_appear".
        /// </summary>
        private string GetMosterColorByState(int mosterState, string stateAction = null)
        {
            string color = string.Empty;
            switch (mosterState)
            {
                case 0:
                    color = "orrange";
                    break;
                case 1:
                    color = "blue";
                    break;
                case 2:
                    color = "green";
                    break;
                default:
                    // Any other index, such as -1 for a part not yet set or a value not found,
                    // throws here with the state and round in the message.
                    throw new System.IndexOutOfRangeException(string.Format("MosterState: {0}, RoundId: {1}", mosterState, this.MiniGameEngine.CurrentRoundIndex));
            }

            return string.IsNullOrEmpty(stateAction) ? color : color + stateAction;
        }

        /// <summary>
        /// Adds all three parts with the "_static" suffix, so every part must be set by now or
        /// GetMosterColorByState throws.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finishMessage = base.GetFinishMessage(response);
            var partOfBody = new List<string>(3);
            var PartOfBodyState = new List<string>(3);
            partOfBody.Add("foot");
            PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Legs, "_static"));

            partOfBody.Add("body");
            PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Body, "_static"));

            partOfBody.Add("head");
            PartOfBodyState.Add(this.GetMosterColorByState(this._monsterBody.Head, "_static"));

            finishMessage.SetValue("PartsOfBody", partOfBody);
            finishMessage.SetValue("MonsterStates", PartOfBodyState);
            finishMessage.SetValue("FinishFormula", this.GetBonusGameFormula(response));
            finishMessage.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedStringWithFractional());
            return finishMessage;
        }

        /// <summary>
        /// Shows amount divided by multiplayer, then multiplayer, total bet and total win.
        /// </summary>
        protected override string GetFormula(CommonResponse response)
        {
            return string.Format("{0} x {1} x {2} = {3}", (response.amount / response.multiplayer).ToCommaSeparatedString(), response.multiplayer.ToCommaSeparatedString(), response.totalbet.ToCommaSeparatedStringWithFractional(), response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        private string GetBonusGameFormula(CommonResponse response)
        {
            // Same layout as GetFormula, but the multiplier is shown as the character at index
            // multiplayer in a fixed string, so multiplayer must be a valid index into that
            // string.
            return string.Format(
                "{0} x {1} x {2} = {3}",
                (response.amount / response.multiplayer).ToCommaSeparatedString(),
                "_a_b__c"[response.multiplayer],
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        /// <summary>
        /// Fades alpha from 255 down to 0 over a duration of 500.
        /// </summary>
        private AbstractAction ClosePopupAction()
        {
            return this.PopupAction(500f, byte.MaxValue, byte.MinValue, this.FadeInterpolation);
        }

        /// <summary>
        /// Fades alpha from 0 up to 255 over a duration of 750, which is slower than the close.
        /// </summary>
        private AbstractAction OpenPopupAction()
        {
            return this.PopupAction(750f, byte.MinValue, byte.MaxValue, this.FadeInterpolation);
        }

        /// <summary>
        /// Falls back to an empty action of duration 10 when there is no current round or no
        /// "levelHolder" object. Otherwise it puts a colour modulation effect on the holder so
        /// alpha changes show, then interpolates with intFunc.
        /// </summary>
        private AbstractIntervalAction PopupAction<T>(float duration, T start, T end, System.Func<T, T, float, T> intFunc) where T : System.IEquatable<T>
        {
            if (this.MiniGameEngine.CurrentRound == null)
            {
                return new EmptyAction { Duration = 10 };
            }

            var bonusHolder = this.MiniGameEngine.CurrentRound.Scene.FindById<Evtero.Scene.SceneObject>("levelHolder");
            if (bonusHolder == null)
            {
                return new EmptyAction { Duration = 10 };
            }

            bonusHolder.Effect = new ColorModulation(bonusHolder.RenderSupport);
            return new InterpolateAction<T>().WithParameters(duration, start, end, intFunc);
        }

        /// <summary>
        /// Linear step between the two alphas, written back into the holder's colour with R, G and
        /// B kept. Example: 0 to 255 at amount 0.5 gives 127.5, truncated to 127.
        /// </summary>
        private byte FadeInterpolation(byte value1, byte value2, float amount)
        {
            var bonusHolder = this.MiniGameEngine.CurrentRound.Scene.FindById<Evtero.Scene.SceneObject>("levelHolder");
            var newVal = (byte)(value1 + ((value2 - value1) * amount));
            var curColor = bonusHolder.Model.Color;
            bonusHolder.Model.Color = new Color(curColor.R, curColor.G, curColor.B, newVal);
            return newVal;
        }
        #endregion

        /// <summary>
        /// Holds the colour index of each part, with -1 meaning unset, and resolves a level amount
        /// against three segments of the server values, each PartOfBodyOffset long.
        /// </summary>
        private class MonsterBody
        {
            #region Constants
            private const int PartOfBodyOffset = 3;
            #endregion

            #region Fields
            private readonly int[] _bodyDesigner;
            #endregion

            /// <summary>
            /// All parts start at -1, so none counts as set until its round is recorded.
            /// </summary>
            public MonsterBody(int[] bodyDesigner)
            {
                this._bodyDesigner = bodyDesigner;
                this.Head = this.Body = this.Legs = -1;
            }

            #region Public Properties
            public int Head { get; private set; }

            public int Body { get; private set; }

            public int Legs { get; private set; }

            /// <summary>
            /// True when all three indices are equal, including all still -1.
            /// </summary>
            public bool Is1Colored
            {
                get
                {
                    return this.Head == this.Body && this.Head == this.Legs;
                }
            }

            public bool Is2Colored
            {
                get
                {
                    return !this.Is1Colored && !this.Is3Colored;
                }
            }

            /// <summary>
            /// True only when the three indices are pairwise different; -1 counts as a value of its
            /// own.
            /// </summary>
            public bool Is3Colored
            {
                get
                {
                    return new[] { this.Head, this.Body, this.Legs }.Distinct().Count() == 3;
                }
            }
            #endregion

            #region Public Methods
            public void SetMonsterHead(int headValue)
            {
                this.Head = this.GetMonsterHead(headValue);
            }

            public void SetMonsterBody(int bodyValue)
            {
                this.Body = this.GetMonsterBody(bodyValue);
            }

            public void SetMonsterLegs(int legsValue)
            {
                this.Legs = this.GetMonsterLegs(legsValue);
            }

            /// <summary>
            /// Searches from index 6 and subtracts 6; a value that is not found gives -7.
            /// </summary>
            public int GetMonsterHead(int headValue)
            {
                return System.Array.IndexOf(this._bodyDesigner, headValue, 2 * PartOfBodyOffset) - (2 * PartOfBodyOffset);
            }

            /// <summary>
            /// Searches from index 3 and subtracts 3. Example: values {10, 20, 30, 40, 50, 60, …}
            /// with 50 find index 4, so the result is 1. A value that is not found gives -4.
            /// </summary>
            public int GetMonsterBody(int bodyValue)
            {
                return System.Array.IndexOf(this._bodyDesigner, bodyValue, PartOfBodyOffset) - PartOfBodyOffset;
            }

            /// <summary>
            /// Searches from the start of the array with no offset, so the first match anywhere is
            /// used, and a value that is not found gives -1.
            /// </summary>
            public int GetMonsterLegs(int legsValue)
            {
                return System.Array.IndexOf(this._bodyDesigner, legsValue);
            }
            #endregion
        }
    }
}
