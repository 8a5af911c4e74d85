/*
 * Maps the server's raffle type strings to RaffleType, and returns Invalid for null or any
 * unmapped string.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model
{
    public static class RaffleTypeParser
    {
        private static readonly Dictionary<string, RaffleType> Map = new Dictionary<string, RaffleType>
        {
            {"SILVER", RaffleType.Silver},
            {"GOLD", RaffleType.Golden}
        };

        public static RaffleType Parse(string raw)
        {
            if (raw == null)
            {
                return RaffleType.Invalid;
            }

            RaffleType value;
            // The default dictionary comparer is case-sensitive, so only exactly "SILVER" or
            // "GOLD" match and "gold" gives Invalid.
            if (!Map.TryGetValue(raw, out value))
            {
                return RaffleType.Invalid;
            }

            return value;
        }
    }
}
