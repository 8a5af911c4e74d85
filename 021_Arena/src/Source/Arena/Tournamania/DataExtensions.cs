/*
 * Maps an arena destination to the tab the tournament popup opens on. Information lands on the
 * avatars information page.
 */
using System;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Arena.Arena.Tournamania.UI;
using BRITEVEX.Arena.Arena.Arena;

namespace BRITEVEX.Arena.Arena.Tournamania
{
	public static class DataExtensions
	{
		public static TournamaniaPopup.Tab GetTab(this ArenaDestination destination)
		{
			switch (destination)
			{
				case ArenaDestination.Tournaments:
					return TournamaniaPopup.Tab.Tournaments;
				case ArenaDestination.History:
					return TournamaniaPopup.Tab.History;
				case ArenaDestination.Information:
					return TournamaniaPopup.Tab.InformationAvatarsPage;
				// Any other destination throws, so a new destination needs its own case here.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
