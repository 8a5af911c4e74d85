/*
 * Event raised with the user info from a OneConnect login.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.OneConnect.Model;

namespace BRITEVEX.Shared.Navigation.Events
{
  public class OneConnectLoginEvent : IEvent
  {
    public readonly OneConnectUserInfo UserInfo;

    public OneConnectLoginEvent(OneConnectUserInfo userInfo)
    {
      this.UserInfo = userInfo;
    }
  }
}
