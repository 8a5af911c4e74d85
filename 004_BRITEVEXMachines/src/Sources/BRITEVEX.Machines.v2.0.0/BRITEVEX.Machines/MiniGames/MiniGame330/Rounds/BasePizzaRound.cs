/*
 * Base scene for pizza rounds: subclasses set totals, restore saved state and play a round through
 * a processor, while Show and Hide await the shared round object's show and hide state changes.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
    public abstract class BasePizzaRound : SceneBase
    {
        public abstract void Init(int totalWin);
        public abstract void Restore(RestoreDto dto);
        public abstract Task<RoundDto> WaitForResult(Processor processor);

        public async Task Show()
        {
            await Scene.ById("round").ToStateAsync("show");
        }

        public async Task Hide()
        {
            await Scene.ById("round").ToStateAsync("hide");
        }
    }
}
