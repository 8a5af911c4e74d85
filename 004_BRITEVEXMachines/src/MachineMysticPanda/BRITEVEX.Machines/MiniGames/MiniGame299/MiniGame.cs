/*
 * Runs a three-pick wave-riding mini game from a fresh start or a restore through to its finish
 * popup. The preload methods build the shared sound, round and start-popup scenes into fields, so
 * they must complete before OnStart or OnRestore use them. Start data is read from the processor.
 * The game then shows the intro popup or resumes a started round, waits for the round's result,
 * and shows a finish popup only when no replay is available.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame299.Rounds;
using Evtero.Ext;
using NewMinigameEngine.Core;
namespace BRITEVEX.Machines.MiniGames.MiniGame299
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        public const int DefaultPicks = 3;

        private WaveRiderRound _waveRiderRound;
        private StartPopup _startPopup;
        private GameSounds _gameSounds;

        public override async Task OnStart()
        {
            InitGameDto startDto = Processor.ProcessStart(new InitGameConverter());
            await IntroRound(startDto);
        }

        public override async Task OnRestore()
        {
            InitGameDto startDto = Processor.ProcessStart(new InitGameConverter());
            // A StartWaveIndex of zero or more means the wave round had already begun; the intro
            // path itself passes -1 as the start index.
            RestoreDto restoreDto = Processor.ProcessStart(new RestoreConverter());

            
            if (restoreDto.StartWaveIndex >= 0)
            {
                // restore on already started waveride round
                await RestoreRound(startDto, restoreDto);
            }
            else
            {
                // restore at intro start popup
                _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
                await IntroRound(startDto);
            }
        }

        public override async Task OnStartPreload()
        {
            _gameSounds = await Engine.BuildSceneAsync(() => new GameSounds());
            _waveRiderRound = await Engine.BuildSceneAsync(() => new WaveRiderRound(_gameSounds));
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        public override async Task OnRestorePreload()
        {
            _gameSounds = await Engine.BuildSceneAsync(() => new GameSounds());
            _waveRiderRound = await Engine.BuildSceneAsync(() => new WaveRiderRound(_gameSounds));
        }

        private async Task IntroRound(InitGameDto startDto)
        {
            _waveRiderRound.InitProperties(DefaultPicks, startDto.WaveValues, -1);
            Engine.SetAsCurrentScene(_waveRiderRound.Scene);

            // The round scene is set as current first, so the start popup overlays it; the popup
            // is removed and disposed before the round's own start logic runs.
            Engine.AddAsPopup(_startPopup.Scene);
            await _startPopup.WaitForResult();

            Engine.RemovePopup();
            _startPopup.Dispose();
            await _waveRiderRound.OnStart(startDto);
            await WaveRiderRound();
        }

        private async Task RestoreRound(InitGameDto initDto, RestoreDto restoreDto)
        {
            // The round receives DefaultPicks minus the picks left, so one pick left gives 3 - 1 =
            // 2, while a fresh start passes DefaultPicks itself.
            _waveRiderRound.InitProperties(DefaultPicks - restoreDto.PicksLeft, initDto.WaveValues, restoreDto.StartWaveIndex);
            _waveRiderRound.OnRestore(restoreDto);
            Engine.SetAsCurrentScene(_waveRiderRound.Scene);
            await WaveRiderRound();
        }

        private async Task WaveRiderRound()
        {
            var isBigWin = await _waveRiderRound.WaitForResult(Processor);

            await FinishPopup(isBigWin);
        }

        private async Task FinishPopup(bool isBigWin)
        {
            var isReplayAvailable = await IsReplayAvailable();

            if (!isReplayAvailable)
            {
                // The finish popup is built, shown and disposed only in this branch, and only here
                // is ResultSource given a result.
                var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isBigWin));

                Engine.AddAsPopup(finishPopup.Scene);
                var isFeatureReplay = await finishPopup.WaitForResult();

                ResultSource.SetResult(new Result(isFeatureReplay));
                finishPopup.Dispose();
            }

            // Sounds and the round scene are disposed on both branches, after the finish popup
            // closes.
            _gameSounds.Dispose();
            _waveRiderRound.Dispose();
        }

        protected override string GetFormula()
        {
            // Renders "amount X total bet = total win", with comma-separated amounts and a
            // fractional total bet.
            return string.Format("{0} X {1} = {2}", Processor.LastResponse.amount.ToCommaSeparatedString(),
            Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(),
            GetTotalWin()
            );
        }
    }
}
