/*
 * Immutable record of expired wands: amount, duration, and album and card ids. IsValid compares by
 * reference against Empty, so a fresh all-zero instance still counts as valid.
 */
using System;

namespace BRITEVEX.ShinyWand.Api.Model
{
    public class ShinyWandExpiredModel
    {
        public static readonly ShinyWandExpiredModel Empty = new ShinyWandExpiredModel(0, TimeSpan.Zero, new int[0], new int[0]);
        
        public readonly int Amount;
        public readonly TimeSpan Duration;
        public readonly int[] Albums;
        public readonly int[] Cards;

        public ShinyWandExpiredModel(int amount, TimeSpan duration, int[] albums, int[] cards)
        {
            Amount = amount;
            Duration = duration;
            Albums = albums;
            Cards = cards;
        }
        
        public bool HasCards => Cards.Length > 0;
        public bool IsValid => this != Empty;
    }
}
