using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    /// <summary>
    /// Peter Pan's bonus (mini game 332) holds two games: London Sky, which the London progress panel starts
    /// (the spin's MinigameId is 1, as PeterPanFreeSpinAnimationComponent reads it), and Save Wendy, started
    /// otherwise. The chosen game plays on this mini game's engine, processor, result and replay check.
    /// </summary>
    public class MiniGame : MiniGameBaseNewEngine
    {
        // The spin's MinigameId of the London Sky game (PeterPanConstants.LondonSkyFreeSpinsId).
        private const int LondonSkyMinigameId = 1;

        private MiniGameGameBase _game;

        public override Task OnStart()
        {
            return Game.OnStart();
        }

        public override Task OnRestore()
        {
            return Game.OnRestore();
        }

        public override Task OnStartPreload()
        {
            return Game.OnStartPreload();
        }

        public override Task OnRestorePreload()
        {
            return Game.OnRestorePreload();
        }

        private MiniGameGameBase Game
        {
            get
            {
                if (_game == null)
                {
                    if (IsLondonSky())
                        _game = new LondonSkyGame(() => Engine, () => Processor, () => ResultSource, IsReplayAvailable);
                    else
                        _game = new SaveWendyGame(() => Engine, () => Processor, () => ResultSource, IsReplayAvailable);
                }
                return _game;
            }
        }

        private bool IsLondonSky()
        {
            var spin = AdditionalParams?.SpinResponse;
            if (spin != null)
                return spin.MinigameId == LondonSkyMinigameId;

            // Restored without the spin that started it: Save Wendy's responses carry its fight's counters
            // (FAILS, KEYS_COUNTER: WendyRestoreConverter) or a later round (bonusLevel); London Sky's do not.
            var response = Processor.LastResponse;
            if (response == null)
                return false;
            var values = response.additionalValues;
            var wendyCounters = values != null && (values.ContainsKey("FAILS") || values.ContainsKey("KEYS_COUNTER"));
            return !wendyCounters && response.bonusLevel == 0;
        }
    }
}
