/*
 * Lowers the free-spin background sound when the last reel stops on a winning response, and raises
 * it again when the first reel starts the next spin. Both apply only during free spins or
 * autospins, and the handlers are attached in OnStart and detached in OnStop.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    public class FreeSpinsLowSoundOnWinComponent : FreeSpinsSoundWithStatesComponent
    {
        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.ReelStoped += CheckForWin;
            GameEnvironment.ReelEngine.ReelAccelerated += RestoreBgSound;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.ReelStoped -= CheckForWin;
            GameEnvironment.ReelEngine.ReelAccelerated -= RestoreBgSound;
        }

        /// <summary>
        /// Reel index 0 accelerating marks the start of a new spin.
        /// </summary>
        protected virtual void RestoreBgSound(int obj)
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                if (obj == 0)
                {
                    HighSound();
                }
            }
        }

        /// <summary>
        /// Checks only the last reel, for example index 4 of 5, and only if the current response
        /// has at least one win line.
        /// </summary>
        protected virtual void CheckForWin(int obj)
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                if (obj == (GameEnvironment.ReelEngine.ReelConfig.ReelCount - 1) && GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.WinLines.Count > 0)
                {
                    LowSound();
                }
            }
        }
    }
}
