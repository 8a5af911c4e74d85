/*
 * Chooses one of two sub-games from the spin response's bonus number and forwards the start,
 * restore and both preload hooks to it. The sub-game is built lazily by the first hook that runs
 * and then reused for later calls.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame265.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private IMiniGameBaseNewEngine _subGame;

        private IMiniGameBaseNewEngine SubGame => _subGame ?? (_subGame = CreateSubGame());

        private IMiniGameBaseNewEngine CreateSubGame()
        {
            // A bonus number of zero selects BonusGame, which also gets the result source and
            // replay flag. Any other value, such as 3, selects LanternsGame. Engine, processor and
            // result source are passed as lambdas, so they are read when called.
            return (AdditionalParams.SpinResponse.BonusNumber == 0)
                ? (IMiniGameBaseNewEngine) new BonusGame(() => Engine, () => Processor, () => ResultSource, IsReplayAvailable)
                : new LanternsGame(() => Engine, () => Processor);
        }

        public override async Task OnStart()
        {
            await SubGame.OnStart();
        }

        public override async Task OnRestore()
        {
            await SubGame.OnRestore();
        }
        
        public override async Task OnStartPreload()
        {
            await SubGame.OnStartPreload();
        }

        public override async Task OnRestorePreload()
        {
            await SubGame.OnRestorePreload();
        }
    }
}
