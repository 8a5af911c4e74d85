/*
 * Immutable set of segment names that decides which features a user has, with names compared
 * case-insensitively. A feature is looked up by its enum name, so GameFeature.MysteryGift matches
 * a segment spelled "mysterygift". Equality and hashing ignore both order and case: the hash XORs
 * case-insensitive string hashes, so {"A","b"} and {"B","a"} are equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SM.Segmentation.API
{
    public class SegmentationProfile : IEquatable<SegmentationProfile>
    {
        public static readonly SegmentationProfile Empty = new SegmentationProfile(new string[0]);

        private readonly HashSet<string> _segments;

        public SegmentationProfile(IEnumerable<string> segments)
        {
            // A null sequence gives an empty profile, and names that differ only in case collapse
            // into one entry.
            _segments = new HashSet<string>(segments ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
        }

        public bool Contains(GameFeature feature)
        {
            return _segments.Contains(feature.ToString());
        }

        public bool Contains(string segment)
        {
            return segment != null && _segments.Contains(segment);
        }

        public bool Overlaps(SegmentationProfile other)
        {
            return other != null && _segments.Overlaps(other._segments);
        }

        public bool Equals(SegmentationProfile other)
        {
            return other != null && _segments.SetEquals(other._segments);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SegmentationProfile);
        }

        public override int GetHashCode()
        {
            return _segments.Aggregate(0, (hash, s) => hash ^ StringComparer.OrdinalIgnoreCase.GetHashCode(s));
        }
    }
}
