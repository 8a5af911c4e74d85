/*
 * Runs a controller of type T under a parent and returns its result asynchronously; prepare
 * action, extra action, view context and token are optional, and the second overload also takes a
 * typed controller parameter.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.AutofacExtensions.Controllers
{
	public interface IControllerRunner
	{
		/// <summary>
		/// TResult appears only in the constraint, so callers must name both type arguments
		/// explicitly.
		/// </summary>
		Task<TResult> Run<T, TResult>(IControllerBase parent, System.Action<T> prepareAction = null, System.Action addAction = null,
			IViewContext viewContext = null, CancellationToken token = default(CancellationToken))
			where T : ControllerWithResultBase<TResult>;

		Task<TResult> Run<T, TParam, TResult>(IControllerBase parent, TParam controllerParam,
			System.Action<T> prepareAction = null, System.Action addAction = null, IViewContext viewContext = null, CancellationToken token = default(CancellationToken))
			where T : ControllerWithResultBase<TResult>;
	}
}
