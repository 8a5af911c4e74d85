/*
 * Social login event that carries the user being restored.
 */
using SYDENOR.Common.SocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.Navigation.Events
{
  public class RestoreSocialLoginEvent : SocialLoginEvent
  {
    public RestoreSocialLoginEvent(SocialNetworkUser userInfo)
      : base(userInfo)
    {
    }
  }
}
