/*
 * Builds icons for an array of SKUs asynchronously, either as bare scene nodes or wrapped in owner
 * views that must also be disposable. Both calls take an optional asset key, empty by default, and
 * a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.View;

namespace BRITEVEX.SkuHandler.API.Factory
{
    public interface ISkuIconFactory
    {
        Task<AbstractNode[]> CreateManyAsync<TModel>(TModel[] skus, string customAssetKey = "", CancellationToken token = default) where TModel : SkuModel;

        /// <summary>
        /// Takes two type parameters: TView is the owner view type to produce, and TModel is the
        /// SKU model type.
        /// </summary>
        Task<TView[]> CreateManyWithViewAsync<TView, TModel>(TModel[] skus, string customAssetKey = "", CancellationToken token = default)
            where TView : class, ISkuOwner, IDisposableOwner, IDisposable
            where TModel : SkuModel;
    }
}
