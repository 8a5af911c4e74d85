/*
 * Shows the end-of-free-spins summary with the round multiplier and a win formula. The component
 * derives the scatter and bonus parts from the spin response. The popup picks the "bonus" page
 * when the bonus part is at least 0.01, then locks the page so later SetPage calls cannot switch
 * it.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Managers;
using Evtero.States;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using SL.DynamicConfigService.Model.Common;
using SocialNetwork.SocialActivity.Builders.PrepareActivities;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Model.Stats;
using MinigameEngine.Model;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	public class LoveBoatEndFreeSpinsPopup : EndFreeSpinPopup
	{
		private const string MultiplierText = "multiplier";

		private readonly TextSceneObject _multiplierText;
		/// <summary>
		/// Once true, SetPage ignores every request, which keeps the "bonus" page chosen in
		/// WithFormula.
		/// </summary>
		private bool _keepPage;

		public LoveBoatEndFreeSpinsPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			_multiplierText = rootSceneObject.BFSearch<TextSceneObject>(MultiplierText);
		}

		public override void SetPage(string page)
		{
			if (_keepPage)
			{
				return;
			}
			base.SetPage(page);
		}

		public LoveBoatEndFreeSpinsPopup WithMultiplier(int multiplier)
		{
			_multiplierText.Text = "X" + multiplier;
			return this;
		}

		public new EndFreeSpinPopup WithFormula(double scatterWin, double bounsWin, int multiplier, double totalWin)
		{
			if (bounsWin < 0.01)
			{
				// Below 0.01 the bonus part counts as zero, and the three-argument overload builds
				// the text without touching the page.
				return WithFormula(scatterWin, multiplier, totalWin);
			}

			// SetPage runs before _keepPage is set; otherwise the lock would drop this call too.
			SetPage("bonus");
			_keepPage = true;
			SetFormulaText(string.Format("({0} + {1}) x {2} = {3}", scatterWin.ToCommaSeparatedStringWithFractional(), bounsWin.ToCommaSeparatedStringWithFractional(), multiplier, totalWin.ToCommaSeparatedStringWithFractional()));
			return this;
		}
	}

	internal class LoveBoatEndFreeSpinsPopupComponent : EndFreespinPopupComponent
	{
		private readonly MachinesUIFactory _machinesUiFactory;

		public LoveBoatEndFreeSpinsPopupComponent(  GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
			: base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUiFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
		{
			_machinesUiFactory = machinesUiFactory;
		}

		protected override Popup<Unit> CreatePopup(SpinResponseEx current)
		{
			var nre = current.AsNre().spinResult;
			var multiplier = nre.freeSpinsMultiplier;
			// WithMultiplier returns the Game276 type, so the four-argument WithFormula call below
			// binds to the hiding method rather than the base one.
			var popup = _machinesUiFactory.CreateAndInitialize<LoveBoatEndFreeSpinsPopup>(ResourceManager).WithMultiplier(multiplier);

			double bonusWin = nre.freeSpinsBonusWin;
			// Example: FreeSpinsAmount 1000, nre.freeSpinsAmount 700, bonus 100 and multiplier 2
			// give scatterWin 300, fsTotal 400 and baseWin 600. WithFormula then gets 300, 200, 2
			// and 1000, and since 200 is at least 0.01 it writes "(300 + 200) x 2 = 1000" on the
			// bonus page.
			double scatterWin = current.FreeSpinsAmount - nre.freeSpinsAmount;
			double fsTotal = bonusWin + scatterWin;
			double baseWin = current.FreeSpinsAmount - fsTotal;
			popup.WithFormula(baseWin / multiplier, fsTotal / multiplier, multiplier, current.FreeSpinsAmount);

			return popup.WithTotalWin(current.FreeSpinsAmount)
						.WithSpinsWin(nre.totalFreeSpins);
		}
	}
}
