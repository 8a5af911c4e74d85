/*
 * Immutable event carrying the requested game orientation, which is fixed when the event is
 * constructed.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Screen;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class RequestGameOrientationEvent : IEvent
	{
		public readonly GameOrientation Orientation;

		public RequestGameOrientationEvent(GameOrientation orientation)
		{
			Orientation = orientation;
		}
	}
}
