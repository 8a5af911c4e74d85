using System.Threading.Tasks;

namespace BRITEVEX.Viper
{
    /// <summary>A presenter that completes with a result (default when completed without one).</summary>
    public abstract class PresenterBase<TResult> : PresenterBase
    {
        protected void Complete(TResult result) => Finish(result);

        public async Task<TResult> ObserveWithResult() => await Completion is TResult result ? result : default(TResult);
    }
}
