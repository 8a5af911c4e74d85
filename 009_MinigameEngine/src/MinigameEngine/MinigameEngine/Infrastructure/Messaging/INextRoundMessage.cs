using System;
namespace MinigameEngine.Infrastructure.Messaging
{
    public interface INextRoundMessage : IMessageCore
    {
        /// <summary>
        /// Index of new round.
        /// </summary>
        /// <value>The index.</value>
        int Index { get; }

        /// <summary>
        /// New round message.
        /// </summary>
        /// <value>The round message.</value>
        IRoundMessage RoundMessage { get; }

        /// <summary>
        /// Play start animation after previous round has finished event.
        /// </summary>
        /// <value>The play start animation.</value>
        bool PlayStartAnimation { get; set; }

        /// <summary>
        /// Play finish animation after this round has finished event.
        /// </summary>
        /// <value>The play finish animation.</value>
        bool PlayFinishAnimation { get; }
    }

}
