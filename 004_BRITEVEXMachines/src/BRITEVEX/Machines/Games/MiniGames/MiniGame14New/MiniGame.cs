/*
 * Runs a bonus mini-game as a chain of up to five round scenes. Each round is built from a scene
 * path and a count, seeded with the previous round's transfer object, then awaited for its result.
 * On a fresh start, a start popup is shown over round 0. After that, each round stores its result
 * in prevRoundStatus and either opens the finish step or builds the next round and disposes the
 * previous one. Restore runs in two passes: the restore-preload builds only the saved round, then
 * OnRestore shows it, restores it and rejoins the normal chain.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// The single placeholder takes the round index, so index 2 gives
        /// "bonus/round2/scene.object".
        /// </summary>
        private const string RoundScenePathPattern = "bonus/round{0}/scene.object";
        public const int DelayBetweenRounds = 1500;
        public const int BigWin = 2;

        /// <summary>
        /// Holds the latest round result, and every following round is constructed from it, so it
        /// must be assigned before the next round is built.
        /// </summary>
        private RoundTransferDto prevRoundStatus;
        private StartPopup _startPopup;
        private BaseRound _round0;
        private BaseRound _round1;
        private BaseRound _round2;
        private BaseRound _round3;
        private BaseRound _round4;


        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var restoreDto = Processor.ProcessRestore(new RestoreConverter());
            // Saved currentRound values 1 to 4 map to rounds 0 to 3. Any other value matches no
            // case, so nothing is shown or continued.
            switch (restoreDto.currentRound)
            {
                case 1:
                    await RestoreRound0(restoreDto);
                    break;
                case 2:
                    await RestoreRound1(restoreDto);
                    break;
                case 3:
                    await RestoreRound2(restoreDto);
                    break;
                case 4:
                    await RestoreRound3(restoreDto);
                    break;
            }
        }

        /// <summary>
        /// OnStart relies on _startPopup and _round0 being set here, since IntroRound uses both
        /// without building them.
        /// </summary>
        public override async Task OnStartPreload()
        {
            var subRoundPath = GetSubRoundPathByIndex(0);
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            // A fresh round 0 gets no transfer object; on restore it gets a seeded one instead.
            _round0 = await Engine.BuildSceneAsync(() => new BaseRound0(subRoundPath, 6, null));

        }

        public override async Task OnRestorePreload()
        {
            var restoreDto = Processor.ProcessRestore(new RestoreConverter());
            // Only the saved amount carries over as totalWin, while isBigWin and isFinished start
            // false.
            var resultDto = new RoundTransferDto();
            resultDto.totalWin = restoreDto.amount;
            resultDto.isBigWin = false;
            resultDto.isFinished = false;

            // These cases must match the switch in OnRestore, because each RestoreRoundN uses the
            // field built here without building it.
            switch (restoreDto.currentRound)
            {
                case 1:
                    var subRoundPath0 = GetSubRoundPathByIndex(0);
                    _round0 = await Engine.BuildSceneAsync(() => new BaseRound0(subRoundPath0, 6,resultDto));
                    break;
                case 2:
                    var subRoundPath1Rest = GetSubRoundPathByIndex(1);
                    _round1 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath1Rest, 6,resultDto));
                    break;
                case 3:
                    var subRoundPath2Rest1 = GetSubRoundPathByIndex(2);
                    _round2 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath2Rest1, 5,resultDto));
                    break;
                case 4:
                    var subRoundPath3Rest3 = GetSubRoundPathByIndex(3);
                    _round3 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath3Rest3, 5,resultDto));
                    break;
            }
        }

        private string GetSubRoundPathByIndex(int roundIndex)
        {
            var path = string.Format(RoundScenePathPattern, roundIndex);
            return path;
        }

        private async Task IntroRound()
        {
            // Round 0 becomes the current scene first, so the start popup appears on top of it.
            Engine.SetAsCurrentScene(_round0.Scene, true);
            Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);

            await _startPopup.WaitForResult();

            // The popup is removed from the engine before it is disposed.
            Engine.RemovePopup(true);
            _startPopup.Dispose();

            await Round0();
        }

        private async Task Round0()
        {
            var resultDto = await _round0.WaitForResult(Processor);
            prevRoundStatus = resultDto;
            // An isFinished result ends the chain early and goes straight to the finish step.
            if (prevRoundStatus.isFinished)
            {
                await FinishPopup(prevRoundStatus.isBigWin);
            }
            else
            {
                await Round1();
            }
        }

        private async Task Round1()
        {
            var subRoundPath = GetSubRoundPathByIndex(1);
            // The order is to build the next round, make it current, and only then dispose the old
            // round, so the outgoing scene is no longer current when it is released.
            _round1 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath, 6,prevRoundStatus));
            Engine.SetAsCurrentScene(_round1.Scene, true);
            DisposeRound(_round0);
            var resultDto = await _round1.WaitForResult(Processor);
            prevRoundStatus = resultDto;
            if (prevRoundStatus.isFinished)
            {
                await FinishPopup(prevRoundStatus.isBigWin);
            }
            else
            {
                await Round2();
            }
        }

        private async Task Round2()
        {
            var subRoundPath = GetSubRoundPathByIndex(2);
            _round2 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath, 5,prevRoundStatus));
            Engine.SetAsCurrentScene(_round2.Scene, true);
            DisposeRound(_round1);
            var resultDto = await _round2.WaitForResult(Processor);
            prevRoundStatus = resultDto;
            if (prevRoundStatus.isFinished)
            {
                await FinishPopup(prevRoundStatus.isBigWin);
            }
            else
            {
                await Round3();
            }
        }

        private async Task Round3()
        {
            var subRoundPath = GetSubRoundPathByIndex(3);
            _round3 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath, 5,prevRoundStatus));
            Engine.SetAsCurrentScene(_round3.Scene, true);
            DisposeRound(_round2);
            var resultDto = await _round3.WaitForResult(Processor);
            prevRoundStatus = resultDto;
            if (prevRoundStatus.isFinished)
            {
                await FinishPopup(prevRoundStatus.isBigWin);
            }
            else
            {
                await Round4();
            }
        }

        private async Task Round4()
        {
            var subRoundPath = GetSubRoundPathByIndex(4);
            // The last round uses a count of 4. It has no isFinished check and always ends in the
            // finish step.
            _round4 = await Engine.BuildSceneAsync(() => new BaseRound(subRoundPath, 4,prevRoundStatus));
            Engine.SetAsCurrentScene(_round4.Scene, true);
            DisposeRound(_round3);
            var resultDto = await _round4.WaitForResult(Processor);
            prevRoundStatus = resultDto;
            await FinishPopup(prevRoundStatus.isBigWin);
        }

        private async Task FinishPopup(bool isBigWin)
        {
            // When replay is available, no finish popup is built and no result is set here.
            var isReplayAvailable = await IsReplayAvailable();
            if (!isReplayAvailable)
            {
                var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isBigWin));
                // The using block disposes the popup after its answer has been passed on as the
                // game result.
                using (finishPopup)
                {
                    Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                    bool popupResult = await finishPopup.WaitForResult();
                    var result = new Result(popupResult);
                    ResultSource.SetResult(result);
                }
            }

            // If the chain ended before round 4, _round4 is still null, and DisposeRound skips it.
            DisposeRound(_round4);
        }

        /// <summary>
        /// The restored round's result feeds straight into Round1 without an isFinished check. The
        /// other RestoreRound methods do the same for their next round.
        /// </summary>
        private async Task RestoreRound0(RestoreDto dto)
        {
            Engine.SetAsCurrentScene(_round0.Scene, true);
            prevRoundStatus = await _round0.OnRestore(dto);
            await Round1();
        }

        private async Task RestoreRound1(RestoreDto dto)
        {
            Engine.SetAsCurrentScene(_round1.Scene, true);
            prevRoundStatus = await _round1.OnRestore(dto);
            await Round2();
        }

        private async Task RestoreRound2(RestoreDto dto)
        {
            Engine.SetAsCurrentScene(_round2.Scene, true);
            prevRoundStatus = await _round2.OnRestore(dto);
            await Round3();
        }

        private async Task RestoreRound3(RestoreDto dto)
        {
            Engine.SetAsCurrentScene(_round3.Scene, true);
            prevRoundStatus = await _round3.OnRestore(dto);
            await Round4();
        }

        /// <summary>
        /// The null check lets callers pass rounds that were never built, such as _round0 when a
        /// restore started at a later round.
        /// </summary>
        private void DisposeRound(SceneBase round)
        {
            if (null != round)
            {
                round.Dispose();
            }
        }
    }
}
