/*
 * Builds presenters by pairing a view with a presenter resolved from the container. Each method
 * wraps the view in a new PresenterParameters and hands it, with any extra argument, to
 * IPresenterResolver. The Create methods take an existing view, while the WithView methods first
 * build one through IUIFactory. The async variants await view creation and then check the token,
 * so a view that finishes after cancellation is disposed instead of being given a presenter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Ext;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Presenters.Presenter
{
    public class PresenterFactory : IPresenterFactory
    {
        private readonly IPresenterResolver _presenterResolver;
        private readonly IUIFactory _uiFactory;

        public PresenterFactory(IPresenterResolver presenterResolver, IUIFactory uiFactory)
        {
            _presenterResolver = presenterResolver;
            _uiFactory = uiFactory;
        }


        /// <summary>
        /// Uses a view the caller already owns; no view is created or disposed here.
        /// </summary>
        public TPresenter Create<TPresenter, TPresenterView>(TPresenterView view) where TPresenterView : IPresenterView
        {
            var presenter = _presenterResolver.Resolve<TPresenter>(new PresenterParameters {View = view});
            return presenter;
        }

        public TPresenter CreateWithParam<TPresenter, TPresenterView, TParam>(TPresenterView view, TParam parameter)
            where TPresenterView : IPresenterView
        {
            var presenter =
                _presenterResolver.Resolve<TPresenter, TParam>(new PresenterParameters {View = view}, parameter);
            return presenter;
        }

        /// <summary>
        /// Each extra argument is matched to a constructor parameter by its runtime type in
        /// PresenterResolver.ResolveWithArray.
        /// </summary>
        public TPresenter CreateWithParameters<TPresenter, TPresenterView>(TPresenterView view,
            params object[] parameters)
            where TPresenterView : IPresenterView
        {
            var presenter = _presenterResolver.ResolveWithArray<TPresenter>(new PresenterParameters {View = view}, parameters);
            return presenter;
        }

        /// <summary>
        /// Creates the view synchronously with a null tag; there is no cancellation path, so the
        /// view always reaches the resolver.
        /// </summary>
        [Obsolete("Method is deprecated. Please use CreateWithViewAsync instead")]
        public TPresenter CreateWithView<TPresenter, TCreateView>(bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView
        {
            var view = _uiFactory.Create<TCreateView>(isInitialize, null);

            var presenter = _presenterResolver.Resolve<TPresenter>(new PresenterParameters {View = view});
            return presenter;
        }

        public async Task<TPresenter> CreateWithViewAsync<TPresenter, TCreateView>(CancellationToken token,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable
        {
            // Uses SceneResourceAttribute with no tag; the multi-view variants use
            // MultiSceneResourceAttribute and pass their tag.
            var view = await _uiFactory.CreateAsync<TCreateView, SceneResourceAttribute>(isInitialize, null, token);
            // Checked after the await because creation can complete even when the token was
            // cancelled. The finished view is then disposed and default is returned, which is null
            // for reference presenter types, so callers must handle that result.
            if (token.IsCancellationRequested)
            {
                view.DisposeIfNotNull();
                return default(TPresenter);
            }

            // Unlike the WithParam variants, a null view is not checked here and goes to the
            // resolver as it is.
            var presenter = _presenterResolver.Resolve<TPresenter>(new PresenterParameters {View = view});
            return presenter;
        }

        public async Task<TPresenter> CreateWithMultiViewAsync<TPresenter, TCreateView, TTag>(
            CancellationToken token, TTag tag, bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable
        {
            // Same cancellation handling as CreateWithViewAsync, but the tag is passed to the UI
            // factory together with MultiSceneResourceAttribute.
            var view = await _uiFactory.CreateAsync<TCreateView, MultiSceneResourceAttribute>(isInitialize, tag, token);
            if (token.IsCancellationRequested)
            {
                view.DisposeIfNotNull();
                return default(TPresenter);
            }

            var presenter = _presenterResolver.Resolve<TPresenter>(new PresenterParameters {View = view});
            return presenter;
        }

        [Obsolete("Method is deprecated. Please use CreateWithViewWithParamAsync instead")]
        public TPresenter CreateWithViewWithParam<TPresenter, TCreateView, TParam>(TParam parameter,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView
        {
            var view = _uiFactory.Create<TCreateView>(isInitialize, null);
            var presenter =
                _presenterResolver.Resolve<TPresenter, TParam>(new PresenterParameters {View = view}, parameter);
            return presenter;
        }

        public async Task<TPresenter> CreateWithViewWithParamAsync<TPresenter, TCreateView, TParam>(TParam parameter,
            CancellationToken token,
            bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable
        {
            var view = await _uiFactory.CreateAsync<TCreateView, SceneResourceAttribute>(isInitialize, null, token);
            // A null view also counts as a failed creation and returns default without resolving.
            if (token.IsCancellationRequested || view == null)
            {
                view.DisposeIfNotNull();
                return default(TPresenter);
            }

            // The parameter is matched by its declared type TParam, not by its runtime type.
            var presenter =
                _presenterResolver.Resolve<TPresenter, TParam>(new PresenterParameters {View = view}, parameter);
            return presenter;
        }

        public async Task<TPresenter> CreateWithMultiViewWithParamAsync<TPresenter, TCreateView, TParam, TTag>(
            TParam parameter,
            CancellationToken token, TTag tag, bool isInitialize = false)
            where TCreateView : IDisposableOwner, IPresenterView, IDisposable
        {
            var view = await _uiFactory.CreateAsync<TCreateView, MultiSceneResourceAttribute>(isInitialize, tag, token);
            if (token.IsCancellationRequested || view == null)
            {
                view.DisposeIfNotNull();
                return default(TPresenter);
            }

            var presenter =
                _presenterResolver.Resolve<TPresenter, TParam>(new PresenterParameters {View = view}, parameter);
            return presenter;
        }
    }
}
