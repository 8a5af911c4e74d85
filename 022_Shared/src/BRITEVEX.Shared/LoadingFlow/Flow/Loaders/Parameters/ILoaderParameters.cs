namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters
{
	/// <summary>What one step of a loading flow loads; an empty one has nothing to load, and no loader takes it.</summary>
	public interface ILoaderParameters
	{
		bool IsEmpty { get; }
	}
}
