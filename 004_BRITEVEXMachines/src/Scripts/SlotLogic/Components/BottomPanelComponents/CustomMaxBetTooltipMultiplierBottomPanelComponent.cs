/*
 * Provides a multiplier bottom panel whose max-bet tooltip is a CustomMaxBetTooltip wrapped around
 * the scene object with id max_bet_tooltip, found by searching from the root scene. The tooltip is
 * created in OnInitialize before the base initialization runs, and GetMaxBetTooltip hands that
 * same instance to every caller. Until OnInitialize has run, it returns null.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
   public class CustomMaxBetTooltipMultiplierBottomPanelComponent : MultiplierBottomPanelComponent
   {
      private IMaxBetTooltip _tooltip;

      public CustomMaxBetTooltipMultiplierBottomPanelComponent(Game game, BetManager betManager,
         ResourceManager resourceManager,
         UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory,
         GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature)
         : base(
               game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession,
               machinesEventAggregator, autospinFeature)
      {

      }

      protected override void OnInitialize()
      {
         SceneObject rootSceneObject = GameEnvironment.RootScene;
         _tooltip = new CustomMaxBetTooltip(rootSceneObject.BFSearch<SceneObject>(new FastString("max_bet_tooltip")));
         // The tooltip is assigned first so that, if base initialization asks GetMaxBetTooltip for
         // it, the instance already exists.
         base.OnInitialize();
      }

      internal override IMaxBetTooltip GetMaxBetTooltip()
      {
         return _tooltip;
      }
   }
}
