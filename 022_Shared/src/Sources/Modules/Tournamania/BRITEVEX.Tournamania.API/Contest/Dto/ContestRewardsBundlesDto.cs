/*
 * Nests contest rewards: per contest instance id, a set of bundles. Each bundle holds SKU items
 * and a from–to places span. ContestBundleItemSkuDataDto declares no fields.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestRewardsBundlesDto
    {
        public ContestBundlesDto[] bundlesByContestInstance;
    }

    public class ContestBundlesDto
    {
        public long contestInstanceId;
        public ContestBundleDto[] bundles;
    }

    public class ContestBundleDto
    {
        public ContestBunldeItemDto[] items;
        public ContestBundlePlacesDto places;
    }

    public class ContestBundlePlacesDto
    {
        public int from;
        public int to;
    }

    public class ContestBunldeItemDto
    {
        public int skuId;
        public ContestBundleItemSkuDataDto skuData;
    }

    public class ContestBundleItemSkuDataDto
    {
    }
}
