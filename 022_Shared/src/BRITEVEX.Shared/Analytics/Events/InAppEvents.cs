/*
 * Turns a UserMessageModel into EventStreamEvent instances through the ES event factory. Every
 * builder passes the same seven leading fields: message id, url, the data type and the data action
 * written as integer strings, priority, action data through ActionDataConverter, and event type.
 * The builders differ only in the ES method they call and in the trailing values they add.
 * message.Data must be non-null, because its Type and Action are read.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.InApp.API.Model;
using EventStreaming;

namespace BRITEVEX.Shared.Analytics.Events
{
    public static class InAppEvents
    {
        /// <summary>
        /// Single-message impression: the next-rotation and next-id slots are filled with "0", the
        /// same zero that InAppConstants defines for both.
        /// </summary>
        public static EventStreamEvent InAppImpressionSuccessEvent(UserMessageModel message)
        {
            return ES.InAppImpressionSuccessEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                0.ToStringFast(),
                0.ToStringFast());
        }

        /// <summary>
        /// Impression when another message follows: the trailing fields come from next, so both
        /// arguments must be non-null. For example, a next message with rotation 2 and id 57 sends
        /// "2" and "57".
        /// </summary>
        public static EventStreamEvent InAppImpressionSuccessEvent(UserMessageModel current, UserMessageModel next)
        {
            return ES.InAppImpressionSuccessEvent(
                current.Id.ToStringFast(),
                current.Url,
                ((int)current.Data.Type).ToStringFast(),
                current.Priority.ToStringFast(),
                ((int)current.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(current),
                current.EventType.ToStringFast(),
                next.Rotation.ToStringFast(),
                next.Id.ToStringFast());
        }

        /// <summary>
        /// Failure and skip impressions carry only the seven common fields and no next-message
        /// data.
        /// </summary>
        public static EventStreamEvent InAppImpressionFailEvent(UserMessageModel message)
        {
            return ES.InAppImpressionFailEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast());
        }

        public static EventStreamEvent InAppImpressionSkippedEvent(UserMessageModel message)
        {
            return ES.InAppImpressionSkippedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast());
        }

        public static EventStreamEvent InAppUserActionEvent(UserMessageModel message, bool isCancelled)
        {
            // Cancellation is encoded as "0" and acceptance as "1", the same convention PoEvents
            // uses for offers.
            var action = isCancelled ? "0" : "1";
            return ES.InAppUserActionEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                action);
        }

        /// <summary>
        /// The video start, finish and close events share the common fields; only close adds an
        /// extra value.
        /// </summary>
        public static EventStreamEvent VideoInappStartedEvent(UserMessageModel message)
        {
            return ES.VideoInappStartedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast());
        }

        public static EventStreamEvent VideoInappFinishedEvent(UserMessageModel message)
        {
            return ES.VideoInappFinishedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast());
        }

        /// <summary>
        /// videoCompleted goes out through bool.ToString, giving "True" or "False" with a capital
        /// letter, unlike the "0"/"1" flag of the user action event.
        /// </summary>
        public static EventStreamEvent VideoInappClosedEvent(UserMessageModel message, bool videoCompleted)
        {
            return ES.VideoInappClosedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                videoCompleted.ToString());
        }

        /// <summary>
        /// Appends fps, used RAM, total RAM and splash init time after the common fields. These use
        /// plain ToString, which formats the floating values with the current culture.
        /// </summary>
        public static EventStreamEvent VideoInappStartPerformanceEvent(UserMessageModel message, float fps, double ram, double totalRam,
            long initSplashTime)
        {
            return ES.VideoInappStartPerformanceEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                fps.ToString(),
                ram.ToString(),
                totalRam.ToString(),
                initSplashTime.ToString()
            );
        }

        /// <summary>
        /// Same field layout as the start variant; the two differ only in the ES method they call.
        /// </summary>
        public static EventStreamEvent VideoInappProcessPerformanceEvent(UserMessageModel message, float fps, double ram,
            double totalRam, long initSplashTime)
        {
            return ES.VideoInappProcessPerformanceEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int) message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int) message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                fps.ToString(),
                ram.ToString(),
                totalRam.ToString(),
                initSplashTime.ToString()
            );
        }
    }

    /// <summary>
    /// Normalises the optional action data for the event payload.
    /// </summary>
    public static class ActionDataConverter
    {
        public static string Convert(UserMessageModel message)
        {
            // Null and empty values both become the text "null". For example, a missing ActionData
            // is sent as "null", while "shop" passes through unchanged.
            if (string.IsNullOrEmpty(message.ActionData))
            {
                return "null";
            }

            return message.ActionData;
        }
    }
}
