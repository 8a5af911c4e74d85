/*
 * Shows Immortal Wins free-spin and gift-spin popups for the gift flow. Both overrides build an
 * ImmortalWinsGiftSpinsPopup through MachinesUIFactory, set its page state from a GiftType and its
 * spin count, and then await CreateAndShowPopup with the loading overlay factory. They differ only
 * in the GiftType they pass.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Events.Types;
using Evtero;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Controllers.Popups.BonusFinishPopups;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game279
{
	class ImmortalWinsGiftPopupsComponent : GiftPopupsComponent
	{
		/// <summary>
		/// The same factory that goes to the base constructor, kept here for this class's own
		/// popups.
		/// </summary>
		private IOverlayFactory _loadingOverlayFactory;
		private readonly MachinesUIFactory _machinesUiFactory;

		public ImmortalWinsGiftPopupsComponent(
			UIFactory uiFactory, 
			IOverlayFactory loadingOverlayFactory,
			MachinesUIFactory machinesUiFactory,
			CommandFactory commandFactory
		) : base(uiFactory, loadingOverlayFactory, commandFactory)
		{
			_loadingOverlayFactory = loadingOverlayFactory;
			_machinesUiFactory = machinesUiFactory;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			SetViewContext(GameViewContext);
		}

		protected override async Task ShowFreeSpinsLeftPopup(int count)
		{
			// The lambda builds the popup inside CreateAndShowPopup rather than here, and the
			// returned task completes when that call does.
			await this.CreateAndShowPopup(
				_loadingOverlayFactory,
				() => _machinesUiFactory
					.CreateAndInitialize<ImmortalWinsGiftSpinsPopup>(ResourceManager)
					.WithState(GiftType.StartFreeSpins)
					.WithFreespinCount(count)
			);
		}

		protected override async Task ShowGiftSpinsLeftPopup(int count)
		{
			await this.CreateAndShowPopup(
				_loadingOverlayFactory,
				() => _machinesUiFactory
					.CreateAndInitialize<ImmortalWinsGiftSpinsPopup>(ResourceManager)
					.WithState(GiftType.StartGiftSpins)
					.WithFreespinCount(count)
			);
		}
	}
}
