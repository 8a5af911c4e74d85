namespace Messaging
{
    /// <summary>Which of the messages a messenger got before a subscription it hands to the new subscriber.</summary>
    public enum MessageReplayMode
    {
        /// <summary>None: only messages that come after subscribing.</summary>
        None,
        /// <summary>The last message of the type, then the new ones.</summary>
        LastMessage,
        ReplayLast,
        /// <summary>Only the new ones.</summary>
        WithoutLastMessage,
        /// <summary>The messages of the type that came in the last second.</summary>
        MessagesSentDuringTheLastSecond,
        /// <summary>Every message of the type the messenger keeps, in order.</summary>
        Flattened,
        Accept,
        NodeVersion
    }
}
