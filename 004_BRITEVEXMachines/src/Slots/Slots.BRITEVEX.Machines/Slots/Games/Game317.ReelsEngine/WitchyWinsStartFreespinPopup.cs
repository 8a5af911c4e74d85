/*
 * Shows the Game317 start-free-spins popup with a spin count that is derived from the growth of
 * the free-spin list between the previous and current responses.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Views.Overlays;
using Evtero;
namespace BRITEVEX.Machines.Slots.Games.Game317
{
	internal class WitchyWinsStartFreespinPopupComponent : DefaultStartFreespinPopupComponent
	{
		private readonly MachinesUIFactory _uiFactory;
		public WitchyWinsStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
			: base(loadingOverlayFactory, uiFactory)
		{
			_uiFactory = uiFactory;
		}
		/// <summary>
		/// Example: with 2 previous free spins and 5 current ones, diff is 3, so the result is 4 if
		/// TotalFreeSpins exceeds 5 and 3 otherwise.
		/// </summary>
		private int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
		{
			int freeSpins = 0;
			// A null previous response, such as on the first spin, counts as zero earlier free
			// spins.
			int previousSpins = previous == null ? 0 : previous.FreeSpins.Count;
			int diff = current.FreeSpins.Count - previousSpins;

			// A diff of 0 or 1, or a negative diff, leaves the count at 0.
			if (diff > 1)
			{
				freeSpins = current.TotalFreeSpins > current.FreeSpins.Count ? diff + 1 : diff;
			}

			return freeSpins;
		}

		protected override Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
		{
			return _uiFactory.CreateAndInitialize<StartFreeSpinPopup>(ResourceManager).WithFreespinCount(CalculateFreeSpinsQuantity(current, previous));
		}
	}
}
