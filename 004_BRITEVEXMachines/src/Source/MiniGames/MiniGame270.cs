/*
 * Drives a two-round bonus. In the intro round the player picks a person, and that person's icon
 * value sets how many picks follow. The ride round then alternates between choosing a platform and
 * spending picks on items. Each server response becomes one or more engine messages, and _picks,
 * _person and _platform carry state between calls, so responses must arrive in play order.
 * Restoring rebuilds these fields from the bonus step history of the latest round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame270 : MiniGameBase
    {
        /// <summary>
        /// These are the values of MiniGameEngine.CurrentRoundIndex that ConvertResponceToMessage
        /// handles; any other index throws.
        /// </summary>
        private const int IntroRound = 0;
        private const int RideRound = 1;
        /// <summary>
        /// CreateIndicies turns these counts into the index lists 0..7 for items and 0..3 for
        /// platforms.
        /// </summary>
        private const int ItemCount = 8;
        private const int PlatformCount = 4;

        /// <summary>
        /// One generator per instance feeds the skin and particle choices.
        /// </summary>
        private readonly Random _random = new Random();
        /// <summary>
        /// Picks left in the current ride; zero means the next ride response is a platform choice,
        /// above zero an item pick.
        /// </summary>
        private int _picks;
        /// <summary>
        /// The person chosen in the intro round, echoed into most later messages.
        /// </summary>
        private int _person;
        /// <summary>
        /// The last chosen platform; its parity decides the finish skin.
        /// </summary>
        private int _platform;

        /// <summary>
        /// Rebuilds the fields from the steps of the latest round and returns a message that
        /// reopens the ride round.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var reversedRounds = FilterRoundMessages(bonusMessage);

            var lastIdx = reversedRounds.Length - 1;
            // The round's first step is the platform choice that granted the picks, and each later
            // step spent one. Example: icons[userSelection] = 5 with 3 steps gives 5 - 3 + 1 = 3
            // picks left.
            _picks = GetTotalPicks(reversedRounds[0]) - reversedRounds.Length + 1;
            // The first entry of the full history supplies the person, matching how the intro
            // round sets _person.
            _person = bonusMessage.bonus_step_history[0].userSelection;
            // The last step of the round carries the running amount.
            var amount = reversedRounds[lastIdx].amount;

            var initMessage = new RoundMessage();
            SetInitGameProperties(initMessage, _picks, amount, _person);

            var message = new NextRoundMessage(RideRound, initMessage);

            //skip after player played out all
            if (_picks == 0)
                RestoreMessages.Add(CreateRemoveMessage());

            return message;
        }

        /// <summary>
        /// Translates one server response into engine messages for the current round. As an
        /// iterator, nothing runs and no field changes until the caller enumerates the result.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            switch (MiniGameEngine.CurrentRoundIndex) {
                case IntroRound:
                    var introMessage = new RoundMessage(MessageResult.Result) {SelectionArgs = GetSelectionArgs(bonusMessage.userSelection)};
                    introMessage.SetValue(Property.Icons, bonusMessage.icons);
                    yield return introMessage;

                    // The chosen person's icon value is the pick count for the ride; e.g. icons
                    // {2,4,3} with selection 1 gives 4.
                    _picks = GetTotalPicks(bonusMessage);
                    var initMessage = new RoundMessage();
                    _person = bonusMessage.userSelection;
                    SetInitGameProperties(initMessage, _picks, 0, _person);
                    // Moves the engine to the ride round with the starting setup and amount 0.
                    yield return new NextRoundMessage(RideRound, initMessage);
                    break;

                case RideRound:
                    // No picks left, so this response is a platform choice that grants a new batch
                    // of picks.
                    if (_picks == 0) {
                        var resultMessage = new RoundMessage();
                        _platform = bonusMessage.userSelection;
                        resultMessage.SelectionArgs = GetSelectionArgs(_platform);

                        _picks = GetTotalPicks(bonusMessage);
                        resultMessage.SetValue(Property.Icons, bonusMessage.icons);
                        resultMessage.SetValue(Property.Labels, GetLabels(bonusMessage));

                        // A positive count opens item picking and lists every platform and item;
                        // zero ends with a plain result showing the amount, labels and person.
                        if (_picks > 0) {
                            resultMessage.Result = MessageResult.ResultBonus;
                            resultMessage.SetValue(Property.Picks, _picks);
                            resultMessage.SetValue(Property.Platforms, CreateIndicies(PlatformCount));
                            resultMessage.SetValue(Property.Items, CreateIndicies(ItemCount));
                            resultMessage.SetPicksManually = true;
                            resultMessage.Picks = _picks;
                        }
                        else {
                            resultMessage.Result = MessageResult.Result;
                            resultMessage.SetValue(Property.Amount, bonusMessage.amount);
                            resultMessage.SetValue(Property.Icons, bonusMessage.icons);
                            resultMessage.SetValue(Property.Labels, GetLabels(bonusMessage));
                            resultMessage.SetValue(Property.Person, _person);
                        }
                        yield return resultMessage;

                        // A follow-up message carries selection args sized to ItemCount with
                        // RestoreDefaults set.
                        var setupMessage = new RoundMessage { SelectionArgs = new SelectionEventArgs(ItemCount, -1) };
                        setupMessage.SelectionArgs.RestoreDefaults = true;
                        yield return setupMessage;
                    }
                    else {
                        // For an item pick, each response spends one pick and reports the running
                        // amount, this pick's win, a random skin and particle, and the chosen item
                        // index.
                        var resultMessage = new RoundMessage(MessageResult.ResultItem);
                        // Pre-decrementing makes the message carry the picks remaining after this
                        // one; e.g. 3 becomes 2.
                        resultMessage.SetValue(Property.Picks, --_picks);
                        resultMessage.SetValue(Property.Amount, bonusMessage.amount);
                        resultMessage.SetValue(Property.Win, bonusMessage.levelAmount);
                        resultMessage.SetValue(Property.Skin, GenerateSkin());
                        resultMessage.SetValue(Property.Particle, GenerateParticle());
                        resultMessage.SetValue(Property.Index, bonusMessage.userSelection);
                        resultMessage.SetValue(Property.Person, _person);
                        if (_picks > 0) {
                            resultMessage.SetPicksManually = true;
                            resultMessage.Picks = _picks;
                        }
                        yield return resultMessage;

                        // When the last pick is spent, the batch ends. A remove message with
                        // selection args sized to the four platforms follows, and _picks is now 0,
                        // so the next response is read as a platform choice.
                        if (_picks == 0) {
                            yield return new RoundMessage(MessageResult.End);
                            var removeMessage = CreateRemoveMessage();
                            removeMessage.SelectionArgs = new SelectionEventArgs(PlatformCount, -1);
                            removeMessage.SelectionArgs.RestoreDefaults = true;
                            yield return removeMessage;
                        }
                    }
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid round index [{0}]", MiniGameEngine.CurrentRoundIndex));
            }
        }

        /// <summary>
        /// Builds the SetupData message: platform indices 0..3 as both labels and platforms, item
        /// indices 0..7, and the person. Restore and the end of a pick batch both use it.
        /// </summary>
        private MinigameEngine.Core.Messaging.RoundMessage CreateRemoveMessage()
        {
            var message = new RoundMessage(MessageResult.SetupData);
            var indicies = CreateIndicies(PlatformCount);
            message.SetValue(Property.Labels, indicies);
            message.SetValue(Property.Platforms, indicies);
            message.SetValue(Property.Items, CreateIndicies(ItemCount));
            message.SetValue(Property.Person, _person);
            message.SetPicksManually = true;
            return message;
        }

        /// <summary>
        /// Adds three values to the base finish message: the bonus round as a one-based string
        /// (bonusRound 2 gives "3"), the person, and a skin from the last platform.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var message = base.GetFinishMessage(response);
            message.SetValue(Property.Amount, (response.bonusRound + 1).ToString());
            message.SetValue(Property.Person, _person);

            // Even platforms give "pink" and odd ones "purple"; e.g. platform 3 gives "purple".
            var skin = _platform % 2 == 0 ? "pink" : "purple";
            message.SetValue(Property.Skin, skin);

            return message;
        }

        /// <summary>
        /// Returns the trailing run of history entries that share the last entry's bonusRound; e.g.
        /// rounds {0,1,1,2,2,2} yield the last three entries. When the last round is 0 or less, the
        /// whole history comes back.
        /// </summary>
        private CommonResponse[] FilterRoundMessages(CommonResponse response)
        {
            var reversedRounds = response.bonus_step_history;
            var lastRound = reversedRounds[reversedRounds.Length - 1].bonusRound;

            if (lastRound <= IntroRound)
                return reversedRounds;

            //start of new round
            for (var i = reversedRounds.Length - 2; i >= 0; i--)
                if (reversedRounds[i].bonusRound != lastRound) {
                    // Entry i belongs to an earlier round, so the copy starts just after it.
                    var lastInex = i + 1;
                    var allreversedRounds = new CommonResponse[reversedRounds.Length - lastInex];
                    Array.Copy(reversedRounds, lastInex, allreversedRounds, 0, allreversedRounds.Length);
                    return allreversedRounds;
                }
            return null;
        }

        /// <summary>
        /// Writes the ride setup into a message: pick count, amount, person, eight random skins,
        /// and item indices 0..7 under the literal key "allIndex". The engine-level Picks comes
        /// from the _picks field; both callers set _picks to the picks argument first.
        /// </summary>
        private void SetInitGameProperties(IRoundMessage message, int picks, double amount, int person)
        {
            message.Picks = _picks;
            message.SetValue(Property.Skins, GenerateSkins());
            message.SetValue(Property.Picks, picks);
            message.SetValue(Property.Amount, amount);
            message.SetValue(Property.Person, person);
            message.SetValue("allIndex", CreateIndicies(ItemCount));
        }

        /// <summary>
        /// The pick count is the icon value at the selected index; a selection outside icons throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int GetTotalPicks(CommonResponse response)
        {
            return response.icons[response.userSelection];
        }

        /// <summary>
        /// Makes one label per unselected icon, in order: 0 becomes "lose_dimm", anything else
        /// "win_dimm". Example: icons {0,3,2} with selection 1 gives {"lose_dimm","win_dimm"}.
        /// </summary>
        private string[] GetLabels(CommonResponse response)
        {
            var labels = new string[response.icons.Length - 1];

            var idx = 0;
            for (var i = 0; i < response.icons.Length; i++)
                if (i != response.userSelection)
                    labels[idx++] = response.icons[i] == 0 ? "lose_dimm" : "win_dimm";

            return labels;
        }

        /// <summary>
        /// Returns {0, 1, ..., count-1}; e.g. 4 gives {0,1,2,3}.
        /// </summary>
        private int[] CreateIndicies(int count)
        {
            var indicies = new int[count];
            for (var i = 0; i < count; i++)
                indicies[i] = i;
            return indicies;
        }

        /// <summary>
        /// Gives one random skin per item slot.
        /// </summary>
        private int[] GenerateSkins()
        {
            var skins = new int[ItemCount];
            for (var i = 0; i < ItemCount; i++)
                skins[i] = GenerateSkin();

            return skins;
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so skins range from 0 to 4.
        /// </summary>
        private int GenerateSkin()
        {
            return _random.Next(0, 5);
        }

        /// <summary>
        /// Particles also range from 0 to 4.
        /// </summary>
        private int GenerateParticle()
        {
            return _random.Next(0, 5);
        }

        /// <summary>
        /// Keys under which values are stored in round messages.
        /// </summary>
        private static class Property
        {
            public const string Icons = "icons";
            public const string Skins = "skins";
            public const string Skin = "skin";
            public const string Picks = "picks";
            public const string Amount = "amount";
            public const string Win = "win";
            public const string Person = "person";
            public const string Index = "index";
            public const string Platforms = "platforms";
            public const string Items = "items";
            public const string Labels = "labels";
            public const string Particle = "particle";
        }
    }
}
