/*
 * Event carrying the key of a property that was just set in a property holder.
 */
using Core.Controllers.Infra.Events;

namespace Core.Controllers.Infra
{
  public class PropertyDispatchEvent : IEvent
  {
    public object Key;
    public PropertyDispatchEvent(object key)
    {
      this.Key = key;
    }
  }
}
