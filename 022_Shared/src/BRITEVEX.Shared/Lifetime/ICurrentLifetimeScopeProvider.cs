/*
 * Contract that exposes the Autofac lifetime scope currently in effect.
 */
using Autofac;

namespace BRITEVEX.Viper.Extensions.Lifetime
{
	public interface ICurrentLifetimeScopeProvider
	{
		ILifetimeScope CurrentScope { get; }
	}
}
