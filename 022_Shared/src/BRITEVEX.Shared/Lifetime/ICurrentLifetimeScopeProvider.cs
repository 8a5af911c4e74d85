using Autofac;

namespace BRITEVEX.Viper.Extensions.Lifetime
{
	// The innermost Autofac scope a Viper module resolves its views and controls from.
	public interface ICurrentLifetimeScopeProvider
	{
		ILifetimeScope CurrentScope { get; }
	}
}
