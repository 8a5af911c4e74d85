/*
 * Drives the bonus flow. A preload step parses the start response through Processor and builds the
 * scenes, and OnStart or OnRestore then runs them. That is why the preload method must run first:
 * the run methods read _startDto and the scene fields it sets. A fresh start shows the intro popup
 * and then the wheels round. A restore shows the popup only if no pick was made yet, otherwise it
 * pushes the saved state into the wheels round. After the round, the finish popup supplies the
 * result unless a replay is available. Formula and total-win texts come from
 * Processor.LastResponse.
 */
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame326
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        // Scene related objects
        private StartDto _startDto;
        private Rounds.WheelsRound _wheelsRound;
        private Rounds.StartPopup _startPopup;

        // Main game logic
        public override async Task OnStart()
        {
            await StartPopup();
            await WheelsRound();
        }

        public override async Task OnRestore()
        {
            // OnRestorePreload builds _startPopup only when ShowPopup is true, so this guard keeps
            // the popup from being used when it was never built.
            if (_startDto.ShowPopup)
            {
                await StartPopup();
            }
            await WheelsRound();
        }

        public override Task OnStartPreload()
        {
            _startDto = Processor.ProcessStart(new StartConverter());

            _startPopup = Engine.BuildScene(() => new Rounds.StartPopup());
            _wheelsRound = Engine.BuildScene(() => new Rounds.WheelsRound(_startDto.Values));

            return TaskUtils.CompletedTask;
        }

        public override Task OnRestorePreload()
        {
            _startDto = Processor.ProcessStart(new StartConverter());
            _wheelsRound = Engine.BuildScene(() => new Rounds.WheelsRound(_startDto.Values));

            // Picks already exist, so the wheel scene is brought to the saved values and choices.
            if (!_startDto.ShowPopup)
            {
                var restoreDto = Processor.ProcessRestore(new RestoreConverter());

                _wheelsRound.Restore(restoreDto);
            }
            else
            {
                _startPopup = Engine.BuildScene(() => new Rounds.StartPopup());
            }

            return TaskUtils.CompletedTask;
        }

        private async Task StartPopup()
        {
            Engine.AddAsPopup(_startPopup.Scene);
            await _startPopup.WaitForResult();
            Engine.RemovePopup();

            // The popup is disposed after it is removed from the engine.
            _startPopup.Dispose();
        }

        private async Task WheelsRound()
        {
            Engine.SetAsCurrentScene(_wheelsRound.Scene);

            // Processor is passed in so the round can send its picks and read the responses.
            await _wheelsRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            // When a replay is available, no finish popup is shown and no result is set here.
            var isReplay = await IsReplayAvailable();

            if (!isReplay)
            {
                using (var boPopup = await Engine.BuildSceneAsync(() => new Rounds.FinishPopup(GetFormula(), GetTotalWin())))
                {
                    Engine.AddAsPopup(boPopup.Scene);
                    var result = await boPopup.WaitForResult();
                    ResultSource.SetResult(new Result(result));
                }
            }

            // The wheel scene is disposed in both branches, after the finish popup closes.
            _wheelsRound.Dispose();
        }

        // Popups and finish
        protected override string GetTotalWin()
        {
            return GetBetDependentValue(Processor.LastResponse.totalWin, Processor.LastResponse.totalbet);
        }

        protected override string GetFormula()
        {
            // Produces "amount x bet = total". The first and last parts are formatted according to
            // the bet size.
            return string.Format("{0} x {1} = {2}",
                GetBetDependentValue(Processor.LastResponse.amount, Processor.LastResponse.totalbet),
                Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(),
                GetTotalWin());
        }

        private static string GetBetDependentValue(double value, double bet)
        {
            // A bet of 1 or more uses the comma-separated extension format. Smaller bets use
            // invariant N2, so 0.5 becomes "0.50" and 1234.5 becomes "1,234.50".
            if (bet >= 1)
            {
                return value.ToCommaSeparatedStringWithFractional();
            }
            return GetStringWithFullFractional(value);
        }

        private static string GetStringWithFullFractional(double value)
        {
            return value.ToString("N2", CultureInfo.InvariantCulture);
        }
    }
}
