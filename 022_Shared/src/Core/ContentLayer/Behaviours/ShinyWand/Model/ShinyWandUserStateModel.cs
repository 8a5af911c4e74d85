/*
 * Wand count with its expiration time. HasWands is true only when the amount is positive.
 */
using System;

namespace BRITEVEX.ShinyWand.Api.Model
{
    public class ShinyWandUserStateModel
    {
        public readonly int Amount;
        public readonly DateTime Expiration;

        public ShinyWandUserStateModel(int amount, DateTime expiration)
        {
            Amount = amount;
            Expiration = expiration;
        }

        public bool HasWands => Amount > 0;
    }
}
