/*
 * Declares what each Wendy round provides: music on and off, a start hook taking the total win,
 * and a processor-driven WaitForResult.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    public abstract class WendyRoundBase : SceneBase
    {
        public abstract void TurnOnBackgroundMusic();
        public abstract void TurnOffBackgroundMusic();
        public abstract Task<WendyGameState> WaitForResult(Processor processor);

        public abstract void OnStart(long totalWin);

        /// <summary>
        /// By default, a restore just starts the round display again with the saved total win.
        /// </summary>
        public virtual void OnRestore(WendyRestoreDto restoreDto)
        {
            OnStart(restoreDto.TotalWin);
        }
    }
}
