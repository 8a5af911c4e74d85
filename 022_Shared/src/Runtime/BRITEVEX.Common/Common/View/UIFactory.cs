/*
 * Adds attribute-driven creation on top of the loading-thread factory. The scene path and version
 * come from resource metadata looked up from the control type, the attribute type and the tag.
 * After creation, every registered control processor receives the new control and the tag. The
 * non-generic Create forwards using SceneResourceAttribute, and the async forms run the whole
 * sequence on the loading-thread scheduler.
 */
using ContentSystem.Scenes;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UI = SYDENOR.Common.UI;
using Evtero;
using Autofac;

namespace SYDENOR.Common.View
{
    public class UIFactory : RenvatraUIFactoryBase, IUIFactory
    {
        private readonly IEnumerable<IUiControlProcessor> _uiControlProcessors;

        public UIFactory
        (
            IUIFactoryImplementor uiFactoryImplementor,
            IUiControlSceneMetadataResolver uiControlScenePathResolver,
            IEnumerable<IUiControlProcessor> uiControlProcessors,
            Game game
        ) : base(uiControlScenePathResolver, uiFactoryImplementor, game)
        {
            _uiControlProcessors = uiControlProcessors;
        }

        /// <summary>
        /// new hides the base WithScope so chained calls keep the IUIFactory type. Both set the
        /// same Scope.
        /// </summary>
        public new IUIFactory WithScope(ILifetimeScope scope)
        {
            Scope = scope;
            return this;
        }

        public override T Create<T>(bool initialize = false, object tag = null) =>
            Create<T, UI.SceneResourceAttribute>(initialize, tag);

        public T Create<T, TAttr>(bool initialize = false, object tag = null)
            where T : IDisposableOwner
            where TAttr : UI.ResourcePathAttribute
        {
            var metadata = UI.ResourceMetadataUtils.GetResourceMetadata<TAttr>(typeof(T), tag);
            // This calls the base's blocking overload. Inside CreateAsync, that starts a second
            // task on the loading scheduler and waits on it.
            T control = Create<T>(metadata.Path, metadata.Version, initialize);
            // Processors run in enumeration order, on whichever thread called this method, after
            // the control is created.
            foreach (var proc in _uiControlProcessors)
                proc.Process(control, tag);

            return control;
        }

        /// <summary>
        /// Cancellation is checked only before the work starts. Unlike the base async methods, a
        /// result finished after cancellation is not disposed.
        /// </summary>
        public Task<T> CreateAsync<T, TAttr>(bool initialize = false, object tag = null, CancellationToken token = default) where T : IDisposableOwner where TAttr : UI.ResourcePathAttribute =>
            RunAsync(() => Create<T, TAttr>(initialize, tag), token);

        /// <summary>
        /// This and the next two methods only forward to CreateAsync.
        /// </summary>
        public Task<T> CreateWithAttrAsync<T, TAttr>(bool initialize = false, object tag = null, CancellationToken token = default) where T : IDisposableOwner where TAttr : UI.ResourcePathAttribute =>
            CreateAsync<T, TAttr>(initialize, tag, token);

        public Task<T> CreateWithDefaultAttrAsync<T, TAttr>(bool initialize = false, object tag = null, CancellationToken token = default) where T : IDisposableOwner where TAttr : UI.ResourcePathAttribute =>
            CreateAsync<T, TAttr>(initialize, tag, token);

        public Task<T> CreateAsyncLazy<T, TAttr>(bool initialize = false, object tag = null, CancellationToken token = default) where T : IDisposableOwner where TAttr : UI.ResourcePathAttribute =>
            CreateAsync<T, TAttr>(initialize, tag, token);
    }
}
