/*
 * Registers the social login controller, command and binder. Requests for
 * SocialNetworkLoginController get FacebookLoginController, and the container does not dispose it.
 */
using Autofac;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Shared.Login.Command
{
  public class SocialNetworkModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      builder.RegisterType<FacebookLoginController>().As<SocialNetworkLoginController>().ExternallyOwned();
      builder.RegisterType<SocialNetworkLoginCommand>().AsSelf().As<IEventBusCommand>();
      builder.RegisterType<SocialNetworkLoginCommandBinder>().As<IEventBusCommandsBinder>();
    }
  }
}
