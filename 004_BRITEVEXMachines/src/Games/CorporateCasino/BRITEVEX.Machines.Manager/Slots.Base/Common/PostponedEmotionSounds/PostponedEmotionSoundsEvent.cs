/*
 * Carries a win amount to PostponedEmotionSoundsComponent, which plays its emotion sound when the
 * event arrives.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds
{
    public class PostponedEmotionSoundsEvent : IEvent
    {
        public readonly double WinAmount;
        public PostponedEmotionSoundsEvent(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
