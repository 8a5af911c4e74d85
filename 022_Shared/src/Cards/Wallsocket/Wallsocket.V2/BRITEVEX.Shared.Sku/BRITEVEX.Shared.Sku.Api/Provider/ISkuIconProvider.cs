/*
 * Supplies icon nodes for an array of SKUs in two variants, one named for a cache and one for
 * creation. Both are async and take an optional asset key and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.SkuHandler.API.Provider
{
    public interface ISkuIconProvider
    {
        Task<AbstractNode[]> ProvideWithCache<TModel>(TModel[] skus, string customAssetKey = "", CancellationToken token = default) where TModel : SkuModel;
        Task<AbstractNode[]> ProvideWithCreate<TModel>(TModel[] skus, string customAssetKey = "", CancellationToken token = default) where TModel : SkuModel;
    }
}
