/*
 * Extension methods that let a controller create a child controller or a popup and wait for its
 * outcome, wrapped in an OperationResult that is left empty (not completed) when the controller's
 * StopToken is cancelled. The common path checks cancellation and then locks the given view
 * context, or the controller's own. It may show an overlay while a factory call runs through
 * TaskUtils.Run, then adds the controller or shows the popup modally. Overloads that take the
 * view-layer overlay factory either wrap it in ViewOverlayFactory or forward to the
 * AutofacExtensions version. GetOperationResult turns a factory failure during cancellation into
 * an empty result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

// ReSharper disable ExplicitCallerInfoArgument

namespace BRITEVEX.Shared
{
    public static class ControllerExtensions
    {
        /// <summary>
        /// Core overload: an empty result comes back only when StopToken is already cancelled on
        /// entry. Otherwise the call waits for the child's TResult, and the parent context stays
        /// locked for that whole wait because the await sits inside the lock's using block.
        /// </summary>
        public static async Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            this ControllerBase thisController,
            IControllerFactory controllerContext, 
            IOverlayFactory overlayFactory = null,
            Action<T> customize = null,
            Action addAction = null, IViewContext viewContext = null)
            where T : ControllerWithResultBase<TResult>
        {
            CancellationToken cancellation = thisController.StopToken;
            if (cancellation.IsCancellationRequested)
                return new OperationResult<TResult>();

            //Lock parent context while new popup will be executed.
            //Parent context will be unlocked for new popup after show.
            using (IViewContext parentContext = await (viewContext ?? thisController.ViewContext).Lock())
            {
                T controller;
                // The overlay is skipped when cancellation arrived while waiting for the lock, or
                // when overlayFactory is null; a using over null is legal C# and disposes nothing.
                using (thisController.StopToken.IsCancellationRequested ? null : overlayFactory?.Show(parentContext))
                {
                    // The overlay ends as soon as creation finishes, so it covers only building
                    // the controller, not its lifetime.
                    controller = await TaskUtils.Run(() => controllerContext.CreateSmallController<T>());
                }

                // The builder wraps the same instance that customize changes next, so
                // customizations done after this line still reach the added controller.
                var builder = new ControllerBuilder<T>(controller);
                customize?.Invoke(controller);
                // Order matters: customize runs first, then addAction, and only then is the
                // controller added and awaited.
                addAction?.Invoke();
                TResult result = await thisController.AddAndWaitResult<T, TResult>(builder);
                return new OperationResult<TResult>(result);
            }
        }

        /// <summary>
        /// Overload for controllers whose result carries no value; it only fixes TResult to Unit.
        /// </summary>
        public static Task<OperationResult<Unit>> CreateAndAddController<T>(
            this ControllerBase thisController,
            IControllerFactory controllerContext,
            IOverlayFactory overlayFactory = null,
            Action<T> customize = null,
            Action addAction = null, IViewContext viewContext = null)
            where T : ControllerWithResultBase<Unit>
        {
            return thisController.CreateAndAddController<T, Unit>(controllerContext, overlayFactory, customize, addAction, viewContext);
        }

        /// <summary>
        /// Takes the concrete ControllerFactory and a view-layer overlay factory. A null overlay
        /// factory stays null, so no overlay is shown; otherwise it is wrapped in
        /// ViewOverlayFactory before forwarding.
        /// </summary>
        public static Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            this ControllerBase thisController,
            ControllerFactory controllerContext,
            SYDENOR.Common.View.IOverlayFactory overlayFactory,
            Action<T> customize = null,
            Action addAction = null, IViewContext viewContext = null)
            where T : ControllerWithResultBase<TResult>
        {
            return thisController.CreateAndAddController<T, TResult>(controllerContext,
                overlayFactory == null ? null : new ViewOverlayFactory(overlayFactory), customize, addAction, viewContext);
        }

        public static Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            this IControllerBase thisController,
            IControllerFactory controllerContext,
            SYDENOR.Common.View.IOverlayFactory overlayFactory,
            Action<T> prepareAction = null,
            Action addAction = null, IViewContext viewContext = null,
            CancellationToken token = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            // The second argument is null and the builder callback ignores its parameter, always
            // building through controllerContext.CreateEx; the token passes straight through.
            return BRITEVEX.AutofacExtensions.Controllers.ControllerExtensions.CreateAndAddController<T, TResult>(
                thisController, null, overlayFactory, _ => controllerContext.CreateEx<T>(), prepareAction, addAction,
                viewContext, token);
        }

        public static Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            this IControllerBase thisController,
            IControllerFactory controllerContext,
            SYDENOR.Common.View.IOverlayFactory overlayFactory,
            Func<IControllerFactory, ControllerBuilder<T>> createBuilderAction,
            Action<T> prepareAction)
            where T : ControllerWithResultBase<TResult>
        {
            // A null createBuilderAction falls back to the same CreateEx path as the overload
            // above.
            return BRITEVEX.AutofacExtensions.Controllers.ControllerExtensions.CreateAndAddController<T, TResult>(
                thisController, null, overlayFactory,
                _ => createBuilderAction != null ? createBuilderAction(controllerContext) : controllerContext.CreateEx<T>(), prepareAction);
        }

        /// <summary>
        /// Adapter that exposes the view-layer overlay factory as IOverlayFactory; Show hands back
        /// the inner factory's disposable unchanged, so disposing it ends the overlay.
        /// </summary>
        internal sealed class ViewOverlayFactory : IOverlayFactory
        {
            private readonly SYDENOR.Common.View.IOverlayFactory _overlayFactory;

            public ViewOverlayFactory(SYDENOR.Common.View.IOverlayFactory overlayFactory)
            {
                _overlayFactory = overlayFactory;
            }

            public IDisposable Show(IViewContext viewContext)
            {
                return _overlayFactory.Show(viewContext);
            }
        }

        /// <summary>
        /// Cancellation is checked both before and after waiting for the lock, because the lock
        /// wait can outlast a stop request.
        /// </summary>
        public static async Task<OperationResult<T>> CreateAndShowPopup<T>(
            this ControllerBase @this,
            IOverlayFactory overlayFactory,
            Func<Popup<T>> func, 
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null)
        {
            if (@this.StopToken.IsCancellationRequested)
                return new OperationResult<T>();

            using (IViewContext env = await (viewContext ?? @this.ViewContext).Lock())
            {
                if (@this.StopToken.IsCancellationRequested)
                    return new OperationResult<T>();

                OperationResult<Popup<T>> r;
                // The overlay covers only running func and is disposed before the modal appears.
                using (overlayFactory.Show(env))
                    r = await GetOperationResult(func, @this.StopToken);
                // A cancelled factory call yields an incomplete r, which becomes an empty result
                // without showing anything.
                if (!r.IsCompleted)
                    return new OperationResult<T>();
                Popup<T> popup = r.Result;
                // The popup is disposed once ShowModal completes, whatever it returned.
                using (popup)
                    return await env.ShowModal(popup, @this.StopToken, showingBehaviour);
            }
        }


        /// <summary>
        /// Same flow as CreateAndShowPopup without an overlay; the post-lock cancellation check
        /// happens inside GetOperationResult instead.
        /// </summary>
        public static async Task<OperationResult<T>> CreateAndShowPopupWithoutOverlay<T>(
            this ControllerBase @this,
            Func<Popup<T>> func, 
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null)
        {
            if (@this.StopToken.IsCancellationRequested)
                return new OperationResult<T>();

            using (IViewContext env = await (viewContext ?? @this.ViewContext).Lock())
            {
                OperationResult<Popup<T>> r = await GetOperationResult(func, @this.StopToken);
                if (!r.IsCompleted)
                    return new OperationResult<T>();
                Popup<T> popup = r.Result;
                using (popup)
                    return await env.ShowModal(popup, @this.StopToken, showingBehaviour);
            }
        }

        /// <summary>
        /// The popup is disposed only when ShowModal is reached; on the two early cancelled returns
        /// it is not disposed here.
        /// </summary>
        public static async Task<OperationResult<T>> ShowPopup<T>(
            this ControllerBase thisController,
            Popup<T> popup, 
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour=null)
        {
            if (thisController.StopToken.IsCancellationRequested)
                return new OperationResult<T>();

            using (IViewContext env = await (viewContext ?? thisController.ViewContext).Lock())
            {
                if (thisController.StopToken.IsCancellationRequested)
                    return new OperationResult<T>();

                using (popup)
                    return await env.ShowModal(popup, thisController.StopToken, showingBehaviour);
            }
        }

        /// <summary>
        /// Runs func under an overlay while holding the view context lock, returning its value
        /// without showing anything.
        /// </summary>
        public static async Task<OperationResult<T>> Create<T>(
            this ControllerBase thisController,
            IOverlayFactory overlayFactory,
            Func<T> func, 
            IViewContext viewContext = null)
        {
            if (thisController.StopToken.IsCancellationRequested)
                return new OperationResult<T>();

            using (IViewContext env = await (viewContext ?? thisController.ViewContext).Lock())
            {
                if (thisController.StopToken.IsCancellationRequested)
                    return new OperationResult<T>();

                using (overlayFactory.Show(env))
                    return await GetOperationResult(func, thisController.StopToken);
            }
        }

        /// <summary>
        /// No lock and no overlay; only the cancellation handling of GetOperationResult applies.
        /// </summary>
        public static Task<OperationResult<T>> CreateWithoutOverlay<T>(
            this ControllerBase thisController,
            Func<T> func)
        {
            return GetOperationResult(func, thisController.StopToken);
        }

        #region Private methods

        /// <summary>
        /// Example: if func throws while the token is cancelled, the caller gets an empty result.
        /// If it throws with the token not cancelled, the bare throw rethrows the original
        /// exception with its stack.
        /// </summary>
        private static async Task<OperationResult<T>> GetOperationResult<T>(Func<T> func, CancellationToken cancellation)
        {
            if (cancellation.IsCancellationRequested)
                return new OperationResult<T>();

            try
            {
                var r = new OperationResult<T>(await TaskUtils.Run(func));
                return  r;
            }
            catch
            {
                // The token is re-read after the failure, so a cancellation that happened during
                // the call also counts.
                if (cancellation.IsCancellationRequested)
                    return new OperationResult<T>();
                throw;
            }
        }

        #endregion
    }
}
