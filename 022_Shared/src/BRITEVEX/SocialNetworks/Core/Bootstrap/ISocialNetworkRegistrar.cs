/*
 * Declares an Autofac registration step that takes the last login mode.
 */
using Autofac;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Social.Bootstrap
{
	public interface ISocialNetworkRegistrar
	{
		void RegisterLastSocialNetwork(ContainerBuilder builder, LoginMode lastLoginMode);
	}
}
