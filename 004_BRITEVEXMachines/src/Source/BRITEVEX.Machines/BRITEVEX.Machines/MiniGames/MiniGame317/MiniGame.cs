/*
 * Runs a minigame as a series of frame rounds followed by a witch round, either from a fresh start
 * or from a restore. The preload methods build the scenes and connect a presenter and a handler to
 * the first frame or the restored one, and the start and restore methods then drive play. Frame
 * rounds repeat until the handler reports that play should stop or the factory has no next round.
 * The witch round then produces a multiplier, which the container applies to the win before the
 * finish step. Each preload must run before its matching start or restore, because those methods
 * use the fields that preload sets.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Helpers.Converters;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame317.Rounds;
using BRITEVEX.Machines.Utils;
using Evtero.Ext;
using MinigameEngine;
using BRITEVEX.Machines.Utils.ScreenPlay.AnimationCommand.Animators;

namespace BRITEVEX.Machines.MiniGames.MiniGame317
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Created once in the constructor and shared by both preload paths and the round loop.
        /// </summary>
        private readonly FrameFactory _frameFactory;
        private FrameHandler _frameHandler;
        private FramePresenter _framePresenter;
        private FrameContainer _frameContainer;
        private StartPopup _startPopup;
        private WitchyRound _witchyRound;
        /// <summary>
        /// Stays 0 until FinishPopup assigns it, and GetFormula divides by it, so the formula must
        /// not be built before that assignment.
        /// </summary>
        private int _multiplier;

        public MiniGame()
        {
            _frameFactory = new FrameFactory();
        }

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            await RestoreRound();
        }

        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            _frameContainer = await Engine.BuildSceneAsync(() => new FrameContainer());
            var frameRound = await _frameFactory.CreateFrameAsync(0, Engine);
            _framePresenter = new FramePresenter(_frameContainer, frameRound);
            _frameHandler = new FrameHandler(_frameContainer, frameRound);
        }

        public override async Task OnRestorePreload()
        {
            _frameContainer = await Engine.BuildSceneAsync(() => new FrameContainer());

            // The restore data decides the branch. In the witch branch no frame handler is built,
            // so _frameHandler stays null, and RestoreRound only uses it in the other branch.
            var dto = Processor.ProcessRestore(new RestoreConverter());

            if (dto.IsWitchRound)
            {
                _witchyRound = await Engine.BuildSceneAsync(() => new WitchyRound());
                _framePresenter = new FramePresenter(_frameContainer, _witchyRound);
            }
            else
            {
                var frameRound = await _frameFactory.CreateFrameAsync(dto.FrameIndex, Engine);
                _framePresenter = new FramePresenter(_frameContainer, frameRound);
                _frameHandler = new FrameHandler(_frameContainer, frameRound);
            }
        }   

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_frameContainer.Scene);
            Engine.AddAsPopup(_startPopup.Scene);

            await _startPopup.WaitForResult();

            Engine.RemovePopup();
            _startPopup.Dispose();
            _frameContainer.SetTotalWin(0);
            _framePresenter.Present();

            await WaitForRounds();
        }

        private async Task RestoreRound()
        {
            Engine.SetAsCurrentScene(_frameContainer.Scene);

            // Reads the restore data again so that it takes the same branch preload took.
            var dto = Processor.ProcessRestore(new RestoreConverter());

            if (dto.IsWitchRound)
            {
                _frameContainer.SetTotalWin(dto.TotalWin);

                _framePresenter.Present();
             
                await WitchyRound();
            }
            else
            {
                _frameHandler.Restore(dto);
                _framePresenter.Present();

                await WaitForRounds();
            }
        }

        private async Task WaitForRounds()
        {
            // Ends when the handler returns false or the factory returns null. Either way, play
            // moves on to the witch round.
            while (await _frameHandler.WaitForResult(Processor))
            {
               FrameRound frameRound = await _frameFactory.CreateNextAsync(Engine);
               if (frameRound is null) break;

               await _framePresenter.PresentNext(frameRound);
               _frameHandler.SetNext(frameRound);
            }

            await GoToWitchyRound();
        }

        private async Task GoToWitchyRound()
        {
            _witchyRound = await Engine.BuildSceneAsync(() => new WitchyRound());

            await _framePresenter.PresentNext(_witchyRound,false);

            await WitchyRound();
        }

        private async Task WitchyRound()
        {
            var result = await _witchyRound.WaitForResult(Processor);
            _frameContainer.StopBgSound();
            await _witchyRound.ShowResult(result);

            await _witchyRound.DimmWitches(result);

            // Applies the witch result and the winning witch to the total shown in the container.
            await _frameContainer.MultiplyWin(result, _witchyRound.GetWinnedWitch());

            await FinishPopup(result.ItemValue);
        }

        protected override String GetFormula()
        {
            // The first term divides the amount by the multiplier. For example, an amount of 600
            // with a multiplier of 3 shows 200 x bet x 3 = total.
            return $"{(Processor.LastResponse.amount / _multiplier).ToCommaSeparatedString()} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} x {_multiplier} = {GetTotalWin()}";
        }

        protected override string GetTotalWin()
        {
            // For bets under 1, the total is shown with two decimals in invariant culture, so 12.5
            // becomes "12.50". Otherwise the comma-separated helper is used.
            return Processor.LastResponse.totalbet < 1 ? Processor.LastResponse.totalWin.ToString("N2", CultureInfo.InvariantCulture) : Processor.LastResponse.totalWin.ToCommaSeparatedString();
        }

        private async Task FinishPopup(int multiplier)
        {
            _multiplier = multiplier;
            var replayAvailable = await IsReplayAvailable();
            bool replay = false;

            // The finish popup and ResultSource.SetResult run only when no replay is available.
            if (!replayAvailable)
            {
                // The third argument is true only for multipliers above 1.
                var finishScreen = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), multiplier > 1));
                Engine.AddAsPopup(finishScreen.Scene);
                replay = await finishScreen.WaitForResult();
                ResultSource.SetResult(new Result(replay));
                finishScreen.Dispose();
            }
         
            // Both scenes are disposed whether or not the popup was shown.
            _frameContainer.Dispose();
            _witchyRound.Dispose();
        }
    }
}
