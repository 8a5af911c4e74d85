/*
 * Adds a typed result; a completion value that is not a TResult, as after a plain Complete(),
 * reads as default, for example 0 for int.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Viper
{
    public abstract class PresenterBase<TResult> : PresenterBase
    {
        protected void Complete(TResult result) => Finish(result);

        public async Task<TResult> ObserveWithResult() => await Completion is TResult result ? result : default(TResult);
    }
}
