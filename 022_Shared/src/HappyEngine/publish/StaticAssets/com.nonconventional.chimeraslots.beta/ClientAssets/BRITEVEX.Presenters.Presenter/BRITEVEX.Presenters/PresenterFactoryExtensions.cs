/*
 * Creates one view and presenter per parameter concurrently; every creation starts before any of
 * them is awaited.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.Presenters
{
    public static class PresenterFactoryExtensions
    {
        public static async Task<TPresenter[]> CreateWithViewWithParamManyAsync<TPresenter, TCreateView, TParam>
            (this IPresenterFactory presenterFactory, TParam[]  parameters, CancellationToken token)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable
        {
            var tasks = new System.Collections.Generic.List<Task<TPresenter>>();
            foreach (var tParam in parameters)
            {
                var createViewAsync = presenterFactory.CreateWithViewWithParamAsync<TPresenter, TCreateView, TParam>(tParam, token);
                tasks.Add(createViewAsync);
            }

            // WhenAll keeps the order of the parameters. Creations that return default appear as
            // default entries, any exception faults the whole task, and an empty array gives an
            // empty result.
            return await Task.WhenAll(tasks);
        }
    }
}
