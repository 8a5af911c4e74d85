/*
 * Runs a two-stage minigame. First, a choose-dragon scene yields a round index and card indexes.
 * Those values build and drive a dragon quest scene. After that, a finish popup may show the
 * formula and the total win. A fresh start preloads the choose scene in OnStartPreload. A restore
 * instead preloads the quest scene from converted restore data in OnRestorePreload and skips the
 * choose stage. Both paths end in FinishPopup, which disposes the quest scene.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using SF.MonoGame;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame12.Rounds;
using BRITEVEX.Machines.Tween;

namespace BRITEVEX.Machines.MiniGames.MiniGame12
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private ChooseDragonRound _chooseDragonRound;
        private DragonQuestRound _dragonQuestRound;
        private RestoreDto _restoreDto;

        public override async Task OnStart()
        {
            await ChooseDragonRound();
        }

        public override async Task OnRestore()
        {
            // On restore the quest scene already exists from OnRestorePreload, so it only needs
            // the saved state applied; DragonQuestRound is then called with isRestore true, which
            // skips rebuilding it.
            _dragonQuestRound.OnRestore(_restoreDto);

            await DragonQuestRound(_restoreDto.BonusRoom, _restoreDto.CardIndexes, true);

            await FinishPopup(_dragonQuestRound.IsWin);
        }

        public override async Task OnStartPreload()
        {
            _chooseDragonRound = await Engine.BuildSceneAsync(() => new ChooseDragonRound());
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore(new RestoreConverter());

            _dragonQuestRound = await Engine.BuildSceneAsync(() => new DragonQuestRound(_restoreDto.BonusRoom));
        }

        private async Task DragonQuestRound(int roundIndex, int[] cardIndexes, bool isRestore)
        {
            if (!isRestore)
            {
                _dragonQuestRound = await Engine.BuildSceneAsync(() => new DragonQuestRound(roundIndex));
                _dragonQuestRound.OnStart(cardIndexes);
            }

            Engine.SetAsCurrentScene(_dragonQuestRound.Scene);

            // This is null on the restore path, because only OnStartPreload builds the choose
            // scene; the choose scene is disposed only after the quest scene has become current.
            if (_chooseDragonRound != null)
            {
                _chooseDragonRound.Dispose();
            }

            await _dragonQuestRound.WaitForResult(Processor);
        }

        private async Task ChooseDragonRound()
        {
            Engine.SetAsCurrentScene(_chooseDragonRound.Scene);

            await _chooseDragonRound.WaitForResult(Processor);

            var roundIndex = _chooseDragonRound.RoundIndex;
            var cardIndexes = _chooseDragonRound.CardIndexes;

            await DragonQuestRound(roundIndex, cardIndexes, false);

            await FinishPopup(_dragonQuestRound.IsWin);
        }

        private async Task FinishPopup(bool isWin)
        {
            var isReplay = await IsReplayAvailable();

            // When a replay is available, no popup is shown and ResultSource is not set here, but
            // the quest scene is still disposed below.
            if (!isReplay)
            {
                var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isWin));
                Engine.AddAsPopup(finishPopup.Scene);
                var popupResult = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(popupResult));
                finishPopup.Dispose();
            }

            _dragonQuestRound.Dispose();
        }

        protected override string GetFormula()
        {
            // Produces text shaped like "amount X totalbet = total win", where the bet keeps its
            // fractional part.
            return string.Format("{0} X {1} = {2}",
                Processor.LastResponse.amount.ToCommaSeparatedString(),
                Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(),
                GetTotalWin());
        }
    }
}
