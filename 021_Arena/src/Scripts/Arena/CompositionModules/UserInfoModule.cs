/*
 * Registers the user level, score and info services, each shared per Authenticated scope, along
 * with the commands that update level rewards, session info and balance.
 */
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.API.UserInfo;
using BRITEVEX.Shared.API.UserInfo.Commands;
using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.API.UserInfo.UserScore;
using Autofac;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Arena.CompositionModules
{
  public class UserInfoModule : IModuleBootstrapper
	{
    public void Register (ContainerBuilder builder)
    {
      builder.RegisterType<LevelServiceApi> ().InstancePerMatchingLifetimeScope (Lifetime.Authenticated);
      builder.RegisterType<UserScoreServiceApi> ().InstancePerMatchingLifetimeScope (Lifetime.Authenticated);

      builder.RegisterType<UserInfoService> ().InstancePerMatchingLifetimeScope (Lifetime.Authenticated);

      builder.RegisterType<UpdateUserLevelRewardsCommand> ();

      builder.RegisterType <UpdateUserInfoInSessionCommand>();

      // The balance command is exposed both as IEventBusCommand and as itself, so it can be
      // resolved directly or together with other event bus commands.
      builder.RegisterType<UpdateBalanceCommand> ().As<IEventBusCommand> ().AsSelf ();

      builder.RegisterType<UserInfoCommandBinder> ().As<IEventBusCommandsBinder> ();
    }
  }
}
