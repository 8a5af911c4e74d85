/*
 * Replay choices for new subscribers; Messenger replays only for LastMessage, ReplayLast,
 * MessagesSentDuringTheLastSecond and Flattened.
 */
namespace Messaging
{
    public enum MessageReplayMode
    {
        None,
        LastMessage,
        ReplayLast,
        WithoutLastMessage,
        MessagesSentDuringTheLastSecond,
        Flattened,
        Accept,
        NodeVersion
    }
}
