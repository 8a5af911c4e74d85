/*
 * Event with no data, marking a standalone login.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Navigation.Events
{
  public class StandaloneLoginEvent : IEvent
  {
  }
}
