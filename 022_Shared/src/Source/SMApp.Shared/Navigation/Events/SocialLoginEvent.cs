/*
 * Event carrying the SocialNetworkUser from a social login. The reference is fixed at
 * construction, but the user's fields stay mutable.
 */
using Core.Controllers.Infra.Events;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.Navigation.Events
{
  public class SocialLoginEvent : IEvent
  {
    public readonly SocialNetworkUser UserInfo;

    public SocialLoginEvent(SocialNetworkUser userInfo)
    {
      this.UserInfo = userInfo;
    }
  }
}
