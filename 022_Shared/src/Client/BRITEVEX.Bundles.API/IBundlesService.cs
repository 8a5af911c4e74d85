/*
 * Loads bundle models for an array of ids, either directly or through a cached path.
 */
using System.Threading.Tasks;
using BRITEVEX.Bundles.API.Model;

namespace BRITEVEX.Bundles.API
{
    public interface IBundlesService
    {
        Task<BundleModel[]> GetBundlesList(string[] bundleIds);
    	Task<BundleModel[]> GetBundlesListWithCache(string[] ids);
    }
}
