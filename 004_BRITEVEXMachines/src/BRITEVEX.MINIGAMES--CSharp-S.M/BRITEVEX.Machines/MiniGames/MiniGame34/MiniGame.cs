/*
 * Registers this minigame's two scenarios, keyed by ScenarioType cast to int. The switcher uses
 * these keys to build either the bonus game or the free-spin game from the shared engine and
 * factory arguments.
 */
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Common;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class MiniGame : MiniGameScenarioSwitcher
    {
        protected override void InitScenarios()
        {
            AddScenario((int) ScenarioType.BonusGame,
                (engine, processorFactory, tcsFactory, closeConfirmationFactory, data)
                    => new BonusGameScenario(engine, processorFactory, tcsFactory, closeConfirmationFactory, data));
            // The free-spin factory drops the data argument, unlike the bonus-game factory above.
            AddScenario((int) ScenarioType.FreeSpin,
                (engine, processorFactory, tcsFactory, closeConfirmationFactory, data)
                    => new FreeSpinGameScenario(engine, processorFactory, tcsFactory, closeConfirmationFactory));
        }
    }
}
