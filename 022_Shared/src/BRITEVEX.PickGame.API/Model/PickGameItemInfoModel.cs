/*
 * Describes one cell of a pick game: its position, a type that can change and the bundle it holds.
 * RealItemType refines a small prize into a more specific type by looking at the bundle's sku ids.
 * Update is the only way to change the type after construction, and IsBlocked follows from it.
 */
using BRITEVEX.Bundles.API.Model;
using BRITEVEX.PickGame.API.Enum;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameItemInfoModel
    {
        public readonly int Position;

        public PickGameItemInfoModel(int position, PickGameItemType type, BundleModel bundleModel)
        {
            Position = position;
            Type = type;
            BundleModel = bundleModel;
        }

        public BundleModel BundleModel { get; private set; }

        public PickGameItemType Type { get; private set; }

        /// <summary>
        /// Any type except Available counts as blocked, including Unknown and Empty.
        /// </summary>
        public bool IsBlocked => Type != PickGameItemType.Available;

        public PickGameItemType RealItemType
        {
            get
            {
                // With the Empty bundle, the stored type is returned unchanged, whatever it is.
                if (BundleModel == BundleModel.Empty)
                {
                    return Type;
                }

                switch (Type)
                {
                    case PickGameItemType.Empty:
                    case PickGameItemType.Available:
                        return Type;
                    case PickGameItemType.SmallPrize:
                        return GetSmallPrizeRealItemType();
                    // With a real bundle, any type other than Empty, Available or SmallPrize
                    // resolves to Unknown.
                    default:
                        return PickGameItemType.Unknown;
                }
            }
        }

        public static readonly PickGameItemInfoModel Empty = new PickGameItemInfoModel(0, PickGameItemType.Unknown, BundleModel.Empty);

        /// <summary>
        /// Mutates in place, so RealItemType and IsBlocked change for every holder of this
        /// instance.
        /// </summary>
        public void Update(PickGameItemType type)
        {
            Type = type;
        }

        /// <summary>
        /// Walks the sku units in bundle order, and the first unit whose id matches a case decides
        /// the result. Example: units with ids "5", "43" and "37" give SlotoCards. With no match
        /// the result is Unknown.
        /// </summary>
        private PickGameItemType GetSmallPrizeRealItemType()
        {
            foreach (var model in BundleModel.AllSkuUnits)
            {
                var skuId = model.SkuId;
                switch (skuId)
                {
                    case "37":
                        return PickGameItemType.Gems;
                    case "43":
                        return PickGameItemType.SlotoCards;
                    case "114":
                        return PickGameItemType.MilestoneUpgrade;
                    case "0":
                        return PickGameItemType.SmallPrize;
                }
            }

            return PickGameItemType.Unknown;
        }
    }
}
