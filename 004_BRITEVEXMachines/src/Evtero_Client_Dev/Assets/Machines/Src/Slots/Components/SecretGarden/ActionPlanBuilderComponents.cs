/*
 * Two initialization components. One lays out the reels like ReelConfigComponent but shifts the
 * whole reel area up so the longest configured long icon fits above the visible rows. The other
 * installs an OldExpandingWildActionPlanBuilder on the game environment, built from the shared
 * reel engine, line model, line renderer, activators, configured wild and scatter icons, and a
 * wild enumerator of the configured wild size.
 */
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.SecretGarden;

namespace BRITEVEX.Machines.Slots.Games.Common
{
  internal class LongIconReelConfigComponent : ReelConfigComponent
  {
    protected override void OnInitialize()
    {
      var scene = GameEnvironment.RootScene;
      var iconHolder = scene.BFSearch<SceneObject>((FastString) "icons_holder");

      var startPos = iconHolder.BFSearch<SceneObject>((FastString) "slot_start").Model;
      var endPos = iconHolder.BFSearch<SceneObject>((FastString) "slot_end").Model;

      var iconStep = new Evtero.Vector2D(
          (endPos.Position.X - startPos.Position.X)/(Params.SlotColumns - 1),
          (endPos.Position.Y - startPos.Position.Y)/(Params.SlotRows - 1)
        );
      // This is the length of the longest configured long icon, or -1 when none are configured.
      // With -1 the vertical offset below comes out as zero.
      var maxIconLength = Params.LongIcons != null && Params.LongIcons.Count > 0
        ? Params.LongIcons.Max(p => p.Length)
        : -1;
      // The offset lifts the reel area by one step more than the longest icon. With a longest
      // length of 2 and a step of 100, the Y offset is -300.
      GameEnvironment.ReelConfig = new DefaultReelsConfig(new Evtero.Vector2D(iconStep.X * Params.SlotColumns,
        iconStep.Y*Params.SlotRows), iconStep, Params.SlotColumns, Params.SlotRows)
      {
        Offset = new Evtero.Vector2D(0, -(maxIconLength + 1) * iconStep.Y)
      };
    }
  }

  internal class OldExpandingWildActionPlanBuilderComponent : ActionPlanBuilderComponent
  {
    protected override void OnInitialize()
    {
      GameEnvironment.ActionPlanBuilder = new OldExpandingWildActionPlanBuilder(GameEnvironment.ReelEngine,
        GameEnvironment.LineModel,
        GameEnvironment.LineRenderObject,
        (FastString)"",
        GameEnvironment.AnticipatorActivator,
        GameEnvironment.WildActivator,
        GameEnvironment.FeatureActivator,
        Params.WildIcons,
        Params.ScatterIcons,
        new BaseWildEnumerator(Params.WildSize));
    }
  }
}
