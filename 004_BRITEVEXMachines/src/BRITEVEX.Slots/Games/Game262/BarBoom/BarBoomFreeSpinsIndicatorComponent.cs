/*
 * Lets a caller pause the free-spin indicator. While Freeze is true, each UpdateIndicator call
 * from the base hooks is dropped, including those routed through the two-argument overload.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	internal class BarBoomFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
	{
		public bool Freeze;

		protected override void UpdateIndicator(SpinResponseEx response)
		{
			if (Freeze) return;

			base.UpdateIndicator(response);
		}
	}
}
