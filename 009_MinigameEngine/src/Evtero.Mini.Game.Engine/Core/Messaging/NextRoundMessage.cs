/*
 * Message that starts the round with the given index and carries that round's data.
 */
namespace MinigameEngine.Core.Messaging
{
    using MinigameEngine.Infrastructure.Messaging;

    public class NextRoundMessage : BaseMessage, INextRoundMessage
    {
        /// <summary>
        /// Changes the passed round message: its result becomes InitRound, and a pick count of 0 is
        /// raised to 1. Both start animations are switched on and this message's own result is
        /// None.
        /// </summary>
        public NextRoundMessage(int index, IRoundMessage message)
        {
            PlayFinishAnimation = true;
            PlayStartAnimation = true;
            Index = index;
            RoundMessage = message;
            RoundMessage.Result = MessageResult.InitRound;
            Result = MessageResult.None;
            IsRestore = false;

            if (message.Picks == 0)
            {
                message.Picks = 1;
            }
        }

        public int Index { get; set; }

        public IRoundMessage RoundMessage { get; set; }

        public bool PlayStartAnimation { get; set; }

        public bool PlayFinishAnimation { get; set; }
    }
}
