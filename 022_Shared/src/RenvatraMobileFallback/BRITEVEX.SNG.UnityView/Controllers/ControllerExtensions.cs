/*
 * Extension methods that let a parent controller create a child controller, or show a popup,
 * inside a locked view context and then await the result. Every CreateAndAddController variant
 * ends in the overload that takes a builder delegate. That overload links the parent's StopToken
 * with the caller's token and locks the view context. It shows an optional overlay while the child
 * is built, then attaches and starts the child, waits for its Result, and finally detaches and
 * disposes it. The popup helpers follow the same steps: check the token, lock, build under the
 * overlay, then show modally. When the explicit checks detect cancellation, the result is a
 * parameterless OperationResult rather than an exception.
 */
using Core;
using Core.Controllers.Infra;
using Core.Utils;
using JetBrains.Annotations;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using ControllerState = Core.Controllers.Infra.ControllerState;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    [PublicAPI]
    public static class ControllerExtensions
    {
        /// <summary>
        /// Used only to log how long detaching a child controller takes.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("ControllerExtensions");

        /// <summary>
        /// Resolved once, on first use, by name and parameter types. The type list mirrors the
        /// CreateAndAddController&lt;T, TResult&gt; overload that takes prepare and add actions and
        /// no builder delegate. The runtime-typed overloads close this cached method over a Type
        /// that is only known at run time.
        /// </summary>
        private static readonly Lazy<MethodInfo> CreateAndAddControllerMethodInfo =
            new Lazy<MethodInfo>(() => typeof(ControllerExtensions).GetRuntimeMethodExt($"{nameof(ControllerExtensions.CreateAndAddController)}", new[]
                {
                    typeof(IControllerBase),
                    typeof(Factories.IControllerFactory),
                    typeof(IOverlayFactory),
                    typeof(Action<>),
                    typeof(Action),
                    typeof(IViewContext),
                    typeof(CancellationToken)
                }));

        public static Task<OperationResult<TResult>> CreateAndAddController<TResult>([NotNull] this IControllerBase thisController,
            [NotNull] Type controllerType, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, Action addAction = null, IViewContext viewContext = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The open method is closed over controllerType and TResult, then invoked statically:
            // the extension target goes first and null fills the prepareAction slot.
            // controllerType must satisfy the ControllerWithResultBase<TResult> constraint, or
            // MakeGenericMethod throws ArgumentException.
            return (Task<OperationResult<TResult>>)
                CreateAndAddControllerMethodInfo.Value
                    .MakeGenericMethod(controllerType, typeof(TResult))
                    .Invoke(null, new object[] {thisController, controllerContext, overlayFactory, null, addAction, viewContext, cancellationToken});
        }

        public static Task<OperationResult<TResult>> CreateAndAddController<TResult>([NotNull] this IControllerBase thisController,
            [NotNull] Type controllerType, [NotNull] Factories.IControllerFactory controllerContext)
        {
            // Short form with no overlay, no actions, the parent's own context and no caller
            // token.
            return thisController.CreateAndAddController<TResult>(controllerType, controllerContext, null);
        }

        /// <summary>
        /// Just to make oe sure we are explicitely understand what we are doing on the outside
        /// </summary>
        public static Task<OperationResult<TResult>> CreateAndAddControllerAsync<TResult>(
            [NotNull] this IControllerBase thisController, Type controllerType, Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, Action addAction = null, IViewContext viewContext = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same call as CreateAndAddController with the same arguments; only the name differs.
            return thisController.CreateAndAddController<TResult>(controllerType, controllerContext, overlayFactory, addAction,
                viewContext, cancellationToken);
        }

        public static Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            [NotNull] this IControllerBase thisController, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, [CanBeNull] Action<T> prepareAction = null, Action addAction = null,
            IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            // Default builder path: the factory creates the builder for T through CreateEx<T>(),
            // and every other argument passes through unchanged.
            return thisController.CreateAndAddController<T, TResult>(controllerContext, overlayFactory, cc => cc.CreateEx<T>(),
                prepareAction, addAction, viewContext, cancellationToken);
        }

        /// <summary>
        /// Just to make oe sure we are explicitely understand what we are doing on the outside
        /// </summary>
        public static Task<OperationResult<TResult>> CreateAndAddControllerGenericAsync<T, TResult>(
            [NotNull] this IControllerBase thisController, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, [CanBeNull] Action<T> prepareAction = null, Action addAction = null,
            IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            // Forwards with identical arguments to the default-builder overload above.
            return thisController.CreateAndAddController<T, TResult>(controllerContext, overlayFactory, prepareAction, addAction,
                viewContext, cancellationToken);
        }

        /// <summary>
        /// Same as the default path, except that the builder is created from the supplied Autofac
        /// lifetime scope through CreateEx&lt;T&gt;(scope).
        /// </summary>
        public static Task<OperationResult<TResult>> CreateAndAddControllerWithScope<T, TResult>(
            [NotNull] this IControllerBase thisController, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory,
            [NotNull] Autofac.ILifetimeScope scope, [CanBeNull] Action<T> prepareAction = null, Action addAction = null,
            IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            return thisController.CreateAndAddController<T, TResult>(controllerContext, overlayFactory, cc => cc.CreateEx<T>(scope),
                prepareAction, addAction, viewContext, cancellationToken);
        }

        public static Task<OperationResult<TResult>> CreateAndAddController<T, TParam, TResult>(
            [NotNull] this IControllerBase thisController, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, TParam controllerParam, [CanBeNull] Action<T> prepareAction = null,
            Action addAction = null, IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            // The lambda captures controllerParam, so the parameter is only handed to CreateEx<T,
            // TParam> when the core overload invokes the delegate, after the context lock is
            // taken.
            return thisController.CreateAndAddController<T, TResult>(controllerContext, overlayFactory,
                cc => cc.CreateEx<T, TParam>(controllerParam), prepareAction, addAction, viewContext, cancellationToken);
        }

        /// <summary>
        /// Order matters here. The child is built under the context lock with the overlay shown,
        /// added to the parent only after the overlay is gone, and detached before it is disposed.
        /// The context lock is held for the child's whole life and is released only after Result
        /// completes and the child has been removed and disposed.
        /// </summary>
        public static async Task<OperationResult<TResult>> CreateAndAddController<T, TResult>(
            [NotNull] this IControllerBase thisController, [NotNull] Factories.IControllerFactory controllerContext,
            [CanBeNull] IOverlayFactory overlayFactory, [NotNull] Func<Factories.IControllerFactory, ControllerBuilder<T>> createBuilderAction, 
            [CanBeNull] Action<T> prepareAction = null, Action addAction = null, 
            IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            var thisToken = thisController.StopToken;
            // Either the parent stopping or the caller's token cancelling aborts the flow. The
            // using disposes the linked source when the method finishes.
            using (var linkedSource = CancellationTokenSource.CreateLinkedTokenSource(thisToken, cancellationToken))
            {
                var token = linkedSource.Token;
                try
                {
                    // A null viewContext falls back to the parent's own context. A context that is
                    // no longer alive ends the call before the lock is requested.
                    var context = viewContext ?? thisController.ViewContext;
                    if (token.IsCancellationRequested || !context.IsAlive)
                    {
                        return new OperationResult<TResult>();
                    }
                    // An OperationCanceledException raised while waiting for the lock is caught at
                    // the bottom and becomes an empty result.
                    using (var lockedContext = await context.Lock(token))
                    {
                        // Checked again because cancellation can arrive while the lock is being
                        // awaited.
                        if (token.IsCancellationRequested)
                        {
                            return new OperationResult<TResult>();
                        }
                        // overlay stays null when no factory is given, so the finally disposes
                        // only what was actually shown.
                        IDisposable overlay = null;
                        T controller;
                        try
                        {
                            if (overlayFactory != null)
                            {
                                overlay = overlayFactory.Show(lockedContext);
                            }
                            try
                            {
                                var builder = createBuilderAction(controllerContext);
                                // The child is bound to the locked context. prepareAction is
                                // handed to the builder rather than invoked here.
                                builder.WithContext(lockedContext);
                                if (prepareAction != null)
                                {
                                    builder.Set(prepareAction);
                                }
                                controller = await builder.BuildAsync();
                            }
                            catch (Exception)
                            {
                                // An exception raised while the token is cancelled is treated as
                                // cancellation and gives an empty result. Otherwise the exception
                                // is rethrown unchanged.
                                if (token.IsCancellationRequested)
                                {
                                    return new OperationResult<TResult>();
                                }
                                throw;
                            }
                        }
                        finally
                        {
                            // Runs whether building succeeded, failed or returned early, so the
                            // overlay is gone before the child is attached.
                            if (overlay != null) overlay.Dispose();
                        }

                        // Cancellation arrived during BuildAsync. The child was never added, so it
                        // is only disposed here, because the using below that would dispose it has
                        // not been reached.
                        if (token.IsCancellationRequested)
                        {
                            controller.Dispose();
                            return new OperationResult<TResult>();
                        }

                        using (controller)
                        {
                            // addAction runs right after the child is attached and before it is
                            // started.
                            thisController.AddController(controller);
                            addAction?.Invoke();

                            // The child is started here only if the parent is still Starting.
                            if (thisController.State == ControllerState.Starting) controller.Start();

                            // removed ensures the child is detached once, whether the token
                            // callback or the finally gets there first. Example: a cancel during
                            // the await runs the callback, which removes the child and sets
                            // removed; the finally then sees true and skips.
                            var removed = false;
                            var removeController = new Action(() =>
                            {
                                if (!removed)
                                {
                                    using (StopwatchHelper.Profile($"Remove controller {controller.GetType()} ", s => Log.Info(s)))
                                    {
                                        thisController.RemoveController(controller);
                                    }
                                    removed = true;
                                }
                            });

                            try
                            {
                                // If the token is already cancelled, Register runs
                                // removeController at once. Disposing the registration unregisters
                                // the callback before the finally and the child's disposal.
                                using (token.Register(removeController))
                                {
                                    // A cancellation surfacing from Result reaches the outer catch
                                    // only after the finally has detached the child and the using
                                    // has disposed it.
                                    return new OperationResult<TResult>(await controller.Result);
                                }
                            }
                            finally
                            {
                                removeController();
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Any OperationCanceledException from the lock, the build or Result ends here
                    // as an empty result.
                    return new OperationResult<TResult>();
                }
            }
        }


        [Obsolete("Use the only one version CreateAndAddController instead", false)]
        public static async Task<OperationResult<TResult>> CreateAndAddControllerWithBuildActionAsync<T, TResult>(
            [NotNull] this IControllerBase thisController, 
            [NotNull] Factories.IControllerFactory controllerContext, [CanBeNull] IOverlayFactory overlayFactory,
            [NotNull] Func<Factories.IControllerFactory, ControllerBuilder<T>> createBuilderAction, 
            [CanBeNull] Action<T> prepareAction = null,
            Action addAction = null, IViewContext viewContext = null, CancellationToken cancellationToken = default(CancellationToken))
            where T : ControllerWithResultBase<TResult>
        {
            // Forwards unchanged to the CreateAndAddController overload that takes a builder
            // delegate.
            return await thisController.CreateAndAddController<T, TResult>(controllerContext, overlayFactory,
                createBuilderAction, prepareAction, addAction, viewContext, cancellationToken);
        }


        public static async Task<OperationResult<T>> CreateAndShowPopup<T, TScene>([NotNull] this IControllerBase @this,
            [NotNull] IOverlayFactory overlayFactory, [NotNull] Func<IContentViewWithResult<T, TScene>> func,
            IViewContext viewContext = null, IShowingBehavior<AbstractNode> showingBehavior = null,
            CancellationToken cancellationToken = new CancellationToken())
            where TScene : AbstractNode
        {
            // Lock is awaited without a token, so before the build, cancellation is observed only
            // by the explicit checks around it.
            var linkedToken = CancellationTokenSource.CreateLinkedTokenSource(@this.StopToken, cancellationToken).Token;
            if (linkedToken.IsCancellationRequested)
            {
                return new OperationResult<T>();
            }
            using (var lockedContext = await (viewContext ?? @this.ViewContext).Lock())
            {
                if (linkedToken.IsCancellationRequested)
                {
                    return new OperationResult<T>();
                }
                OperationResult<IContentViewWithResult<T, TScene>> popup;
                // The overlay covers only the creation of the view and is disposed before
                // ShowModal runs.
                using (overlayFactory.Show(lockedContext))
                {
                    popup = await func.TryOnBackgroundThread(linkedToken);
                }
                // A creation result that is not IsCompleted ends the call with an empty result
                // before anything is shown. Otherwise the view is disposed once ShowModal returns.
                if (!popup.IsCompleted) return new OperationResult<T>();
                using (var view = popup.Result)
                    return await lockedContext.ShowModal(view, linkedToken, showingBehavior);
            }
        }

        public static async Task<OperationResult<T>> CreateAndShowPopup<T, TScene>([NotNull] this IControllerBase @this,
            [NotNull] IOverlayFactory overlayFactory, [NotNull] Func<Popup<T>> func,
            IViewContext viewContext = null, IShowingBehaviour showingBehaviour = null,
            CancellationToken cancellationToken = new CancellationToken())
            where TScene : AbstractNode
        {
            // Same sequence as the overload above, for Popup<T> views and IShowingBehaviour, with
            // the linked source disposed when the method ends.
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(@this.StopToken, cancellationToken))
            {
                var linkedToken = cts.Token;
                if (linkedToken.IsCancellationRequested)
                {
                    return new OperationResult<T>();
                }
                using (var lockedContext = await (viewContext ?? @this.ViewContext).Lock())
                {
                    if (linkedToken.IsCancellationRequested)
                    {
                        return new OperationResult<T>();
                    }
                    OperationResult<Popup<T>> popup;
                    using (overlayFactory.Show(lockedContext))
                    {
                        popup = await func.TryOnBackgroundThread(linkedToken);
                    }
                    if (!popup.IsCompleted) return new OperationResult<T>();
                    using (var view = popup.Result)
                        return await lockedContext.ShowModal(view, linkedToken, showingBehaviour);
                }
            }
        }

        public static Task<OperationResult<T>> CreateAndShowPopup<T, TScene>([NotNull] this IControllerBase @this,
            [NotNull] IOverlayFactory overlayFactory, [NotNull] Func<Popup<T>> func, CancellationToken stopToken,
            IViewContext viewContext = null, IShowingBehaviour showingBehaviour = null)
            where TScene : AbstractNode
        {
            // Takes the token ahead of the optional parameters and forwards to the overload above
            // with the arguments reordered.
            return @this.CreateAndShowPopup<T, TScene>(overlayFactory, func, viewContext, showingBehaviour, stopToken);
        }

        public static Task<OperationResult<T>> ShowPopup<T>([NotNull] this IControllerBase thisController,
            [NotNull] PopupV3<T> popup, CancellationToken stopToken)
        {
            // Passes null for context and behavior. The PopupV3<T> argument selects the PopupV3
            // overload below, which falls back to the parent's ViewContext.
            return ShowPopup(thisController, popup, null, null, stopToken);
        }

        public static async Task<OperationResult<T>> ShowPopup<T>([NotNull] this IControllerBase thisController,
            [NotNull] IContentViewWithResult<T, AbstractNode> popup, IViewContext viewContext = null,
            IShowingBehavior<AbstractNode> showingBehavior = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Shows an already built view modally under the context lock. The method takes
            // ownership of popup only after both cancellation checks pass; from then on the popup
            // is disposed when ShowModal completes or throws.
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(thisController.StopToken, cancellationToken))
            {
                var linkedToken = cts.Token;
                if (linkedToken.IsCancellationRequested)
                {
                    return new OperationResult<T>();
                }
                using (var lockedContext = await (viewContext ?? thisController.ViewContext).Lock())
                {
                    if (linkedToken.IsCancellationRequested)
                    {
                        return new OperationResult<T>();
                    }
                    using (popup)
                    {
                        return await lockedContext.ShowModal(popup, linkedToken, showingBehavior);
                    }
                }
            }
        }

        public static async Task<OperationResult<T>> ShowPopup<T>([NotNull] this IControllerBase thisController,
            [NotNull] PopupV3<T> popup, IViewContext viewContext = null,
            IShowingBehavior<AbstractNode> showingBehavior = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same as the overload above; only the popup type handed to ShowModal differs.
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(thisController.StopToken, cancellationToken))
            {
                var linkedToken = cts.Token;
                if (linkedToken.IsCancellationRequested)
                {
                    return new OperationResult<T>();
                }
                using (var lockedContext = await (viewContext ?? thisController.ViewContext).Lock())
                {
                    if (linkedToken.IsCancellationRequested)
                    {
                        return new OperationResult<T>();
                    }

                    using (popup)
                    {
                        return await lockedContext.ShowModal(popup, linkedToken, showingBehavior);
                    }
                }
            }
        }

        public static async Task<OperationResult<T>> Create<T>([NotNull] this IControllerBase thisController,
            [NotNull] IOverlayFactory overlayFactory, [NotNull] Func<T> func,
            IViewContext viewContext = null)
        {
            // Runs func under the context lock with the overlay shown and returns its
            // OperationResult as is. Cancellation follows only the parent's StopToken; there is no
            // caller token.
            if (thisController.StopToken.IsCancellationRequested)
            {
                return new OperationResult<T>();
            }
            using (var lockedContext = await (viewContext ?? thisController.ViewContext).Lock())
            {
                if (thisController.StopToken.IsCancellationRequested)
                {
                    return new OperationResult<T>();
                }
                using (overlayFactory.Show(lockedContext))
                {
                    return await func.TryOnBackgroundThread(thisController.StopToken);
                }
            }
        }

        public static bool IsAlive([NotNull] this IControllerBase thisController)
        {
            // Any state other than Running reports false, and so does a Running controller whose
            // StopToken is cancelled.
            return thisController.State == ControllerState.Running && !thisController.StopToken.IsCancellationRequested;
        }

        private static async Task<OperationResult<TController>> ChangeLifecycleState<TController>(TController controller,
            Action stateAction, Task stateTask,
            LifecycleState blockingState, Task unblockingTask) where TController : IControllerBase, ILifecycleStateAware
        {
            // When the controller is in blockingState, the method first waits for unblockingTask;
            // a cancellation there returns an empty result without ever calling stateAction.
            // Otherwise it calls stateAction and awaits stateTask, which maps cancellation to an
            // empty result and success to the controller.
            if (controller.LifecycleState == blockingState)
            {
                try
                {
                    await unblockingTask;
                }
                catch (OperationCanceledException)
                {
                    return new OperationResult<TController>();
                }
            }
            stateAction();

            try
            {
                await stateTask;

                return new OperationResult<TController>(controller);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<TController>();
            }
        }
    }
}
