/*
 * Builds the Game309 icon model so that all wild ids map to the smallest wild id and the free-spin
 * ids 12, 13 and 14 map to the plain free-spin id 0.
 */
using System.Linq;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game308;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
  class LilGenieIconModelComponent : DividedIconModelComponent
  {
    protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
    {
      // Min throws on an empty wild list, so at least one wild id must be configured.
      int normalWild = Params.WildIcons.Min();
      DefaultIconModel model = new DefaultIconModel(icons, sounds, CreateIconNameConvention(), string.Empty);
      foreach (var wildId in Params.WildIcons)
      {
        model.MapAll(wildId, normalWild);
      }
      foreach (var freeSpinId in LilGenieConstants.FreeSpinIcons)
      {
        model.MapAll(freeSpinId, LilGenieConstants.SimpleFreeSpinIndex);
      }
      return model;
    }
  }
}
