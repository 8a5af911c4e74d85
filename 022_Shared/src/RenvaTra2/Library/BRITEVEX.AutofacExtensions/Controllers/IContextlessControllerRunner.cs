/*
 * Runs a controller of type T as a child of a given parent controller and returns its typed result
 * asynchronously, with an optional setup callback, an optional parameterless hook and a
 * cancellation token that defaults to none.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public interface IContextlessControllerRunner
    {
        /// <summary>
        /// T must derive from ControllerWithResultBase&lt;TResult&gt;, so TResult has to match that
        /// base's type argument; prepareAction takes the T instance.
        /// </summary>
        Task<TResult> Run<T, TResult>(IControllerBase parentController, System.Action<T> prepareAction = null, System.Action addAction = null, CancellationToken token = default(CancellationToken)) where T : ControllerWithResultBase<TResult>;
        /// <summary>
        /// Same as the first overload, but it also takes a controllerParam of type TParam.
        /// </summary>
        Task<TResult> Run<T, TParam, TResult>(IControllerBase parentController, TParam controllerParam, System.Action<T> prepareAction = null, System.Action addAction = null, CancellationToken token = default(CancellationToken)) where T : ControllerWithResultBase<TResult>;

        /// <summary>
        /// RunUnsafe repeats both Run overloads with the same parameters and constraints; in this
        /// contract the two differ only by name.
        /// </summary>
        Task<TResult> RunUnsafe<T, TResult>(IControllerBase parentController, System.Action<T> prepareAction = null, System.Action addAction = null, CancellationToken token = default(CancellationToken)) where T : ControllerWithResultBase<TResult>;
        Task<TResult> RunUnsafe<T, TParam, TResult>(IControllerBase parentController, TParam controllerParam, System.Action<T> prepareAction = null, System.Action addAction = null, CancellationToken token = default(CancellationToken)) where T : ControllerWithResultBase<TResult>;
    }
}
