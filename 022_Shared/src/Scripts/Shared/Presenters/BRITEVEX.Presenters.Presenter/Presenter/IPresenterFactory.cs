/*
 * Creates presenters, either for a view the caller supplies or by creating the view itself, with
 * optional parameters, async loading, a tag for multi-view creation and an isInitialize flag.
 */
using ContentSystem.Scenes;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Presenters.Presenter
{
    public interface IPresenterFactory
    {
        /// <summary>
        /// TPresenter appears only in return types, so callers must always give the type arguments
        /// explicitly.
        /// </summary>
        TPresenter Create<TPresenter, TPresenterView>(TPresenterView view)
            where TPresenterView : IPresenterView;

        TPresenter CreateWithParam<TPresenter, TPresenterView, TParam>(TPresenterView view, TParam parameter)
            where TPresenterView : IPresenterView;

        /// <summary>
        /// Parameters arrive as an object array, so their types and order are not checked at
        /// compile time.
        /// </summary>
        TPresenter CreateWithParameters<TPresenter, TPresenterView>(TPresenterView view, params object[] parameters)
            where TPresenterView : IPresenterView;

        /// <summary>
        /// View-creating forms require TCreateView to be an IDisposableOwner; isInitialize defaults
        /// to false.
        /// </summary>
        TPresenter CreateWithView<TPresenter, TCreateView>(bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView;

        /// <summary>
        /// Async forms also require the view to be IDisposable and take a CancellationToken.
        /// </summary>
        Task<TPresenter> CreateWithViewAsync<TPresenter, TCreateView>(CancellationToken token, bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable;

        /// <summary>
        /// Multi-view forms add a tag of any type TTag next to the token.
        /// </summary>
        Task<TPresenter> CreateWithMultiViewAsync<TPresenter, TCreateView, TTag>(CancellationToken token, TTag tag,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable;

        TPresenter CreateWithViewWithParam<TPresenter, TCreateView, TParam>(TParam parameter,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView;

        Task<TPresenter> CreateWithViewWithParamAsync<TPresenter, TCreateView, TParam>(TParam parameter, CancellationToken token,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable;

        Task<TPresenter> CreateWithMultiViewWithParamAsync<TPresenter, TCreateView, TParam, TTag>(TParam parameter,
            CancellationToken token, TTag tag, bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable;
    }
}
