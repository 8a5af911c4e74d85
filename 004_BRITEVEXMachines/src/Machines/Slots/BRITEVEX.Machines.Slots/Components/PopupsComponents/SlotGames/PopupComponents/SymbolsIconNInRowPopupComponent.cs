/*
 * Changes the N-in-row popup so that its title and the share use the reel count from the reel
 * config instead of IconCount. It also draws symbol icons from shifted icon ids. It keeps its own
 * UI factory reference because the base field is private.
 */
using System.Linq;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
  /// <summary>
  /// Общий компонент для того, чтобы обработать ответ скроллинга
  /// и в зависимости от настроек показать попап
  /// </summary>
  class SymbolsIconNInRowPopupComponent : FiveInRowPopupComponent
  {
    private readonly UIFactory _uiFactory;

    public SymbolsIconNInRowPopupComponent(UIFactory uiFactory,
      IOverlayFactory loadingOverlayFactory,
      CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
    {
      _uiFactory = uiFactory;
    }
    
    protected override IconsSceneObject GetIconSprite(int iconId)
    {
      // Ids that match a Params.Symbols index are offset by 32 before the lookup, so symbol 4
      // draws icon 36; other ids pass through unchanged, and the shared id stays unshifted.
      return base.GetIconSprite(Params.Symbols.Any(x => x.Index == iconId) ? iconId + 32 : iconId);
    }

    protected override FiveInRowPopup CreatePopup(IconsSceneObject iconSprite)
    {
      return _uiFactory
        .CreateAndInitialize<FiveInRowPopup>()
        .WithIcon(iconSprite, true)
        .WithCountInTitle(GameEnvironment.ReelEngine.ReelConfig.ReelCount);
    }

    protected override void ShareResult(SpinResponseEx current, int iconId)
    {
      DispatchBubblingEvent(
        new GiftSharingEvent(
          new NInRowSharing(current.WinAmount, GameId, iconId, GameEnvironment.ReelEngine.ReelConfig.ReelCount)));
    }
  }
}
