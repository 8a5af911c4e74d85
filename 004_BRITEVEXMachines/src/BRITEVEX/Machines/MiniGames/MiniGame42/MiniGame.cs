/*
 * Runs a five-round mini game. Preload builds the first round, a transition popup and a panel. A
 * fresh start then shows an intro popup, while a restore reapplies the saved round index and win.
 * Both paths enter a loop where each won round, unless it was the last, builds the next round
 * behind the transition popup, swaps it into the panel and disposes the old one. A loss or winning
 * the last round ends the loop at a finish popup, which is skipped when replay is available.
 * GetNextRound reads and advances _nextRoundIndex, so after each build the field points one past
 * the round being played.
 */
using System;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.Interfaces;
using BRITEVEX.Machines.MiniGames.MiniGame42.Rounds;
using Evtero;

namespace BRITEVEX.Machines.MiniGames.MiniGame42
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private IntroPopup _introPopup;
        private BaseRound _round;
        private TransitionPopup _transition;
        private Panel _panel;
        private int _nextRoundIndex;
        /// <summary>
        /// Maps each round index to a factory for that round. Round compares the index against the
        /// entry count to detect the end, so adding an entry lengthens the game.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, Func<BaseRound>> _map = new System.Collections.Generic.Dictionary<int, Func<BaseRound>>
        {
            { 0, () => { return new HorsesRound(); } },
            { 1, () => { return new StoneRuneRound(); } },
            { 2, () => { return new SwordsRound(); } },
            { 3, () => { return new WitchesRound(); } },
            { 4, () => { return new DoorsRound(); } },
        };
        private RestoreDto _restoreDto;

        public override async Task OnStartPreload()
        {
            _introPopup = await Engine.BuildSceneAsync<IntroPopup>(
                () =>
                {
                    return new IntroPopup();
                });
            await BuildInitialScenes();
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            // This is set before BuildInitialScenes so the saved round is built instead of round
            // 0. For example, RoundId 2 builds SwordsRound and leaves the index at 3.
            _nextRoundIndex = _restoreDto.RoundId;
            await BuildInitialScenes();
        }

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            Engine.SetAsCurrentScene(_panel.Scene, true);
            _panel.SetRound(_round, _restoreDto.RoundId);
            _panel.SetWin(_restoreDto.TotalWin);
            Engine.AddAsPopup(_transition.Scene, true, true, fadeAmount: 0.5f);
            await _transition.Restore(_nextRoundIndex);
            await _transition.Hide();
            Engine.RemovePopup(true);
            await Round();
        }

        private async Task BuildInitialScenes()
        {
            _round = await Engine.BuildSceneAsync<BaseRound>(GetNextRound());
            _transition = await Engine.BuildSceneAsync<TransitionPopup>(
                () =>
                {
                    return new TransitionPopup();
                });
            _panel = await Engine.BuildSceneAsync<Panel>(
               () =>
               {
                   return new Panel();
               });
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_panel.Scene, true);
            _panel.SetRound(_round, 0);
            Engine.AddAsPopup(_introPopup.Scene, true, true, fadeAmount: 0.5f);
            await _introPopup.WaitForResult();
            await _introPopup.Hide();
            Engine.RemovePopup(true);
            _introPopup.Dispose();
            await Round();
        }

        private async Task Round()
        {
            bool isWin;
            bool isFinish;
            do
            {
                isWin = await _round.WaitForResult(Processor);

                // The game finishes on a loss, or once the index equals the entry count. That
                // happens after the round at index 4 is won, because the index then stands at 5.
                isFinish = _nextRoundIndex == _map.Count || !isWin;
                if (!isFinish)
                {
                    BaseRound oldRound = _round;
                    Engine.AddAsPopup(_transition.Scene, true, true, fadeAmount: 0.5f);
                    // Captured before GetNextRound increments the field, so this is the index of
                    // the round about to be built.
                    int nextRoundIndex = _nextRoundIndex;
                    Task <BaseRound> buildTask = Engine.BuildSceneAsync<BaseRound>(GetNextRound());
                    // The next round is built at the same time as the transition plays, and both
                    // must finish before the swap.
                    await Task.WhenAll(buildTask, _transition.Show(nextRoundIndex));
                    _round = await buildTask;
                    _panel.SetRound(_round, nextRoundIndex);
                    await _transition.Hide();
                    // The old round is disposed only after the new one is on the panel and the
                    // transition is hidden.
                    oldRound.Dispose();
                    Engine.RemovePopup(true);
                }
            } while (!isFinish);
            // At this point _round is the last round played, whether it was won or lost.
            _round.MusicOff();
            await FinishPopup(isWin);
        }

        private async Task FinishPopup(bool isWin)
        {
            // When replay is available, no finish popup is shown and no result is set, but the
            // scenes are still released.
            bool isReplay = await IsReplayAvailable();
            if (!isReplay)
            {
                FinishPopup popup = await
                    Engine.BuildSceneAsync<FinishPopup>(() =>
                    {
                        return new FinishPopup(GetFormula(), GetTotalWin(), isWin);
                    });
                Engine.AddAsPopup(popup.Scene, true, true, fadeAmount: 0.5f);
                bool result = await popup.WaitForResult();
                ResultSource.SetResult(new Result(result));

                popup.Dispose();
            }

            _round.Dispose();
            _transition.Scene.Deinitialize();
            _transition.Dispose();
        }

        private Func<BaseRound> GetNextRound()
        {
            // Post-increment returns the factory for the current index, then advances it. An index
            // outside 0 to 4 throws KeyNotFoundException.
            return _map[_nextRoundIndex++];
        }
    }
}
