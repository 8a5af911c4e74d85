/*
 * Runs a bonus game that plays a tip jar round and then shows a result popup. A fresh start
 * preloads the round and a start popup, shows the popup over the round, and starts the round once
 * the popup completes. A restore preloads only the round, hands it the restored data and resumes
 * waiting without starting it again. Both paths end in FinishPopup, which stops the music, may
 * show the finish popup and set the replay result, and disposes the round.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using MiniGames.Rounds;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame268
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// On a win the formula splits the response amount into a base times this factor, so an
        /// amount of 300 reads as 100 X 3 X bet.
        /// </summary>
        private const int WinMultiplier = 3;
        private readonly MachineScreenController _controller;
        private TipJarRound _tipJarRound;
        private StartPopup _startPopup;

        public MiniGame(MachineScreenController controller)
        {
            _controller = controller;
        }

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            // This path depends on OnRestorePreload having built _tipJarRound; _startPopup is not
            // built here, and IntroRound is not reached from this path.
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());

            _tipJarRound.OnRestore(dto);

            await TipJarRound(true);
        }

        public override async Task OnStartPreload()
        {
            _tipJarRound = await Engine.BuildSceneAsync(CreateTipJarRound);
            _startPopup = await Engine.BuildSceneAsync(CreateStartPopup);
        }

        public override async Task OnRestorePreload()
        {
            _tipJarRound = await Engine.BuildSceneAsync(CreateTipJarRoundForRestore);
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_tipJarRound.Scene, true);
            Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);

            await _startPopup.WaitForResult();
            // The popup is removed and disposed only after its start input completes, just before
            // the round itself begins.
            Engine.RemovePopup(true);
            _tipJarRound.PlayStartSound();
            _startPopup.Dispose();

            await TipJarRound(false);
        }

        private async Task TipJarRound(bool isRestore)
        {
            Engine.SetAsCurrentScene(_tipJarRound.Scene, true);

            // On restore, OnStart is skipped and the round continues from the data given to it in
            // OnRestore.
            if (!isRestore)
                _tipJarRound.OnStart(Processor);
            await _tipJarRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            var isReplayAvailable = await IsReplayAvailable();

            _tipJarRound.TurnOffBgMusic();

            // When a replay is available, no finish popup is shown and no result is set here; only
            // the music stops and the round is disposed.
            if (!isReplayAvailable)
            {
                var finishPopup = await Engine.BuildSceneAsync(CreateFinishPopup);
                Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);

                var isReplay = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(isReplay));

                finishPopup.Dispose();
            }
            _tipJarRound.Dispose();
        }

        protected override string GetFormula()
        {
            return _tipJarRound.IsWin
                ? $"{(Processor.LastResponse.amount / WinMultiplier).ToCommaSeparatedString()} X {WinMultiplier} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}"
                : $"{Processor.LastResponse.amount.ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
        }

        private TipJarRound CreateTipJarRound()
        {
            return new TipJarRound(_controller);
        }

        private static StartPopup CreateStartPopup()
        {
            return new StartPopup();
        }

        private TipJarRound CreateTipJarRoundForRestore()
        {
            return new TipJarRound(_controller);
        }

        private FinishPopup CreateFinishPopup()
        {
            return new FinishPopup(GetFormula(), GetTotalWin(), _tipJarRound.IsWin);
        }
    }
}
