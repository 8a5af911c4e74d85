using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using System.Linq;
using System.Threading.Tasks;
using System;
using BRITEVEX.Machines.MiniGames.MiniGame40.Rounds;
using Newtonsoft.Json;

namespace BRITEVEX.Machines.MiniGames.MiniGame40
{
    /// <summary>
    /// This is main game logic that you need to edit
    /// </summary>
    public class MiniGame : Infra.MiniGameBaseNewEngine
    {
        SelectInventorRound _selectInventorRound;
        GreatestInventorRound _greatestInventorRound;
        RestoreDto _restoreDto;
        bool _showFullrestore;

        /// <summary>
        /// This is called when user is starting a game
        /// </summary>
        /// <returns></returns>
        public override async Task OnStart()
        {
            await SelectInventorRound();
            await GreatestInventorRound(_selectInventorRound.RoundIndex, _selectInventorRound.FailsCount, false);
        }

        public override async Task OnRestore()
        {
            if (_showFullrestore)
            {
                await SelectInventorRound(_restoreDto.ChooseRoundHistory);
            }

            await GreatestInventorRound(_restoreDto.BonusRoom, _restoreDto.FailsCount, true);
        }

        /// <summary>
        /// This is called when engine is ready to host game in sharable form
        /// You do not need to do much here, just reflect server ready state by creating scenes or preloading assets
        /// In case of one scene mode it does not do anything except memoising assets, without creating full scene tree.
        /// </summary>
        /// <returns></returns>
        public override async System.Threading.Tasks.Task OnStartPreload()
        {
            _selectInventorRound = await Engine.BuildSceneAsync(() => new SelectInventorRound());
        }

        /// <summary>
        /// This is called when engine is setting up a game to be restored. It will call start restore.
        /// It does not have to be in sync with actual game as a whole, but if there are shared things it could be worth to dont waste data traffic
        /// and handle some things this way instaed
        /// </summary>
        /// <returns></returns>
        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            _showFullrestore = !_restoreDto.PickHistory.Any();
            if (_showFullrestore)
            {
                _selectInventorRound = await Engine.BuildSceneAsync(() => new SelectInventorRound());
            }

            _greatestInventorRound = await Engine.BuildSceneAsync(() => new GreatestInventorRound(_restoreDto.BonusRoom));
        }

        /// <summary>
        /// This is an example of round
        /// Do not follow it, this is just a proposition how you can manage it
        /// </summary>
        /// <param name="dto">in case of restoring there might be a new ChoosingHistory or null if it is the only way of popup re-opening</param>
        /// <returns></returns>
        async Task SelectInventorRound(ChooseRoundDto dto = null)
        {
            Engine.SetAsCurrentScene(_selectInventorRound.Scene);
            await (_showFullrestore && dto != null ? _selectInventorRound.OnRestore(dto) : _selectInventorRound.WaitForResult(Processor));
        }

        /// <summary>
        /// Example of round
        /// </summary>
        /// <returns></returns>
        async Task GreatestInventorRound(int roundIndex, int failsCount, bool isRestore)
        {
            if (isRestore)
            {
                _greatestInventorRound.OnRestore(_restoreDto);
            }
            else
            {
                _greatestInventorRound = await Engine.BuildSceneAsync(() => new GreatestInventorRound(roundIndex));
                _greatestInventorRound.SetFailsCount(failsCount);
            }

            Engine.SetAsCurrentScene(_greatestInventorRound.Scene);
            _selectInventorRound?.Dispose();

            await _greatestInventorRound.WaitForResult(Processor);
            await FinishPopup();
        }


        private async Task FinishPopup()
        {
            var replayAvailable = await IsReplayAvailable();
            if (replayAvailable == false)
            {
                var finishPopup = await Engine.BuildSceneAsync(() => new MiniGames.MiniGame40.Rounds.FinishPopup(GetFormula(), GetTotalWin()));
                Engine.AddAsPopup(finishPopup.Scene);

                var isReplayWin = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(isReplayWin));
                finishPopup.Dispose();
            }

            _greatestInventorRound.Dispose();
        }
    }
}
