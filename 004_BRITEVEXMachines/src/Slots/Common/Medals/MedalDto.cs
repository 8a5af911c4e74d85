/*
 * Carries the data for one medal: an id, an amount, a holder id and a first-animation flag.
 * Equality compares all four fields by value.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Medals
{
    public class MedalDto : IEquatable<MedalDto>
    {
        public int MedalId;
        public int MedalsAmount;
        public int HolderId;
        public bool IsFirstAnimation;

        public MedalDto(int medalId, int medalsAmount, int holderId, bool isFirstAnimation)
        {
            MedalId = medalId;
            MedalsAmount = medalsAmount;
            HolderId = holderId;
            IsFirstAnimation = isFirstAnimation;
        }

        /// <summary>
        /// Returns false for a null argument; otherwise true only when all four fields match.
        /// </summary>
        public bool Equals(MedalDto other)
        {
            return !ReferenceEquals(other, null)
                && MedalId == other.MedalId && MedalsAmount == other.MedalsAmount 
                && HolderId == other.HolderId && IsFirstAnimation == other.IsFirstAnimation;
        }
    }
}
