/*
 * Immutable title and message pair; null arguments become empty strings, and the one-argument
 * constructor uses an empty title.
 */
namespace SYDENOR.Common.SocialNetwork
{
    public class SocialMessage : ISocialMessage
    {
        public SocialMessage(string title, string message)
        {
            Title = title ?? string.Empty;
            Message = message ?? string.Empty;
        }

        public SocialMessage(string message) : this(string.Empty, message)
        {
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
    }
}
