/*
 * Describes one icon on the reels by its location (game field, reel and line), a position number
 * and an icon id. Equality and hashing cover all five values. The class also acts as its own
 * IEqualityComparer, so an instance can be passed to collections or LINQ as a comparer.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public class ReelLinePositionIconInfo : IIconLocation, IEquatable<ReelLinePositionIconInfo>, IEqualityComparer<ReelLinePositionIconInfo>
    {
        public readonly int Position;
        private readonly int _iconId;
        private readonly IconLocation _iconLocation;

        /// <summary>
        /// The parameter order differs from IconLocation's constructor, which takes game field
        /// first; gameFieldIndex is 0 when omitted.
        /// </summary>
        public ReelLinePositionIconInfo(int reelIndex, int lineIndex, int position, int iconId, int gameFieldIndex = 0)
        {
            Position = position;
            _iconId = iconId;
            _iconLocation = new IconLocation(gameFieldIndex, reelIndex, lineIndex);
        }

        public int GameFieldIndex { get { return _iconLocation.GameFieldIndex; } }
        public int ReelIndex { get { return _iconLocation.ReelIndex; } }
        public int LineIndex { get { return _iconLocation.LineIndex; } }
        public int IconId { get { return _iconId; } }

        public override bool Equals(object other)
        {
            if (other == null)
                return false;

            if (this == other)
                return true;

            if (this.GetType() != other.GetType())
                return false;

            return Equals(other as ReelLinePositionIconInfo);
        }

        /// <summary>
        /// Delegates to the comparer overload, so the hash uses the same five values that Equals
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        public bool Equals(ReelLinePositionIconInfo other)
        {
            if (other == null)
                return false;

            if (this == other)
                return true;

            return GameFieldIndex == other.GameFieldIndex && Position == other.Position && ReelIndex == other.ReelIndex && LineIndex == other.LineIndex && IconId == other.IconId;
        }     

        /// <summary>
        /// Calls x.Equals(y), so x must not be null.
        /// </summary>
        public bool Equals(ReelLinePositionIconInfo x, ReelLinePositionIconInfo y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(ReelLinePositionIconInfo obj)
        {
            int hashCode = obj.Position.GetHashCode();

            int fsHashCode = obj.GameFieldIndex.GetHashCode();
            int iconHashCode = obj.IconId.GetHashCode();

            int lineHashCode = obj.LineIndex.GetHashCode();
            int reelHashCode = obj.ReelIndex.GetHashCode();

            return hashCode ^ fsHashCode ^ iconHashCode ^ lineHashCode ^ reelHashCode;
        }
    }
}
