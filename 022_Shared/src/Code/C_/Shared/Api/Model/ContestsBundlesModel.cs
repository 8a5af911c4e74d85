/*
 * Converts a ContestRewardsBundlesDto into nested read-only models: for each contest instance a
 * group of bundles, and for each bundle a set of reward items plus the range of places it pays.
 * ContestsBundlesModelBuilder walks the DTO top-down. A null DTO at any level becomes that level's
 * shared Empty instance instead of failing. Lookups then go through ContestsGroupBundlesModel by
 * contest instance id and, inside a group, by reward sku.
 */
using System;
using Core.Utils;
using System.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Tournamania.API.Model
{
    public class ContestsGroupBundlesModel
    {
        public static readonly ContestsGroupBundlesModel Empty = new ContestsGroupBundlesModel(Array<SingleContestBundlesGroupModel>.Empty);
        public readonly SingleContestBundlesGroupModel[] ContestsBundlesesList;

        public ContestsGroupBundlesModel(SingleContestBundlesGroupModel[] bundlesesList)
        {
            ContestsBundlesesList = bundlesesList;
        }

        public SingleContestBundlesGroupModel GetContestBundlesByContestId(long contestInstanceId)
        {
            // Returns the first group with a matching id, or Empty (id 0, no bundles) when none
            // match, so callers never receive null. A group built from a null DTO also carries id
            // 0.
            var bundles = ContestsBundlesesList.FirstOrDefault(contest => contest.ContestInstanceId == contestInstanceId) ?? SingleContestBundlesGroupModel.Empty;
            return bundles;
        }
    }

    public class SingleContestBundlesGroupModel
    {
        public static readonly SingleContestBundlesGroupModel Empty = new SingleContestBundlesGroupModel(0, Array<SingleBundleModel>.Empty);
        public readonly long ContestInstanceId;
        public readonly SingleBundleModel[] ContestBundlesList;

        public SingleContestBundlesGroupModel(long contestInstanceId, SingleBundleModel[] contestBundlesesList)
        {
            ContestInstanceId = contestInstanceId;
            ContestBundlesList = contestBundlesesList;
        }

        /// <summary>
        /// Highest last place, PlacesRange.To, among bundles that include the given sku; -1 if none
        /// does. Example: coins in bundles for places 1–3 and 4–10 gives 10.
        /// </summary>
        public long MaxRewardPlaceByRewardSkuId(SkuId skuId)
        {
            int maxPlace = -1;
            foreach (var contestBundle in ContestBundlesList)
            {
                if (contestBundle.HasRewardBySkuId(skuId))
                {
                    maxPlace = Math.Max(maxPlace, contestBundle.PlacesRange.To);
                }
            }

            return maxPlace;
        }
    }

    public class SingleBundleModel
    {
        public readonly BundleItemModel[] ItemsList;

        public readonly BundlePlacesModel PlacesRange;
        /// <summary>
        /// Empty has places -1 to -1 and no items, so it never matches a sku and never raises
        /// MaxRewardPlaceByRewardSkuId above -1.
        /// </summary>
        public static readonly SingleBundleModel Empty = new SingleBundleModel(Array<BundleItemModel>.Empty, new BundlePlacesModel(-1, -1));

        public SingleBundleModel(BundleItemModel[] items, BundlePlacesModel placesRange)
        {
            ItemsList = items;
            PlacesRange = placesRange;
        }

        public bool HasRewardBySkuId(SkuId skuId)
        {
            return ItemsList.Any(item => item.SkuId == skuId);
        }
    }

    public class BundlePlacesModel
    {
        public static readonly BundlePlacesModel Empty = new BundlePlacesModel(-1, -1);

        public readonly int From;
        public readonly int To;

        public BundlePlacesModel(int from, int to)
        {
            From = from;
            To = to;
        }
    }

    public class BundleItemModel
    {
        public static readonly BundleItemModel Empty = new BundleItemModel(SkuId.Unknown, new BundleItemSkuDataModel());

        public SkuId SkuId;
        public BundleItemSkuDataModel SkuData;

        public BundleItemModel(SkuId skuId, BundleItemSkuDataModel skuData)
        {
            SkuId = skuId;
            SkuData = skuData;
        }
    }

    /// <summary>
    /// Has no members; the builder attaches a new instance to every item, so no sku payload is
    /// carried.
    /// </summary>
    public class BundleItemSkuDataModel
    {
    }

    public class ContestsBundlesModelBuilder
    {

        /// <summary>
        /// A null DTO yields ContestsGroupBundlesModel.Empty; otherwise each contest entry is
        /// converted in order, keeping array positions.
        /// </summary>
        public ContestsGroupBundlesModel BuildContestsGroupRewardsBundles(ContestRewardsBundlesDto dto)
        {
            if (dto == null)
            {
                return ContestsGroupBundlesModel.Empty;
            }

            var allContestBundles = dto
                .bundlesByContestInstance
                .Select(BuildSingleContestBundles)
                .ToArray();
            var data = new ContestsGroupBundlesModel(allContestBundles);
            return data;
        }

        private SingleContestBundlesGroupModel BuildSingleContestBundles(ContestBundlesDto dto)
        {
            if (dto == null)
            {
                return SingleContestBundlesGroupModel.Empty;
            }

            // Bundles keep the DTO's order; a null entry becomes SingleBundleModel.Empty rather
            // than being dropped.
            var bundles = dto.bundles
                .Select(BuildsingleBundle)
                .ToArray();
            var data = new SingleContestBundlesGroupModel(dto.contestInstanceId, bundles);
            return data;
        }

        private SingleBundleModel BuildsingleBundle(ContestBundleDto dto)
        {
            if (dto == null)
            {
                return SingleBundleModel.Empty;
            }

            var bundleItems = dto.items.Select(BuildBundleItem).ToArray();
            // Copies the DTO's from and to place bounds unchanged.
            var placesRange = new BundlePlacesModel(dto.places.from, dto.places.to);
            var data = new SingleBundleModel(bundleItems, placesRange);
            return data;
        }

        private BundleItemModel BuildBundleItem(ContestBunldeItemDto dto)
        {
            if (dto == null)
            {
                return BundleItemModel.Empty;
            }

            // The DTO's skuId is cast to long and then to SkuId; a null item becomes
            // BundleItemModel.Empty, whose SkuId is SkuId.Unknown.
            var data = new BundleItemModel((SkuId)(long)dto.skuId, new BundleItemSkuDataModel());
            return data;
        }
    }
}
