/*
 * Loader contract. CanLoad tests whether the given parameters apply, and Load runs asynchronously
 * under a cancellation token and reports success as a boolean.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader
{
	public interface ILoader
	{
		bool CanLoad(ILoaderParameters parameters);

		Task<bool> Load(ILoaderParameters parameters, CancellationToken token);
	}
}
