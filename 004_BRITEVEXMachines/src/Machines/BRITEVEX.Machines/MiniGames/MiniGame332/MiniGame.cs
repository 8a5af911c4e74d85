/*
 * Minigame entry that picks either the London Sky round or the Save Wendy round on first use, then
 * forwards every start, restore and preload call to the round it picked.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    public class MiniGame : MiniGameBaseNewEngine
    {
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

        /// <summary>
        /// Created lazily and cached, so the choice is made once per instance from whatever
        /// response data exists at the first call. Engine, processor and result source are passed
        /// as lambdas so the round reads their values at the time it uses them.
        /// </summary>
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
            // A spin response in the additional params decides directly through its minigame id;
            // only without one is the processor's last response inspected.
            var spin = AdditionalParams?.SpinResponse;
            if (spin != null)
                return spin.MinigameId == LondonSkyMinigameId;

            var response = Processor.LastResponse;
            if (response == null)
                return false;
            var values = response.additionalValues;
            // London Sky is chosen only when the last response has neither the FAILS key nor the
            // KEYS_COUNTER key and its bonus level is 0; with no response at all, Save Wendy is
            // chosen.
            var wendyCounters = values != null && (values.ContainsKey("FAILS") || values.ContainsKey("KEYS_COUNTER"));
            return !wendyCounters && response.bonusLevel == 0;
        }
    }
}
