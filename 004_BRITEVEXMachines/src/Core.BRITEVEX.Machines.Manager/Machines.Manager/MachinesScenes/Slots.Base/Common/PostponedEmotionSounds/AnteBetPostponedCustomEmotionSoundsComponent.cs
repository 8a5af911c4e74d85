/*
 * Makes the postponed emotion sound depend on the composite total bet. A win qualifies when it
 * reaches the current total bet times Multiplier, which keeps the inherited default until
 * SetMultiplier changes it.
 */
using Evtero;
using ReelsEngine.BaseGame.Components;

using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds
{
    internal class AnteBetPostponedCustomEmotionSoundsComponent : PostponedCustomEmotionSoundsComponent
    {
        private readonly ICompositeTotalBet _totalBetComponent;

        public AnteBetPostponedCustomEmotionSoundsComponent(Game game, BetManager betManager, ICompositeTotalBet totalBetComponent) : base(game, betManager)
        {
            _totalBetComponent = totalBetComponent;
        }

        public void SetMultiplier(int multiplier)
        {
            Multiplier = multiplier;
        }

        /// <summary>
        /// Example: a total bet of 2.5 with multiplier 3 gives a threshold of 7.5, and a win of
        /// exactly 7.5 already qualifies.
        /// </summary>
        protected override bool ShouldPlaySound(double winAmount)
        {
            return winAmount >= _totalBetComponent.CurrentTotalBet * Multiplier;
        }
    }
}
