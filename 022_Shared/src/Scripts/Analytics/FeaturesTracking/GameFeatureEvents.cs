/*
 * Builds analytics events for game-feature dialogs, each tagged with EventConstants.GameId. Game
 * type, dialog type, error code and user action are sent as their underlying integer values in
 * text form rather than as member names, so renumbering an enum changes what gets reported.
 */
using System.Diagnostics.CodeAnalysis;
using EventStreaming;
using JetBrains.Annotations;
using BRITEVEX.Analytics.EventStreaming.Events;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming;

namespace BRITEVEX.Analytics.FeaturesTracking
{
    [PublicAPI]
    [ExcludeFromCodeCoverage]
    public static class GameFeatureEvents
    {
        public static EventStreamEvent GameFeatureDialogImpressionSuccessEvent(
            GameFeatureTypes gameType,
            GameFeatureDialogTypes dialogType,
            string messageId = "n")
        {
            // messageId defaults to "n" when the caller supplies none.
            return ES.GameFeatureDialogImpressionSuccessEvent(EventConstants.GameId,
                GameTypeToString(gameType),
                DialogTypeToString(dialogType),
                messageId
            );
        }

        public static EventStreamEvent GameFeatureDialogImpressionFailEvent(
            GameFeatureTypes gameType,
            GameFeatureDialogTypes dialogType,
            GameFeatureErrorCodeTypes errorCode = GameFeatureErrorCodeTypes.Unknown
            )
        {
            // A failure without a specific code is reported with the numeric value of
            // GameFeatureErrorCodeTypes.Unknown.
            return ES.GameFeatureDialogImpressionFailEvent(EventConstants.GameId,
                GameTypeToString(gameType),
                DialogTypeToString(dialogType),
                ((int) errorCode).ToStringFast()
            );
        }

        public static EventStreamEvent GameFeatureDialogUserActionEvent(
            GameFeatureTypes gameType,
            GameFeatureDialogTypes dialogType,
            GameFeatureDialogActionTypes dialogActionType,
            string messageId = "n"
            )
        {
            return ES.GameFeatureDialogUserActionEvent(EventConstants.GameId,
                GameTypeToString(gameType),
                DialogTypeToString(dialogType),
                ((int) dialogActionType).ToStringFast(),
                messageId
            );
        }

        private static string DialogTypeToString(GameFeatureDialogTypes dialogType)
        {
            // Example: an enum member whose value is 3 is sent as "3".
            return ((int) dialogType).ToStringFast();
        }

        private static string GameTypeToString(GameFeatureTypes dialogType)
        {
            return ((int) dialogType).ToStringFast();
        }
    }
}
