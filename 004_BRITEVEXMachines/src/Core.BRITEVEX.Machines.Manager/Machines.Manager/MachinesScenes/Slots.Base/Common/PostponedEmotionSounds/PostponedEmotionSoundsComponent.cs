/*
 * Plays emotion sounds for a win amount from two triggers. At reel stop it uses the current
 * response's win, but only while ShouldPlay is set. It also plays whenever a
 * PostponedEmotionSoundsEvent arrives, using the amount carried by the event.
 */
using Core.Controllers.Infra.Events;

using Evtero;

using ReelsEngine.BaseGame.Components.GameComponents;

using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds
{
    public class PostponedEmotionSoundsComponent : EmotionsGameComponent
    {
        /// <summary>
        /// Set from outside. While it is false, reel stops play nothing and only the event path can
        /// trigger a sound.
        /// </summary>
        public bool ShouldPlay;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="game">Game instance.</param>
        /// <param name="betManager">Bet manager.</param>
        public PostponedEmotionSoundsComponent(Game game, BetManager betManager)
            : base(game, betManager)
        {
            // Default threshold factor, which the ante-bet subclass can replace through
            // SetMultiplier.
            Multiplier = 3;
        }

        protected override void OnReelStop(BRITEVEX.Machines.Networking.Model.SpinResponseEx current, BRITEVEX.Machines.Networking.Model.SpinResponseEx previous)
        {
            if (ShouldPlay)
            {
                Play(current.WinAmount);            
            }
        }
        
        protected override bool HandleEvent(IEvent e)
        {
            var emotionEvent = e as PostponedEmotionSoundsEvent;
            if (emotionEvent != null)
            {
                Play(emotionEvent.WinAmount);
                // This event type is consumed here and is never passed on to base.HandleEvent.
                return false;
            }

            return base.HandleEvent(e);
        }
    }
}
