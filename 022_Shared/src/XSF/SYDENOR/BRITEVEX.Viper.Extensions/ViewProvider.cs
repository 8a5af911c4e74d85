/*
 * Creates views of TImpl, exposes them as TApi, and caches them per tag. GetView returns a cached
 * view for a matching tag or creates one synchronously through ViewUtilities. ResolveViewAsync
 * creates one asynchronously through IUIFactory. A null tag selects SceneResourceAttribute and any
 * other tag selects MultiSceneResourceAttribute. Dispose disposes and clears every cached view,
 * then cancels the token that is linked into each async call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ContentSystem.Helpers;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using XLog;

namespace BRITEVEX.Viper.Extensions
{
    public class ViewProvider<TApi, TImpl> : IViewProvider<TApi> where TImpl : class, TApi, IDisposableOwner, IDisposable
    {
        /// <summary>
        /// Pairs a created view with the tag it was created for; lookups compare tags with
        /// object.Equals.
        /// </summary>
        private class ViewInfo
        {
            public ViewInfo(TApi view, object tag)
            {
                View = view;
                Tag = tag;
            }

            public TApi View { get; }
            public object Tag { get; }
        }

        private readonly IComponentContext _context;
        private readonly CancellationTokenSource _disposeTokenSource;
        private readonly List<ViewInfo> _views;

        public ViewProvider(IComponentContext context)
        {
            _context = context;
            _disposeTokenSource = new CancellationTokenSource();
            _views = new List<ViewInfo>();
        }

        public void Dispose()
        {
            ResetView();
            _disposeTokenSource.Cancel();
            _disposeTokenSource.Dispose();
        }

        public bool CanProvide(Type viewType)
        {
            // True when TApi can be assigned to viewType, for example when viewType is an
            // interface that TApi extends.
            return viewType.IsAssignableFrom(typeof(TApi));
        }

        public TApi GetView(ContainerNode container = null, object tag = null)
        {
            TApi result = GetView(tag);
            // A cached view for this tag is returned as is, and the container argument is then
            // ignored.
            if (result != null) return result;

            result = tag == null
                ? ViewUtilities.CreateView<TImpl>(_context, container)
                : ViewUtilities.CreateView<TImpl, MultiSceneResourceAttribute>(_context, container, tag);
            // A failed creation returns null and is not cached, so the next call tries again.
            if (result != null)
                _views.Add(new ViewInfo(result, tag));

            return result;
        }

        [Obsolete("Use ResolveViewAsync async")]
        public async Task<TApi> GetViewAsync(ContainerNode container = null, CancellationToken cancellationToken = default(CancellationToken),
            object tag = null)
        {
            using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(_disposeTokenSource.Token, cancellationToken))
            {
                // GetView runs on the thread pool; its return value is discarded and the view is
                // read back from the cache by tag.
                await Task.Run(() => GetView(container, tag), cts.Token);
                // On cancellation, every cached view is disposed and cleared, not just this one,
                // so the lookup below then returns default.
                if (cts.IsCancellationRequested)
                    ResetView();
                return GetView(tag);
            }
        }

        public async Task<object> ResolveRawViewAsync(ContainerNode container = null,
            CancellationToken cancellationToken = default(CancellationToken), object tag = null)
        {
            return await ResolveViewAsync(container, cancellationToken, tag);
        }
        
        public async Task<TApi> ResolveViewAsync(ContainerNode container = null,
            CancellationToken cancellationToken = default(CancellationToken), object tag = null)
        {
            using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(_disposeTokenSource.Token, cancellationToken))
            {
                // A missing IUIFactory is reported as a cancellation.
                if (!_context.TryResolve<IUIFactory>(out IUIFactory uiFactory))
                    throw new OperationCanceledException($"Can't resolve {nameof(IUIFactory)} for {typeof(TImpl)}'");
                TImpl result = tag == null
                    ? await uiFactory.CreateAsync<TImpl, SceneResourceAttribute>(true, tag, cts.Token)
                    : await uiFactory.CreateAsync<TImpl, MultiSceneResourceAttribute>(true, tag, cts.Token);
                // After cancellation, the cache is cleared first and then the new result is added,
                // so that result stays cached.
                if (cts.IsCancellationRequested)
                    ResetView();
                if (result != null)
                    _views.Add(new ViewInfo(result, tag));
                return result;
            }
        }

        private void ResetView()
        {
            // Collects failures so that one view throwing from Dispose does not stop the rest; the
            // list is cleared before the AggregateException is thrown.
            List<Exception> exceptions = null;
            foreach (ViewInfo info in _views)
                if (info.View is IDisposable disposable)
                    try
                    {
                        disposable.Dispose();
                    }
                    catch (Exception ex)
                    {
                        exceptions = exceptions ?? new List<Exception>();
                        exceptions.Add(ex);
                    }
            _views.Clear();
            if (exceptions != null)
                throw new AggregateException(exceptions);
        }

        private TApi GetView(object tag)
        {
            // Takes the first view whose tag matches; static Equals also matches two null tags.
            var viewInfo = _views.FirstOrDefault(vi => Equals(vi.Tag, tag));
            return viewInfo == null ? default(TApi) : viewInfo.View;
        }
    }
}
