/*
 * Base for a pick-style bonus game whose subclasses build the first-round and restore messages.
 * The base adds up wins divided by the free-spin multiplier and refuses updates while the game is
 * not active.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
    using System;
    using System.Collections.Generic;

    using MinigameEngine.Core.Messaging;

    using BRITEVEX.Shared.API.Model.GameNRE;

    public abstract class LoveBoatGameBase
    {
        protected double TotalWinAmount;

        public int FirstRoundIndex;

        public bool IsActive;

        public bool IsVideoPlaying;

        public int FreeSpinMultiplier;

        public PickResult LastPickResult;

        public abstract NextRoundMessage CreateFirstRoundMessage();

        public abstract NextRoundMessage CreateRestoreMessage(CommonResponse bonusMessage);

        public virtual void AddWinAmount(double amount)
        {
            // Throws before anything changes, so an inactive game keeps its total and its last
            // pick result.
            this.CheckIfActive();
            if (amount > 0)
            {
                this.LastPickResult = PickResult.Win;
            }

            // Only positive amounts count, and they are first divided by the multiplier; for
            // example, 30 with a FreeSpinMultiplier of 3 adds 10.
            this.TotalWinAmount += amount > 0 ? this.GetNormalAmount(amount) : 0;
        }

        protected double GetNormalAmount(double amount)
        {
            return amount / this.FreeSpinMultiplier;
        }

        protected void CheckIfActive()
        {
            if (!IsActive)
            {
                throw new Exception("This bonus game is not active");
            }
        }

        /// <summary>
        /// Returns 0 to count-1 in order, so a count of zero or less gives an empty list.
        /// </summary>
        protected static List<int> CreateButtonsIndexes(int count)
        {
            var result = new List<int>();

            for (var i = 0; i < count; i++)
            {
                result.Add(i);
            }

            return result;
        }
    }
}
