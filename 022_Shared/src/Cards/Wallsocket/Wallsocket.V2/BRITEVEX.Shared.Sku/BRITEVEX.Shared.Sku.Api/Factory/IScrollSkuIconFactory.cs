/*
 * Setup takes an array of SKUs and reports success as a bool, with an asset key that is empty by
 * default. Create builds a new owner view whose type must also be disposable, and CreateWithOwner
 * takes an existing owner.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.View;

namespace BRITEVEX.SkuHandler.API.Factory
{
    public interface IScrollSkuIconFactory
    {
        Task<bool> Setup<T>(T[] skus, string customAssetKey = "", CancellationToken token = default) where T : SkuModel;
        T Create<T>() where T : class, ISkuOwner, IDisposableOwner, IDisposable;
        T CreateWithOwner<T>(T skuOwner) where T : class, ISkuOwner;
    }
}
