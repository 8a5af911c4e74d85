namespace MinigameEngine.Core.Messaging
{
    using MinigameEngine.Infrastructure.Messaging;

    public class BaseMessage : IMessageCore
    {
        /// <summary>The message a sub-game sends its own mini round (MiniGame256's jackpot and board games): the xml
        /// method SubgameMiniMessage.</summary>
        public const MessageResult SubgameMiniMessage = MessageResult.SubgameMiniMessage;

        public bool IsRestore { get; set; }

        public MessageResult Result { get; set; }

        public string Name { get; set; }

        public bool Force { get; set; }
    }
}
