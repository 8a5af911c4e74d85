/*
 * Shows or hides every reel entity whose drawable index equals the given icon index by setting its
 * Visible component. Component indices are looked up by name for each entity.
 */
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
  public static class TalesAndFablesReelEngineExtension
  {
    public static void SetIconVisibility(this ReelEngine engine, int iconIndex, bool isVisible)
    {
      var index = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
      var filter = engine.EntitiesEngine.GetFilterByIndex(index);
      var entities = engine.EntitiesEngine.GetEntities(filter);
      foreach (var e in entities.Array)
      {
        var scene = e.Get<int>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex));
        var pos = e.Get<Evtero.Vector2D>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
        // Entities with a negative Y position, or showing a different icon, keep their current
        // visibility.
        if (pos.Y < 0.0f || scene != iconIndex)
          continue;
        e.Set(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Visible), isVisible);
      }
    }
  }
}
