/*
 * Defines a closed set of coupon kinds as shared static instances, each with a numeric id, a
 * display name and a reward category. Every constructor call registers its instance in a static
 * dictionary keyed by id. GetCouponKindById uses that dictionary to turn a server id back into an
 * instance, and falls back to Unsupported when the id is unknown. Equality and hashing go by id
 * alone, and a separate operator compares a CouponType value with a kind by its integer value.
 * Static fields depend on textual order: the dictionary must come first and CardOptionIds last.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CouponKind
    {
        /// <summary>
        /// This must stay the first static field. C# runs static initializers in textual order, and
        /// each instance below calls Add on this dictionary from its constructor. If it moved
        /// lower, type initialization would fail with a null reference.
        /// </summary>
        private static readonly Dictionary<int, CouponKind> CouponKinds = new Dictionary<int, CouponKind>();
        /// <summary>
        /// Id -1 is what GetCouponKindById returns for any id that is not registered. Its reward
        /// type is Unknown.
        /// </summary>
        public static readonly CouponKind Unsupported = new CouponKind(-1, "Unsupported", CouponRewardType.Unknown);

        /// <summary>
        /// Ids must be unique across all kinds, including subclass instances, because
        /// Dictionary.Add throws on a duplicate key and that would fail the type's whole static
        /// initialization. Declaration order does not follow id order (65 comes before 64), and
        /// lookups do not depend on it.
        /// </summary>
        public static readonly CouponKind FreeCoins = new CouponKind(1, "Free Coins", CouponRewardType.Coins);
        public static readonly CouponKind FreeSpins5 = new CouponKind(2, "Free Spins 5", CouponRewardType.FreeSpins);
        public static readonly CouponKind FreeSpins10 = new CouponKind(3, "Free Spins 10", CouponRewardType.FreeSpins);
        public static readonly CouponKind UserBonus = new CouponKind(4, "User Bonus", CouponRewardType.Unknown);
        public static readonly CouponKind MysteryGift = new CouponKind(63, "Mystery Gift", CouponRewardType.MysteryGift);
        public static readonly CouponKind CollectiblesCard = new CouponKind(65, "Collectibles card gift", CouponRewardType.CollectiblesCards);
        public static readonly CouponKind GiftAfterPurchaseOption1 = new CouponKind(64, "Gift After Purchase Option 1", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOption2 = new CouponKind(66, "Gift After Purchase Option 2", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOption3 = new CouponKind(67, "Gift After Purchase Option 3", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOption4 = new CouponKind(68, "Gift After Purchase Option 4", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOption5 = new CouponKind(69, "Gift After Purchase Option 5", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOption6 = new CouponKind(70, "Gift After Purchase Option 6", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionBells = new CouponKind(71, "Gift After Purchase Option Bells", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionLeaf = new CouponKind(72, "Gift After Purchase Option Leaf", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionLucy = new CouponKind(73, "Gift After Purchase Option Lucy", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionHeart = new CouponKind(74, "Gift After Purchase Option Heart", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionTurkey = new CouponKind(75, "Gift After Purchase Option Turkey", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionHat = new CouponKind(76, "Gift After Purchase Option Hat", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionEgg = new CouponKind(77, "Gift After Purchase Option Egg", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionHappyNewYear = new CouponKind(78, "Gift After Purchase Option Happy New Year", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GiftAfterPurchaseOptionPumpkin = new CouponKind(79, "Gift After Purchase Option Pumpkin", CouponRewardType.GiftAfterPurchase);
        /// <summary>
        /// From here on, every kind reports GiftAfterPurchase as its reward type whatever its name.
        /// Code that switches on RewardType treats them the same as the option kinds above.
        /// </summary>
        public static readonly CouponKind First5ClickersGet500Coins = new CouponKind(10, "First 5 Clickers Get 500 Coins", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind First5ClickersGet200Coins = new CouponKind(14, "First 5 Clickers Get 200 Coins", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind First5ClickersGet200Coins2 = new CouponKind(62, "First 5 Clickers Get 200 Coins 62", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind First5ClickersGet300Coins = new CouponKind(12, "First 5 Clickers Get 300 coins", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind First5ClickersGet1000Coins = new CouponKind(24, "First 5 clickers get 1000 coins", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType1 = new CouponKind(80, "Breast Cancer Awareness Type 1", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType2 = new CouponKind(81, "Breast Cancer Awareness Type 2", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType3 = new CouponKind(82, "Breast Cancer Awareness Type 3", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType4 = new CouponKind(83, "Breast Cancer Awareness Type 4", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType5 = new CouponKind(84, "Breast Cancer Awareness Type 5", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind BreastCancerAwarenessType6 = new CouponKind(85, "Breast Cancer Awareness Type 6", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType1 = new CouponKind(86, "Piggy Birthday Type 1", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType2 = new CouponKind(87, "Piggy Birthday Type 2", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType3 = new CouponKind(88, "Piggy Birthday Type 3", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType4 = new CouponKind(89, "Piggy Birthday Type 4", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType5 = new CouponKind(90, "Piggy Birthday Type 5", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind PiggyBirthdayType6 = new CouponKind(91, "Piggy Birthday Type 6", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GifrCardType7 = new CouponKind(92, "Type 7", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GifrCardType8 = new CouponKind(93, "Type 8", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind GifrCardMGAP = new CouponKind(94, "MGAP card", CouponRewardType.GiftAfterPurchase);
        public static readonly CouponKind SecondCurrencyGift = new CouponKind(95, "Gems gift", CouponRewardType.SecondCurrency);

        /// <summary>
        /// The constructor is protected, so only this class and its subclasses create kinds.
        /// Registration happens as a side effect, which makes every new instance reachable through
        /// GetCouponKindById.
        /// </summary>
        protected CouponKind(int id, string name, CouponRewardType rewardType = CouponRewardType.Unknown)
        {
            _id = id;
            Name = name;
            RewardType = rewardType;
            // A second instance with the same id throws ArgumentException here.
            CouponKinds.Add(id, this);
        }

        private readonly int _id;

        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Name and RewardType can be set on shared static instances. A change is seen by every
        /// holder of that kind and by later lookups.
        /// </summary>
        public string Name { get; set; }

        public CouponRewardType RewardType { get; set; }

        /// <summary>
        /// Compares ids only, so two distinct instances with the same id count as equal. The object
        /// overload ensures other is non-null.
        /// </summary>
        protected bool Equals(CouponKind other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance, even with a matching id.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((CouponKind)obj);
        }

        public override int GetHashCode()
        {
            // Hashing the id keeps the hash consistent with Equals, so kinds work as dictionary
            // and set keys.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Compares the enum's integer value with Id; for example, a CouponType with value 63
        /// equals MysteryGift. A null kind makes == false and therefore != true. Only the
        /// enum-first operand order is defined, so CouponKind == CouponKind stays a reference
        /// comparison.
        /// </summary>
        public static bool operator ==(CouponType type, CouponKind kind)
        {
            return !ReferenceEquals(kind, null) && (int)type == kind.Id;
        }

        public static bool operator !=(CouponType type, CouponKind kind)
        {
            return !(type == kind);
        }

        public static CouponKind GetCouponKindById(int id)
        {
            CouponKind result;
            // On a miss, TryGetValue leaves result null and the ?? turns it into Unsupported.
            // GetCouponKindById(63) gives MysteryGift and GetCouponKindById(5) gives Unsupported,
            // so this never returns null.
            CouponKinds.TryGetValue(id, out result);
            return result ?? Unsupported;
        }

        public override string ToString()
        {
            // Produces, for example, "Mystery Gift (63)".
            return string.Format("{0} ({1})", Name, Id);
        }

        /// <summary>
        /// Must be declared after the instances it lists, or static initialization would store
        /// nulls. It holds kind objects, not raw ids, ordered from option 6 down to option 1.
        /// </summary>
        public static readonly CouponKind[] CardOptionIds =
        {
            GiftAfterPurchaseOption6,
            GiftAfterPurchaseOption5,
            GiftAfterPurchaseOption4,
            GiftAfterPurchaseOption3,
            GiftAfterPurchaseOption2,
            GiftAfterPurchaseOption1
        };
    }
}
