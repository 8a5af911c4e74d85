/*
 * Builds event-streaming analytics events for in-app messages by flattening a UserMessageModel
 * into strings and handing them to the matching ES factory method. Every builder sends the same
 * leading eight fields in the same order: id, url, data type as an integer, priority, data action
 * as an integer, action data, event type and content type. Event-specific values are then appended
 * after those eight. ActionDataConverter and ContentTypeConverter turn missing values into the
 * literal "null", and InAppConstants supplies zero placeholders when no following message is
 * known.
 */
using EventStreaming;
using Core.Network;

namespace BRITEVEX.InApp.API.Analytics
{
    using SYDENOR.Common.Utils;
    using BRITEVEX.Analytics.EventStreaming.Events;
    using Model;

    public static class ContentTypeConverter
    {
        /// <summary>
        /// Casts the content type to its integer before formatting, so a content type with value 2
        /// becomes "2"; a null message yields the literal "null" instead of throwing.
        /// </summary>
        public static string Convert(UserMessageModel message)
        {
            return message != null ? ((int)message.ContentType).ToStringFast() : "null";
        }        
    }

    public static class InAppEvents
    {        
        /// <summary>
        /// Used when no following message is known, so the rotation and next-id fields are filled
        /// with the InAppConstants zeros.
        /// </summary>
        public static EventStreamEvent InAppImpressionSuccessEvent(UserMessageModel message)
        {
            return ES.InAppImpressionSuccessEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                InAppConstants.UnknownRotation.ToStringFast(),
                InAppConstants.UnknownId.ToStringFast());
        }

        /// <summary>
        /// The first eight fields describe current, while the last two come from next (its
        /// Rotation, then its Id); both messages must be non-null.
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
                ContentTypeConverter.Convert(current),
                next.Rotation.ToStringFast(),
                next.Id.ToStringFast());
        }

        /// <summary>
        /// The network type is written with enum ToString, so it appears as its member name, unlike
        /// the message enums above, which are cast to int first and so appear as numbers.
        /// </summary>
        public static EventStreamEvent InAppImpressionFailEvent(UserMessageModel message, MobileNetworkType mobileNetworkType)
        {
            return ES.InAppImpressionFailEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                mobileNetworkType.ToString());
        }

        /// <summary>
        /// Carries only the eight shared fields, with nothing event-specific appended.
        /// </summary>
        public static EventStreamEvent InAppImpressionSkippedEvent(UserMessageModel message)
        {
            return ES.InAppImpressionSkippedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message));
        }

        /// <summary>
        /// The user action is cast to int, so the event carries its numeric value rather than its
        /// name.
        /// </summary>
        public static EventStreamEvent InAppUserActionEvent(UserMessageModel message, UserActionType userAction)
        {
            return ES.InAppUserActionEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                ((int)userAction).ToStringFast());
        }

        /// <summary>
        /// videoType is already an int from the caller and is appended as text after the shared
        /// fields.
        /// </summary>
        public static EventStreamEvent VideoInappStartedEvent(UserMessageModel message, int videoType)
        {
            return ES.VideoInappStartedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                videoType.ToStringFast());
        }

        /// <summary>
        /// Unlike InAppImpressionFailEvent, the network type arrives as a string and is passed
        /// through unchanged, followed by the video type.
        /// </summary>
        public static EventStreamEvent VideoInappLoadFailedEvent(UserMessageModel message, string mobileNetworkType, int videoType)
        {
            return ES.VideoInappLoadFailedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                mobileNetworkType,
                videoType.ToStringFast());
        }

        /// <summary>
        /// Same field layout as VideoInappLoadFailedEvent, routed to the play-failure event
        /// instead.
        /// </summary>
        public static EventStreamEvent VideoInappPlayFailedEvent(UserMessageModel message, string mobileNetworkType, int videoType)
        {
            return ES.VideoInappPlayFailedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                mobileNetworkType,
                videoType.ToStringFast());
        }

        /// <summary>
        /// Same layout as VideoInappStartedEvent, routed to the finished event.
        /// </summary>
        public static EventStreamEvent VideoInappFinishedEvent(UserMessageModel message, int videoType)
        {
            return ES.VideoInappFinishedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                videoType.ToStringFast());
        }

        /// <summary>
        /// videoCompleted is written with bool.ToString, giving "True" or "False" with a leading
        /// capital.
        /// </summary>
        public static EventStreamEvent VideoInappClosedEvent(UserMessageModel message, bool videoCompleted, int videoType)
        {
            return ES.VideoInappClosedEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                videoCompleted.ToString(),
                videoType.ToStringFast());
        }

        /// <summary>
        /// fps, ram and totalRam use plain ToString, which formats by the current culture. For
        /// example, an fps of 59.5 can be written as "59,5" on locales that use a decimal comma.
        /// </summary>
        public static EventStreamEvent VideoInappStartPerformanceEvent(UserMessageModel message, float fps, double ram, double totalRam, long initSplashTime, int videoType)
        {
            return ES.VideoInappStartPerformanceEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                fps.ToString(),
                ram.ToString(),
                totalRam.ToString(),
                initSplashTime.ToString(),
                videoType.ToStringFast());
        }

        /// <summary>
        /// Takes the same arguments and builds the same layout as VideoInappStartPerformanceEvent,
        /// but routes them to the process-performance event.
        /// </summary>
        public static EventStreamEvent VideoInappProcessPerformanceEvent(UserMessageModel message, float fps, double ram, double totalRam, long initSplashTime, int videoType)
        {
            return ES.VideoInappProcessPerformanceEvent(
                message.Id.ToStringFast(),
                message.Url,
                ((int)message.Data.Type).ToStringFast(),
                message.Priority.ToStringFast(),
                ((int)message.Data.Action).ToStringFast(),
                ActionDataConverter.Convert(message),
                message.EventType.ToStringFast(),
                ContentTypeConverter.Convert(message),
                fps.ToString(),
                ram.ToString(),
                totalRam.ToString(),
                initSplashTime.ToString(),
                videoType.ToStringFast());
        }
    }

    public static class ActionDataConverter
    {
        /// <summary>
        /// Maps both null and empty action data to the literal "null"; any other string is returned
        /// unchanged. Unlike ContentTypeConverter, it needs a non-null message.
        /// </summary>
        public static string Convert(UserMessageModel message)
        {
            if (string.IsNullOrEmpty(message.ActionData))
                return "null";
            return message.ActionData;
        }
    }

    /// <summary>
    /// Zero placeholders for the rotation and next-id fields when an impression has no following
    /// message.
    /// </summary>
    public class InAppConstants
    {
        public const int UnknownRotation = 0;
        public const int UnknownId = 0;
    }
}
