/*
 * Runs the function carried by CustomLoaderParameters and returns its task, accepting only
 * non-empty parameters of that type.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader
{
    public class CustomLoader : ILoader
    {
        public bool CanLoad(ILoaderParameters parameters)
        {
            return parameters is CustomLoaderParameters && !parameters.IsEmpty;
        }

        public Task<bool> Load(ILoaderParameters parameters, CancellationToken token)
        {
            // The cast depends on CanLoad having been checked first, and the cancellation token is
            // not passed on to the function.
            return ((CustomLoaderParameters) parameters).LoadingFunc.Invoke();
        }

    }
}
