/*
 * An event carrying one sharing object, set at construction and read-only afterwards.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class GiftSharingEvent : IEvent
	{
		public readonly SharingBase Sharing;

		public GiftSharingEvent(SharingBase sharing)
		{
			Sharing = sharing;
		}
	}
}
