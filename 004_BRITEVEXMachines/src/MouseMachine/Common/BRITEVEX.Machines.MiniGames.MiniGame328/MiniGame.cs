/*
 * Runs a multi-round mini-game on the new engine. A preload step builds the panel, the opening
 * round and an opening popup concurrently. The round loop then shows that popup and swaps in each
 * next round behind a transition popup while the panel reports more rounds. It ends with a finish
 * popup unless a replay is available. The matching preload must complete before start or restore,
 * because the loop reads the fields it fills.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using Newtonsoft.Json;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame328.Rounds;
using BRITEVEX.Shared.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame328

{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private Panel _panel;
        private BasePopup _popup;
        /// <summary>
        /// The popup and round fields are replaced on every loop pass, and the previous instance is
        /// disposed right after its replacement takes over.
        /// </summary>
        private BaseRound _currentRound;

        public override async Task OnStart()
        {
            await RoundsBehavior(false);
        }

        public override async Task OnStartPreload()
        {
            await PreLoadRounds(new BigCityConverter(), new StartPopup());
        }

        public override async Task OnRestore()
        {
            await RoundsBehavior(true);
        }

        public override async Task OnRestorePreload()
        {
            await PreLoadRounds(new BigCityRestoreConverter(), new TransitionRound());
        }

        private async Task RoundsBehavior(bool isRestored)
        {
            _panel.SetRound(_currentRound);
            Engine.SetAsCurrentScene(_panel.Scene);
            Engine.AddAsPopup(_popup.Scene, true, !isRestored);

            if (isRestored)
            {
                // A restored session rebuilds the panel and round state only after both are
                // attached to the current scene.
                _panel.Restore();
                _currentRound.Restore();
            }

            await _popup.WaitForResult();

            Engine.RemovePopup();
            _popup.Dispose();

            // Each pass covers the round swap with a transition popup; the loop ends when the
            // panel reports no further round.
            while (await _panel.WaitRoundResults(Processor))
            {
                //switch Panel to loading
                _popup = await Engine.BuildSceneAsync(() => new TransitionRound());
                Engine.AddAsPopup(_popup.Scene, true, false);

                var currentRoundIndex = _panel.RoundIndex;
                var nextRound = await GetRoundTask(currentRoundIndex);

                // The old round is disposed only after the panel already holds the next one.
                _panel.Prepare();

                _panel.RemoveRound();
                _panel.SetRound(nextRound);
                _currentRound.Dispose();
                _currentRound = nextRound;

                await _popup.WaitForResult();

                Engine.RemovePopup();
                _popup.Dispose();
            }

            _currentRound.Stop();

            // Winning means the panel stopped on round index 5; any other final index counts as a
            // loss.
            await FinishPopup(_panel.RoundIndex == 5);
        }

        private async Task PreLoadRounds(ServerConverter<BigCityDto> converter, BasePopup popup)
        {
            var initDto = Processor.ProcessRestore(converter);

            var panelTask = Engine.BuildSceneAsync(() => new Panel(initDto));
            var cardTask = GetRoundTask(initDto.RoundIndex);
            var transitionTask = Engine.BuildSceneAsync(() => popup);
            // All three builds run concurrently, so the Result reads below never block.
            await Task.WhenAll(panelTask, transitionTask, cardTask);

            _panel = panelTask.Result;
            _popup = transitionTask.Result;
            _currentRound = cardTask.Result;
        }

        private async Task FinishPopup(bool isWin)
        {
            // When a replay is available, no finish popup is shown and no result is set, but the
            // panel and round are still disposed.
            var isReplay = await IsReplayAvailable();
            if (!isReplay)
            {
                Func<FinishPopup> task = () => new FinishPopup(GetFormula(), GetTotalWin(), isWin);

                using (var finishPopup = await Engine.BuildSceneAsync(task))
                {
                    Engine.AddAsPopup(finishPopup.Scene, true, true);
                    var result = await finishPopup.WaitForResult();
                    ResultSource.SetResult(new Result(result));
                }
            }

            _panel.RemoveRound();
            _panel.Dispose();
            _currentRound.Dispose();
        }

        protected override string GetFormula()
        {
            // The multiplier is totalWin divided by jackpot, rounded; for example, totalWin 2500
            // and jackpot 500 give "5 X 500 = " followed by the total win.
            return string.Format("{0} X {1} = {2}", ((long) Math.Round(Processor.LastResponse.totalWin/Processor.LastResponse.jackpot)).ToCommaSeparatedString(), Processor.LastResponse.jackpot, GetTotalWin());
        }

        private Task<BaseRound> GetRoundTask(int roundIndex)
        {
            return Engine.BuildSceneAsync<BaseRound>(() =>
            {
                // Indexes 1 to 4 map to fixed rounds; any other index, including 0 or 5, builds a
                // ShopRound.
                switch (roundIndex)
                {
                    case 1:
                        return new TaxiRound();
                    case 2:
                        return new DrinksRound();
                    case 3:
                        return new DancersRound();
                    case 4:
                        return new NightRound();
                    default:
                        return new ShopRound();
                }
            });
        }
    }
}
