/*
 * Immutable value identifying a cell by game field, reel and line index. Equality covers those
 * three values, so equal locations match each other in hash-based collections.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public class IconLocation : IIconLocation, IEquatable<IconLocation>
    {
        private readonly int _reelIndex;
        private readonly int _lineIndex;
        private readonly int _gameFieldIndex;

        public IconLocation(int gameFieldIndex, int reelIndex, int lineIndex)
        {
            _gameFieldIndex = gameFieldIndex;
            _reelIndex = reelIndex;
            _lineIndex = lineIndex;
        }

        public int GameFieldIndex { get { return _gameFieldIndex; } }
        public int ReelIndex { get { return _reelIndex; } }
        public int LineIndex { get { return _lineIndex; } }

        public override int GetHashCode()
        {
            return _gameFieldIndex ^ _lineIndex ^ _reelIndex;
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return false;

            // With no operator overload, == compares references here, which gives a fast path for
            // the same instance.
            if (this == other)
                return true;

            // Requires the exact runtime type, so an instance of a subclass never equals a plain
            // IconLocation.
            if (this.GetType() != other.GetType())
                return false;

            return Equals(other as IconLocation);
        }

        public bool Equals(IconLocation other)
        {
            if (other == null)
                return false;

            if (this == other)
                return true;

            return other.GameFieldIndex == _gameFieldIndex && other.ReelIndex == _reelIndex && other.LineIndex == _lineIndex;
        }
    }
}
