using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.XmasDecoration
{
	/// <summary>
	/// Carries no data; the event is identified by its type alone.
	/// </summary>
	public class XmasDecorationEvent : IEvent
	{

	}
}
