/*
 * Common fields shared by engine messages: a result code, a name, and restore and force flags.
 */
namespace MinigameEngine.Core.Messaging
{
    using MinigameEngine.Infrastructure.Messaging;

    public class BaseMessage : IMessageCore
    {
        /// <summary>
        /// Exposes the SubgameMiniMessage enum member as a constant on the class.
        /// </summary>
        public const MessageResult SubgameMiniMessage = MessageResult.SubgameMiniMessage;

        public bool IsRestore { get; set; }

        public MessageResult Result { get; set; }

        public string Name { get; set; }

        public bool Force { get; set; }
    }
}
