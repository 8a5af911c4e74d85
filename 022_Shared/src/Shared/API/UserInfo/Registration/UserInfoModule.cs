/*
 * Registers the level API and the user info service once per "Authenticated" lifetime scope, along
 * with the level-info command.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.API.UserInfo.Commands;
using BRITEVEX.Shared.API.UserInfo.Level;

namespace BRITEVEX.Shared.API.UserInfo.Registration
{
	public class UserInfoModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<LevelServiceApi>()
			.As<ILevelServiceApi>().InstancePerMatchingLifetimeScope("Authenticated");
            
			// AsSelf lets UpdateUserLevelInfoCommand receive the concrete UserInfoService from the
			// same per-scope instance.
			builder.RegisterType<UserInfoService>().AsSelf().AsImplementedInterfaces()
                .InstancePerMatchingLifetimeScope("Authenticated");
            
			builder.RegisterType<UpdateUserLevelInfoCommand>();
		}
	}
}
