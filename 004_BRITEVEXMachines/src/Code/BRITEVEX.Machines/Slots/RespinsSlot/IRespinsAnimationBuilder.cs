/*
 * Declares the animations a respins slot needs at each stage of a respin round: begin, spin start,
 * reel stop, win, counter update, last win, end and recovery after a restore. Each method returns
 * an AbstractIntervalAction, which the caller runs as part of its action plan.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.ModelsDefinition;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    public interface IRespinsAnimationBuilder
    {
        AbstractIntervalAction BuildBeginRespinAnimation(ISpinConfig spinConfig, IReelSoundModel sounds);
        /// <summary>
        /// Called when the respin round finishes, with the final visible symbols.
        /// </summary>
        AbstractIntervalAction BuildEndOfRespinAnimation(List<List<int>> viewReels);
        /// <summary>
        /// count is the number of respins the caller passes for the counter display.
        /// </summary>
        AbstractIntervalAction BuildRespinCounterAnimation(int count);
        AbstractIntervalAction BuildStartRespinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig);
        AbstractIntervalAction BuildStopRespinPlan(List<List<int>> viewReels, ReelEngine reelEngine, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds);
        AbstractIntervalAction BuildRespinWinAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds);
        /// <summary>
        /// The final win step, where lineGameWinFSCount says whether free spins follow.
        /// </summary>
        AbstractIntervalAction BuildLastWinAnimation(List<Line> winLines, List<List<int>> viewReels, int lineGameWinFSCount, ISpinConfig config, IReelSoundModel sounds);
        /// <summary>
        /// Rebuilds the respin scene state from saved data, with restoredIndexes describing the
        /// sticky positions to restore.
        /// </summary>
        AbstractIntervalAction BuildRespinRecoveryAnimation(List<List<int>> viewReels, object[] restoredIndexes);
    }
}
