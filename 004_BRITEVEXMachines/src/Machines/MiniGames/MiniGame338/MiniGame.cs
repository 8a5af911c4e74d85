/*
 * Runs the bonus as one cups round. Preload builds the round scene, and in a restore it first
 * reads the restore data, so preload must run before start or restore. The round is then made
 * current, earlier selections are replayed when restoring, and the round waits for its result
 * through the processor. A finish popup built from the last server response follows. Its choice
 * becomes the game result.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame338.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame338
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private CupsRound _cupsRound;

        public override async Task OnStart()
        {
            await CupsRound(false);
        }

        public override async Task OnRestore()
        {
            await CupsRound(true);
        }

        public override async Task OnStartPreload()
        {
            _cupsRound = await Engine.BuildSceneAsync(() => new CupsRound());
        }

        public override async Task OnRestorePreload()
        {
            // Read here so that OnRestore can pass the saved choices to the round.
            _restoreDto = Processor.ProcessRestore(new RestoreConverter());
            _cupsRound = await Engine.BuildSceneAsync(() => new CupsRound());
        }

        private async Task CupsRound(bool isRestore)
        {
            Engine.SetAsCurrentScene(_cupsRound.Scene, true);

            if (isRestore)
                await _cupsRound.ProcessRestore(_restoreDto);

            await _cupsRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            var isReplayAvailable = await IsReplayAvailable();
            // When replay is available, no popup is shown and no result is set here.
            if (!isReplayAvailable)
            {
                // Bonus win is the total win divided by the multiplier, so total win 600 with
                // multiplier 3 gives 200. The grand total adds the level amount to the total win.
                var popup = await Engine.BuildSceneAsync(() => new FinishPopup(
                    Processor.LastResponse.levelAmount.ToCommaSeparatedStringWithFractional(),
                    (Processor.LastResponse.totalWin / Processor.LastResponse.multiplayer).ToCommaSeparatedStringWithFractional(),
                    Processor.LastResponse.multiplayer.ToCommaSeparatedString(),
                    (Processor.LastResponse.totalWin + Processor.LastResponse.levelAmount).ToCommaSeparatedStringWithFractional()));

                using (popup)
                {
                    Engine.AddAsPopup(popup.Scene, true, true, 0.5f);
                    var isTaken = await popup.WaitForResult();
                    // Whether the player took the win is passed into the result.
                    ResultSource.SetResult(new Result(isTaken));
                }
            }

            // Runs on both branches, so the round scene is released whether or not a popup
            // appeared.
            _cupsRound.Dispose();
        }

        protected override string GetFormula()
        {
            // Gives the text "total win x total bet = result", for example "600 x 1.5 = " followed
            // by GetTotalWin.
            return $"{Processor.LastResponse.totalWin.ToCommaSeparatedString()} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
        }

        private RestoreDto _restoreDto;
    }
}
