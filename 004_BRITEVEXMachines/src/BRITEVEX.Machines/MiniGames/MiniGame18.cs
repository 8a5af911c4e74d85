/*
 * Drives a two-stage pick bonus. In the first round one pick reveals a multiplier, which is kept
 * in _upTo. Later rounds each turn a server response into an icon index, a value and a blink
 * state, and the final formula divides amounts by _upTo. CreateRestoreMessages rebuilds the same
 * state from the step history. _winAmounts must be filled by InitializeStartMessage or by a
 * restore before any later-round response is converted.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame18 : Infra.MiniGameBase
    {
        /// <summary>
        /// Number of picks granted in the second stage; a restore subtracts the picks already
        /// replayed from it.
        /// </summary>
        private const int MaxPicks = 18;

        /// <summary>
        /// Multiplier taken from the first-round pick; every later round and both formulas divide
        /// by it.
        /// </summary>
        int _upTo = 0;
        /// <summary>
        /// Value table from the bonus response; icon indexes are positions in this list.
        /// </summary>
        private List<int> _winAmounts;

        struct BlinkStateName
        {
            public readonly string Animation;
            public readonly string Sound;

            public BlinkStateName(string animation, string sound)
            {
                Animation = animation;
                Sound = sound;
            }
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, Shared.API.Model.GameNRE.CommonResponse bonusMessage)
        {
            // The first round allows exactly one pick, the multiplier choice.
            initMessage.Picks = 1;
            _winAmounts = new List<int>(bonusMessage.values);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(Shared.API.Model.GameNRE.CommonResponse bonusMessage)
        {
            var first = bonusMessage.bonus_step_history[0].userSelection;
            _winAmounts= new List<int>(bonusMessage.values);

            // With one history step only the multiplier pick was made. Its reveal is replayed when
            // icons exist, and play resumes at round 0 with a fresh start message.
            if (bonusMessage.bonus_step_history.Length == 1)
            {
                if (bonusMessage.bonus_step_history[0].icons != null)
                {
                    RestoreMessages.Add(new RoundMessage(MessageResult.Do));

                    foreach (var iRoundMessage in GetInitMessage(first, bonusMessage.bonus_step_history[0].icons.ToList()))
                        RestoreMessages.Add(iRoundMessage);
                }
                
                var initMsg = new RoundMessage();
                InitializeStartMessage(initMsg, bonusMessage);

                return new NextRoundMessage(0, initMsg);
            }

            // With later steps, one Do message carries every replayed pick at once.
            var collectMessage = new RoundMessage { Result = MessageResult.Do };
            var restoreGameHistory = bonusMessage.bonus_step_history.Skip(1).ToArray();
            _upTo = bonusMessage.bonus_step_history[0].icons[first];
            // For example, 5 later steps leave 18 - 5 = 13 picks.
            collectMessage.Picks = MaxPicks - restoreGameHistory.Length;

            collectMessage.SetValue("SelectedIdList", restoreGameHistory.Select(p => string.Format("btn_{0}", p.userSelection)).ToList());
            // Each entry is the 1-based position of amount / multiplayer in _winAmounts; a value
            // not found gives 0.
            collectMessage.SetValue("SelectedIdIconIndexList", restoreGameHistory.Select(p => _winAmounts.IndexOf((int)(p.amount / p.multiplayer)) + 1).ToList());
            collectMessage.SetValue("SelectedIdIconTextList", restoreGameHistory.Select(p => (int)(p.amount / _upTo)).ToList());
            // Only steps that revealed more than one icon add positions to the blink list,
            // flattened into one list.
            collectMessage.SetValue("SelectedIdBlinkList", restoreGameHistory.Where(p=>p.icons.Length>1).SelectMany(p=>p.icons).ToList());
            collectMessage.SetValue("SoundEventId", restoreGameHistory.Any(p => p.icons.Length > 1) ? "pair" : "default");
            
            RestoreMessages.Add(collectMessage);

            // Resumes at first + 1, the same round index that GetInitMessage yields after a live
            // first pick.
            return new NextRoundMessage(first + 1, new RoundMessage());
        }

        protected override bool ValidateResponse(Shared.API.Model.GameNRE.CommonResponse response, int localSelection, out string errorMessage)
        {
            // Only round 0 indexes response.icons by the selection, in GetInitMessage, so the
            // bounds check applies only there.
            if (MiniGameEngine.CurrentRoundIndex == 0 && response.icons.Length <= localSelection)
            {
                errorMessage = string.Format("Local selection index {0} is out of response icons count", localSelection);
                return false;
            }
            return base.ValidateResponse(response, localSelection, out errorMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(Shared.API.Model.GameNRE.CommonResponse response, int localSelection)
        {
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                foreach (var message in GetInitMessage(localSelection, response.icons.ToList()))
                    yield return message;
            }

            if (MiniGameEngine.CurrentRoundIndex > 0)
            {
                var message = new RoundMessage();

                message.SelectionArgs = GetSelectionArgs(localSelection);

                // Divides out the multiplayer field to get the base value looked up in
                // _winAmounts. For example, amount 40 and multiplayer 2 give 20, which sits at
                // index 2 of [5, 10, 20], so IconIndex is 3.
                double amount = response.amount / response.multiplayer;

                message.SetValue("IconIndex", _winAmounts.IndexOf((int)(amount)) + 1);

                message.SetValue("IconText", response.amount / _upTo);

                AppendBlinkingStateInfo(response, message);

                yield return message;
            }

            // When the bonus has closed, a GameEnd message follows whatever this response
            // produced.
            if (GameState == Infra.BonusState.Closed)
                yield return new RoundMessage { Result = MessageResult.GameEnd };
        }

        private void AppendBlinkingStateInfo(Shared.API.Model.GameNRE.CommonResponse response, RoundMessage message)
        {
            // While the game is open, every icon in the response blinks. Once it is closed, only
            // the positions whose icon equals the amount blink.
            var blinkPositions = GameState != Infra.BonusState.Closed
                ? response.icons
                : response
                .icons
                .Select((c, i) => new { Item = c, Index = i })
                .Where(x => x.Item == (int)response.amount)
                .Select(x => x.Index).ToArray();


            message.SetValue("BlinkList", blinkPositions);

            var blinkState = GetBlinkStateName(blinkPositions);

            message.SetValue("BlinkEventId", blinkState.Animation);


            // More than one blink position marks the pick as a win and sets the pair or triple
            // sound.
            if (blinkPositions.Length > 1)
            {
                message.Result = MessageResult.Win;
                message.SetValue("SoundEventId", blinkState.Sound);
            }


        }

        private BlinkStateName GetBlinkStateName(ICollection<int> list)
        {
            // One or no positions use the plain pick animation; two use the pair state, and more
            // use the triple state.
            if (list.Count <= 1)
                return new BlinkStateName("pick_1", "default");

            if (list.Count == 2)
                return new BlinkStateName("pick_X2", "pair");


            return new BlinkStateName("pick_X3", "tripple");
        }

        protected override string GetFormula(Shared.API.Model.GameNRE.CommonResponse response)
        {
            // For example, amount 60 with _upTo 3 gives "20 X 3 X bet = total".
            return string.Format("{0} X {1} X {2} = {3}", (response.amount / _upTo).ToCommaSeparatedString(), _upTo,
                response.totalbet.ToCommaSeparatedStringWithFractional(), response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        private string GetBonusGameFormula(Shared.API.Model.GameNRE.CommonResponse response)
        {
            // Same as GetFormula, except the second term is the character of the fixed string at
            // index _upTo rather than the number.
            return string.Format("{0} X {1} X {2} = {3}", (response.amount / _upTo).ToCommaSeparatedString(), "_abcde"[_upTo],
                response.totalbet.ToCommaSeparatedStringWithFractional(), response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override IRoundMessage GetFinishMessage(Shared.API.Model.GameNRE.CommonResponse response)
        {
            var message = new RoundMessage();

            message.SetValue("FinishFormula", GetBonusGameFormula(response));
            message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedStringWithFractional());

            return message;
        }

        private IEnumerable<IMessageCore> GetInitMessage(int localSelection, List<int> icons)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.Win,
                SelectedValue = localSelection,
                SelectionArgs = GetSelectionArgs(localSelection),
                AllValues = icons.Select(i => string.Format("x{0}", i)),
            };

            // The reveal message is yielded before _upTo is set, so a caller must enumerate past
            // it for the multiplier to be stored.
            yield return message;

            _upTo = icons[localSelection];

            int newSelection = localSelection + 1;

            // Moves to the round after the selection and grants the full MaxPicks for the second
            // stage.
            yield return new NextRoundMessage(newSelection, new RoundMessage
            {
                Result = MessageResult.Start,
                Picks = MaxPicks,
            });
        }
    }
}
