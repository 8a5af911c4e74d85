/*
 * Wraps the free-spin win-line presentation so that the free-spin sound is lowered while win lines
 * play and played again afterwards. With no winning lines the base presentation runs unchanged, so
 * the sound is not touched.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game327 {
  internal class MoonlightMonstersFreeSpinLineAction : FreeSpinLineAction {
    private readonly BaseSoundSceneObject _fsSound;

    public MoonlightMonstersFreeSpinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel,
      IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound)
      : base(engine, winLines, lineModel, lineRenderer, config, winSound) {
      _fsSound = fsSound;
    }

    protected override AbstractIntervalAction Build() {
      // Without win lines the sound is left as it is.
      if (WinLines.Length == 0)
        return base.Build();

      return new SeriesAction(
        new LowSoundAction(_fsSound),
        base.Build(),
        new PlaySoundAction(_fsSound)
        );
    }
  }
}
