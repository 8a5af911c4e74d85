/*
 * Describes one deeplink by its link type, base URL and extra data, and compares deeplinks by
 * value. The constructor copies the extras into a read-only dictionary without the link and
 * linkType entries. As a result, two links that differ only in those keys count as equal. Equals
 * then compares the type, the URL, the number of entries and every key-value pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Deeplinking
{
    public sealed class DeepLinkInfo : IEquatable<DeepLinkInfo>
    {
        public readonly LinkType Type;
        public readonly string BaseUrl;
        public readonly IReadOnlyDictionary<string, string> ExtraData;

        public DeepLinkInfo(LinkType type, string baseUrl, IDictionary<string, string> extra)
        {
            // ToDictionary makes a new dictionary, so later changes to the caller's dictionary do
            // not reach this object.
            ExtraData = new ReadOnlyDictionary<string, string>(
                extra
                    .Where(p => !p.Key.Equals("link") && !p.Key.Equals("linkType"))
                    .ToDictionary(p => p.Key, p => p.Value));

            BaseUrl = baseUrl;
            Type = type;
        }

        public bool Equals(DeepLinkInfo other)
        {
            if (Type != other.Type)
            {
                return false;
            }

            if (BaseUrl != other.BaseUrl)
            {
                return false;
            }

            // Equal counts, plus every pair of the other object being found with the same value in
            // this one, mean that both objects hold exactly the same pairs.
            if (ExtraData.Keys.Count() != other.ExtraData.Keys.Count())
            {
                return false;
            }

            foreach (var pair in other.ExtraData)
            {
                if (!ExtraData.ContainsKey(pair.Key) || ExtraData[pair.Key] != pair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a DeepLinkInfo compares as unequal.
            if (ReferenceEquals(null, obj)) return false;
            return obj is DeepLinkInfo && Equals((DeepLinkInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (((int) Type*397) ^ (BaseUrl != null ? BaseUrl.GetHashCode() : 0))*397 ^ (ExtraData != null ? ExtraData.GetHashCode() : 0);
            }
        }
    }
}
