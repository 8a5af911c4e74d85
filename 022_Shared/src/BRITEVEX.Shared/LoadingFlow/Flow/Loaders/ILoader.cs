using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader
{
	/// <summary>Loads the steps of a loading flow it can take (by the kind of their parameters); Load answers whether it loaded.</summary>
	public interface ILoader
	{
		bool CanLoad(ILoaderParameters parameters);

		Task<bool> Load(ILoaderParameters parameters, CancellationToken token);
	}
}
