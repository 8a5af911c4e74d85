/*
 * Turns bundle DTOs into bundle models asynchronously, either a whole array at once or one DTO at
 * a time.
 */
using System.Threading.Tasks;
using BRITEVEX.Bundles.API.Model;
using BRITEVEX.Bundles.API.Model.Dto;

namespace BRITEVEX.Bundles.API
{
    public interface IBundlesModelBuilder
    {
    	Task<BundleModel[]> BuildBundlesModelList(BundleDto[] bundleDtoList);
    	Task<BundleModel> BuildBundleModel(BundleDto bundleDto);
    }
}
