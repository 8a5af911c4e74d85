/*
 * Adapts the shared scatter minigame component for Game269. It fixes the scatter icon index at 3
 * and overrides the lose animation duration. It also supplies its own result popup, which shows
 * the total win and reports whether the player chose to share it.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
  internal class TalesAndFablesScatterMinigameComponent : ScatterMinigameComponent
  {
    private const int ScatterMiniGmaeIconIndex = 3;

    private readonly MachinesUIFactory _uiFactory;
    private readonly IOverlayFactory _overlayFactory;

    public TalesAndFablesScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor,
      MachinesUIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession,
      ScatterBottomPanelComponent defaultBottomPanelComponent)
      : base(scatterMinigameRequestor, gameSession, defaultBottomPanelComponent, true)
    {
      _uiFactory = uiFactory;
      _overlayFactory = overlayFactory;
      // Replaces the lose animation duration inherited from the base class for this game.
      _loseAnimationDuration = 3500;
    }

    protected override Task<OperationResult<SharingPopupResult>> ShowScatterPopup(double totalWin)
    {
      // The shared helper calls the lambda to build the popup through the UI factory. The win text
      // is the total, formatted with comma separators and its fractional part.
      return this.CreateAndShowPopup(_overlayFactory, () =>
        _uiFactory.CreateAndInitialize<TalesAndFablesScatterPopup>(ResourceManager)
        .WithTotalWinText(totalWin.ToCommaSeparatedStringWithFractional()));
    }

    protected override int GetScatterIconIndex()
    {
      return ScatterMiniGmaeIconIndex; 
    }
  }
}
