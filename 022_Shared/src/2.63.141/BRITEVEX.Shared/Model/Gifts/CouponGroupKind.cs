/*
 * Registry of coupon group kinds keyed by server group id. Each static instance adds itself to a
 * shared dictionary from its constructor. Lookups map a group id to a kind, find the group that
 * lists a coupon kind, and decide whether a coupon is supported. Equality and hashing use only the
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CouponGroupKind : IEquatable<CouponGroupKind>
    {
        /// <summary>
        /// Declared before the static instances so it exists when their initializers run in textual
        /// order; moved below them, the constructor's Add would hit a null dictionary.
        /// </summary>
        private static readonly Dictionary<int, CouponGroupKind> CouponGroupKinds = new Dictionary<int, CouponGroupKind>();
        private readonly int _id;
        private readonly CouponKind[] _supportedCouponKinds;

        /// <summary>
        /// Unsupported has a null kinds array; the lookups exclude it by equality before reading
        /// SupportedCouponKinds.
        /// </summary>
        public static readonly CouponGroupKind Unsupported = new CouponGroupKind(-1, "Unsupported", null);
        public static readonly CouponGroupKind UserToUser = new CouponGroupKind(1, "UserToUser", new CouponKind[]
        {
            CouponKind.FreeCoins,
            CouponKind.FreeSpins5,
            CouponKind.FreeSpins10
        });
        public static readonly CouponGroupKind MysteryGift = new CouponGroupKind(6, "MysteryGift", new CouponKind[] { CouponKind.MysteryGift });
        // by default a gift-after-purchase should not go through a gifting flow, so supported kinds should remain empty.
        // Backend can send MysteryGift coupon groups inside a GaP group. If these coupons are supported (e.g. show a dialog flow), this is accounted for in the CouponGroupKind.IsCouponSupported() function.
        public static readonly CouponGroupKind GiftAfterPurchase = new CouponGroupKind(7, "GiftAfterPurchase", new CouponKind[] { });
        public static readonly CouponGroupKind CollectiblesCard = new CouponGroupKind(8, "Collectibles", new CouponKind[] { CouponKind.CollectiblesCard });

        /// <summary>
        /// Protected, so subclasses can add kinds; every instance registers under its id.
        /// </summary>
        protected CouponGroupKind(int id, string name, CouponKind[] couponKinds)
        {
            _id = id;
            _supportedCouponKinds = couponKinds;
            Name = name;

            // Dictionary.Add throws on a duplicate key, so two kinds created with the same id fail
            // at type initialization.
            CouponGroupKinds.Add(id, this);
        }

        public int Id => _id;

        public string Name { get; set; }

        public CouponKind[] SupportedCouponKinds => _supportedCouponKinds;

        /// <summary>
        /// Compares ids only, so two instances with the same id and different names would be equal.
        /// </summary>
        public bool Equals(CouponGroupKind other) => Id == other.Id;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a subclass instance never equals a base instance
            // with the same id.
            if (obj.GetType() != GetType()) return false;
            return Equals((CouponGroupKind)obj);
        }

        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// Unknown ids fall back to Unsupported rather than null; for example, id 3 returns
        /// Unsupported.
        /// </summary>
        public static CouponGroupKind GetCouponGroupKindById(int id)
        {
            CouponGroupKinds.TryGetValue(id, out var kind);
            return kind ?? Unsupported;
        }

        public static CouponGroupKind GetGroupKindBySupportedCouponKind(CouponKind couponKind)
        {
            // Returns the first non-Unsupported group whose list contains couponKind. With no
            // match, FirstOrDefault yields a default pair whose Value is null. For example,
            // FreeSpins5 gives UserToUser.
            return CouponGroupKinds.FirstOrDefault(g => !g.Value.Equals(Unsupported) && g.Value.SupportedCouponKinds.Contains(couponKind)).Value;
        }

        /// <summary>
        /// for giftafterpurchase coupons we get back a GAP group and various typeIds, e.g. mysteryGiftIds
        /// </summary>
        public static CouponGroupKind GetCouponGroupKindByCouponId(CouponKind couponKind)
        { 
            // Same search as GetGroupKindBySupportedCouponKind written as a loop; it returns null
            // when no group lists couponKind.
            foreach (var item in CouponGroupKinds)
            {
                if (!item.Value.Equals(Unsupported) && item.Value.SupportedCouponKinds.Contains(couponKind))
                {
                    return item.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Known group with an empty kinds list: true. Known group with kinds: true only if the
        /// coupon's type id resolves to a listed kind. For example, group 6 with a type resolving
        /// to MysteryGift is true, and an unknown group id is false.
        /// </summary>
        public static bool IsCouponSupported(Coupon coupon)
        {
            var couponGroupKind = GetCouponGroupKindById(coupon.groupId);
            if (couponGroupKind != null && !couponGroupKind.Equals(Unsupported) && couponGroupKind.SupportedCouponKinds != null)
            {
                if (couponGroupKind.SupportedCouponKinds.Length == 0)
                {
                    return true;
                }
                else
                {
                    return couponGroupKind.SupportedCouponKinds.Contains(Gifts.CouponKind.GetCouponKindById(coupon.typeId));
                }
            }
            return false;
        }

        /// <summary>
        /// Prints as Name (Id), for example "MysteryGift (6)".
        /// </summary>
        public override string ToString() => $"{Name} ({Id})";
    }
}
