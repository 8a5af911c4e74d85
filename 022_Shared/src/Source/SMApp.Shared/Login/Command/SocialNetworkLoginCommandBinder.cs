/*
 * Binds the "Login" command, under the name "SocialNetwork", to SocialNetworkLoginCommand.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.Login.Command
{
  public class SocialNetworkLoginCommandBinder : GenericCommandBinder
  {
    public SocialNetworkLoginCommandBinder(IEventBusSubscriber subscriber)
      : base(subscriber, nameof (SocialNetwork))
    {
      this.Bind("Login").To<SocialNetworkLoginCommand>().Build();
    }
  }
}
