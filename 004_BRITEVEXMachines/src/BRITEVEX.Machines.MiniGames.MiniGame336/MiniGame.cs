/*
 * Runs a mini-game as a fixed sequence of scenes: a start popup, the stars round, then a finish
 * popup showing the win formula. A fresh start preloads the popup and the round and plays all
 * three steps. A restore preloads only the round, feeds it the restored state and skips the start
 * popup. Every step shares the round object, and FinishPopup disposes it, so the matching preload
 * must run before OnStart or OnRestore.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame336.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private StartPopupBase _startPopup;
        private StarsRound _starsRound;

        public override async Task OnStart()
        {
            await StartPopup();
            await StarsRound();
            await FinishPopup();
        }

        public override async Task OnRestore()
        {
            await StarsRound(Processor.ProcessRestore<RestoreDto>(new RestoreConverter()));
            await FinishPopup();
        }

        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopupBase("start"));
            _starsRound = await Engine.BuildSceneAsync(() => new StarsRound());
            _starsRound.SwitchBgSound(false);
        }

        public override async Task OnRestorePreload()
        {
            _starsRound = await Engine.BuildSceneAsync(() => new StarsRound());
        }

        private async Task StartPopup()
        {
            // The round scene is made current first so that the start popup is added on top of it.
            Engine.SetAsCurrentScene(_starsRound.Scene);
            Engine.AddAsPopup(_startPopup.Scene, isNeedDeinitializePrev: true);
            await _startPopup.WaitForResult();
            Engine.RemovePopup();
        }

        private async Task StarsRound(RestoreDto restore = null)
        {
            // Only the restore path passes a state; on a fresh start the round's scene is already
            // current from StartPopup.
            if (restore != null)
            {
                Engine.SetAsCurrentScene(_starsRound.Scene);
                _starsRound.ProcessRestore(restore);
            }
            
            await _starsRound.WaitForResult(Processor);
        }

        private async Task FinishPopup()
        {
            _starsRound.SwitchBgSound(isOn: false);
            bool isReplayAvailable = await IsReplayAvailable();
            // The finish popup is built and shown only when no replay is available; otherwise this
            // method sets no result and only disposes the round.
            if (!isReplayAvailable)
            {
            var finishPopup = await Engine.BuildSceneAsync(() =>
            {
                var formula = GetFormula();
                var totalWin = GetTotalWin();
                var popupObjectName = new[] { "total_win_text" };
                var formulaObjectName = new[] { "formula_text" };

                return new FinishPopupBase(formula, totalWin, popupObjectName, formulaObjectName, Common.Popups.WinType.None, "back_to_game", "share");
            });
                Engine.AddAsPopup(finishPopup.Scene, isNeedDeinitializePrev: true);
                var result = await finishPopup.WaitForResult();
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(result));
                finishPopup.Dispose();
            }

            _starsRound.Dispose();
        }

        protected override string GetFormula()
        {
            // Amount divided by the multiplier gives the first factor: amount 3000 with multiplier
            // 3 yields 1000, followed by the total bet, the multiplier and the total win.
            return $"{(Processor.LastResponse.amount / Processor.LastResponse.multiplayer).ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} X {Processor.LastResponse.multiplayer} = {GetTotalWin()}";
        }
    }
}
