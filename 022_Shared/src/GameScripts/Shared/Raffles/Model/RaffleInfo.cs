/*
 * Holds one upcoming raffle's id, draw time and prizes, where Id -1 and DateTime ticks 0 mark an
 * unset raffle.
 */
using System;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RaffleInfo
    {
        public const long InvalidRaffleId = -1;
        public long Id = InvalidRaffleId;
        public DateTime DrawTime = DateTime.FromBinary(0L);
        public long FirstPlacePrize;
        public long SecondPlacePrize;
        public long AdditionalPlacesCount;
    }
}
