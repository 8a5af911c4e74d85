/*
 * Builds deferred request bodies for the poll calls. Each method returns a Func that creates a
 * UniformRequest holding the session's user and session IDs. The post variant also adds source
 * trigger, source ID, source type and choices fields. Two static maps turn the trigger and type
 * enums into the strings placed in those fields.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.ChoosePromo.API.Api
{
    public class ChoosePromoDtoFactory
    {
        private static readonly IDictionary<ChoosePromoSourceTrigger, string> SourcetriggerMap = new Dictionary<ChoosePromoSourceTrigger, string>
        {
            {ChoosePromoSourceTrigger.Default, "DEFAULT"},
            {ChoosePromoSourceTrigger.Straight, "STRAIGHT"},
            {ChoosePromoSourceTrigger.Banner, "BANNER"},
            {ChoosePromoSourceTrigger.Closed, "CLOSED"},
            {ChoosePromoSourceTrigger.INAPP, "INAPP"}
        };

        private static readonly IDictionary<ChoosePromoSourceType, string> SourceTypeMap = new Dictionary<ChoosePromoSourceType, string>
        {
            {ChoosePromoSourceType.Piggy, "PIGGY"},
            {ChoosePromoSourceType.LevelUp, "LEVEL_UP"},
            {ChoosePromoSourceType.MiniGameAfterPurchase, "MGAP"},
            {ChoosePromoSourceType.SnakeAndLadders, "SNL"},
            {ChoosePromoSourceType.Quest, "MISSIONS"},
            {ChoosePromoSourceType.InApp, "INAPP"},
            {ChoosePromoSourceType.Restoring, "RESTORING"},
            {ChoosePromoSourceType.POPUP, "POPUP"}
        };

        /// <summary>
        /// The Func reads UserId and SessionId each time it runs, not when it is created.
        /// </summary>
        public static Func<object> GetGetPollRequestConfig(IGameSession gameSession)
            => () => new UniformRequest()
                .WithUserIdUnderscore(gameSession.UserId)
                .WithSessionIdUnderscore(gameSession.SessionId);

        public static Func<object> GetPostPollsRequestConfig(IGameSession gameSession,
            ChoosePromoSourceTrigger sourceTrigger, long sourceId, ChoosePromoSourceType choosePromoSourceType, string[] choices)
        {
            // An enum value missing from the map becomes an empty string instead of throwing, for
            // example a trigger cast from an undefined number.
            if (!SourcetriggerMap.TryGetValue(sourceTrigger, out var sourceTriggerString))
            {
                sourceTriggerString = string.Empty;
            }

            if (!SourceTypeMap.TryGetValue(choosePromoSourceType, out var sourceTypeString))
            {
                sourceTypeString = string.Empty;
            }

            // The map lookups happen once, before the Func exists, while the session IDs are read
            // on each run. sourceId is sent as text, so 42 becomes "42", and the choices array is
            // passed as given.
            return () => new UniformRequest()
                .WithUserIdUnderscore(gameSession.UserId)
                .WithSessionIdUnderscore(gameSession.SessionId)
                .WithField("sourceTrigger", sourceTriggerString)
                .WithField("sourceId", sourceId.ToString())
                .WithField("sourceType", sourceTypeString)
                .WithField("choices", choices);
        }
    }
}
