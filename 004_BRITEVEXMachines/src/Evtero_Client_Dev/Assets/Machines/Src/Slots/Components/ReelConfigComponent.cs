/*
 * Builds the reel layout from two marker objects in the scene and stores it on
 * GameEnvironment.ReelConfig during initialization. Subclasses can also supply win-line mappings,
 * which default to none.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Components
{
  #region Reel Content

  public class ReelConfigComponent : SlotComponentBase
  {
    protected override void OnInitialize()
    {
      var scene = GameEnvironment.RootScene;

      var iconHolder = scene.BFSearch<SceneObject>((FastString)"icons_holder");

      var startPos = iconHolder.BFSearch<SceneObject>((FastString)"slot_start").Model;
      var endPos = iconHolder.BFSearch<SceneObject>((FastString)"slot_end").Model;

      // The step is the span between the markers divided by the number of gaps between slots. For
      // example, markers 400 apart across 5 columns give a step of 100 and an area width of 500.
      var iconStep = new Vector2D
      (
        (endPos.Position.X - startPos.Position.X) / (Params.SlotColumns - 1),
        (endPos.Position.Y - startPos.Position.Y) / (Params.SlotRows - 1)
      );
      GameEnvironment.ReelConfig = new DefaultReelsConfig(new Vector2D
      (
        iconStep.X * Params.SlotColumns,
        iconStep.Y * Params.SlotRows), iconStep, Params.SlotColumns, Params.SlotRows);
    }

    public virtual WinLinesMapping[] GetWinLinesMapping()
    {
      return new WinLinesMapping[0];
    }
  }

  #endregion
}
