/*
 * Loader parameter contract that exposes only whether the parameter set is empty.
 */
namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters
{
	public interface ILoaderParameters
	{
		bool IsEmpty { get; }
	}
}
