/*
 * Builds each respin phase as one AbstractIntervalAction, from starting and counting respins
 * through stopping, wins and the end, mostly from the view reels as nested integer lists plus
 * spin, anticipation and sound configs.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    internal interface IRespinsAnimationBuilder
    {
        /// <summary>
        /// Recovery takes the restored indexes as an untyped object array, so callers must pass
        /// elements of whatever types the implementation casts to.
        /// </summary>
        AbstractIntervalAction BuildRespinRecoveryAnimation(List<List<int>> viewReels, object[] restoredIndexes);
        AbstractIntervalAction BuildBeginRespinAnimation(ISpinConfig spinConfig, IReelSoundModel sounds);
        AbstractIntervalAction BuildRespinCounterAnimation(int count);
        AbstractIntervalAction BuildStopRespinPlan(List<List<int>> viewReels, ReelEngine reelEngine, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds);
        AbstractIntervalAction BuildRespinWinAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds);
        /// <summary>
        /// Like the respin win animation, but it also receives fsCount for the final win.
        /// </summary>
        AbstractIntervalAction BuildLastWinAnimation(List<Line> winLines, List<List<int>> viewReels, int fsCount, ISpinConfig config, IReelSoundModel sounds);
        AbstractIntervalAction BuildStartRespinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig);
        AbstractIntervalAction BuildEndOfRespinAnimation(List<List<int>> viewReels);
    }
}
