/*
 * Wraps ControllerExtensions.CreateAndAddController with a controller factory and overlay factory
 * fixed at construction. Callers pass only the parent, optional hooks and a token, and receive the
 * child's TResult directly instead of an OperationResult.
 */
using Core;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public class ControllerRunner : IControllerRunner
    {
        private readonly Factories.IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public ControllerRunner(Factories.IControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        public async Task<TResult> Run<T, TResult>(IControllerBase parent, Action<T> prepareAction = null, Action addAction = null, 
            IViewContext viewContext = null, CancellationToken token = default(CancellationToken)) where T : ControllerWithResultBase<TResult>
        {
            var controllerResult = await ControllerExtensions.CreateAndAddController<T, TResult>
                (parent, _controllerFactory, _overlayFactory, prepareAction, addAction, viewContext, token);

            // A cancelled result, or a caller token cancelled by the time the await finishes,
            // yields default(TResult). For an int-typed controller a cancelled run therefore
            // returns 0, which cannot be told apart from a real 0 result.
            return !controllerResult.IsCancelled && !token.IsCancellationRequested
                ? controllerResult.Result
                : default(TResult);
        }

        public async Task<TResult> Run<T, TParam, TResult>(IControllerBase parent, TParam controllerParam, Action<T> prepareAction = null, Action addAction = null, 
            IViewContext viewContext = null, CancellationToken token = default(CancellationToken))  where T : ControllerWithResultBase<TResult>
        {
            // Same as the Run overload above, with controllerParam passed on to the controller's
            // builder through CreateEx<T, TParam>.
            var controllerResult = await ControllerExtensions.CreateAndAddController<T, TParam, TResult>
                (parent, _controllerFactory, _overlayFactory, controllerParam, prepareAction, addAction, viewContext, token);

            return !controllerResult.IsCancelled && !token.IsCancellationRequested
                ? controllerResult.Result
                : default(TResult);
        }
    }
}
