/*
 * Runs a five-round competition minigame. A fresh start preloads the players, intro popup, panel
 * and first round. A restore rebuilds the players and panel from the restore response and resumes
 * at the saved round. Start or restore then shows the panel and plays rounds in index order up to
 * 4, awaiting each round's result through the Processor, then moves to the finish step. Rounds are
 * built lazily through an index-to-constructor map and cached per index, so the round built during
 * preload is reused when play reaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame37.Rounds;
using BRITEVEX.Machines.MiniGames.Multipliers;
using BRITEVEX.Shared.Common.Model;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private Panel _panel;
        private IntroPopup _intro;
        private ICompetitionRound _currentRound;

        /// <summary>
        /// Set only during restore preload; it suppresses the intro popup for round 0, and on that
        /// path _intro is never built.
        /// </summary>
        private bool _restored;
        private int _startRoundId;
        /// <summary>
        /// One slot per round index 0 to 4; GetRoundById fills a slot on first request, and later
        /// requests for that index return the same instance.
        /// </summary>
        private ICompetitionRound[] _roundCache = new ICompetitionRound[5];
        private Dictionary<int, Func<Panel, PlayersProvider, NewMinigameEngine.Core.SceneBase>> _map = new Dictionary<int, Func<Panel, PlayersProvider, NewMinigameEngine.Core.SceneBase>>
        {
            { 0, (p, f) => new Round1(p, f) },
            { 1, (p, f) => new Round2(p, f) },
            { 2, (p, f) => new Round3(p, f) },
            { 3, (p, f) => new Round4(p, f) },
            { 4, (p, f) => new Round5(p, f) }
        };

        private PlayersProvider _provider;

        public MiniGame(GameSession gameSession, WebImageLoader webImageLoader, ISocialNetwork socialNetwork)
        {
            _provider = new PlayersProvider(gameSession, webImageLoader, socialNetwork);
        }


        public override async Task OnStartPreload()
        {
            await _provider.InitPlayers();

            _intro = await Engine.BuildSceneAsync(() => new IntroPopup());
            _intro.Init(_provider.UserId, _provider.Players);

            _panel = await Engine.BuildSceneAsync(() => new Panel(_provider));
            _panel.Init(_provider.Players);
            _currentRound = await GetRoundById(_startRoundId);
        }
        public override async Task OnStart()
        {
            Engine.SetAsCurrentScene(_panel.Scene);
            await CompetitionRounds();
        }

        public override async Task OnRestorePreload()
        {
            var resDto = Processor.ProcessRestore(new RestoreConverter());
            await _provider.RestorePlayers(resDto);

            _restored = true;
            // BonusLevel is used as a zero-based round index; for example 2 resumes at Round3 and
            // plays indices 2, 3 and 4.
            _startRoundId = resDto.BonusLevel;

            _panel = await Engine.BuildSceneAsync(() => new Panel(_provider));
            _panel.Init(_provider.SortedPlayers);
            _panel.HighlightUser();
            _currentRound = await GetRoundById(_startRoundId);
        }

        public override async Task OnRestore()
        {
            Engine.SetAsCurrentScene(_panel.Scene);
            await CompetitionRounds(_startRoundId);
        }

        protected override string GetFormula()
        {
            // The multiplier shown is the first additional icon converted to an int.
            var multiplier = Processor.LastResponse.additionalIcons.Select(Convert.ToInt32).First().ToCommaSeparatedString();
            var bet = Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional();
            var win = GetTotalWin();
            // When multiplayer exceeds 1, an extra factor is printed as a character code of
            // multiplayer plus 95, so a value of 2 prints (char)97.
            return Processor.LastResponse.multiplayer <= 1 ? $"{multiplier} x {bet} = {win}" : $"{multiplier} x {(char)(Processor.LastResponse.multiplayer + 95)} x {bet} = {win}";
        }

        //It is general case algorithm of working with rounds
        private async Task CompetitionRounds(int startId = 0)
        {
            // The bound of 5 matches the sizes of the cache and the map; a nonzero startId skips
            // the earlier rounds.
            for (var id = startId; id < 5; id++)
            {
                await GetRound(id);
            }

            await FinishPopup();
        }

        //It loads, initiates, sets a new round and waits for its result
        private async Task GetRound(int id)
        {
            // When id equals _startRoundId, this returns the round already built during preload.
            _currentRound = await GetRoundById(id);

            _panel.SetRound(_currentRound.Scene, id);
            // The intro plays only before the first round of a fresh game.
            if (id == 0 && !_restored)
                await IntroPopup();
            _panel.BgSoundOn();
            _panel.ShowTooltip();
            await _currentRound.WaitForResult(Processor);
        }

        private async Task IntroPopup()
        {
            Engine.AddAsPopup(_intro.Scene, true);
            await _intro.WaitForResult(Processor);

            // After the intro finishes, the panel is re-initialised from the provider's players,
            // and the intro is disposed because it is shown only once.
            _panel.Init(_provider.Players);
            Engine.RemovePopup();
            _intro.Dispose();
        }

        private async Task FinishPopup()
        {
            _panel.BgSoundOff();
            // When a replay is available, this method shows no finish popup, sets no result and
            // disposes nothing.
            bool replayAvailable = await IsReplayAvailable();
            if (!replayAvailable)
            {
                var popup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), _provider));
                Engine.AddAsPopup(popup.Scene, true);
                var isRact = await popup.WaitForResult();

                // Hands the finish popup's answer back as the minigame result before the remaining
                // scenes are disposed.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(isRact));
                _currentRound.Dispose();
                _panel.Dispose();
                popup.Dispose();
            }
        }

        private async Task<ICompetitionRound> GetRoundById(int id)
        {
            return
            _roundCache[id] = _roundCache[id] ?? await Engine.BuildSceneAsync(() => _map[id](_panel, _provider)) as ICompetitionRound;
        }
    }
}
