/*
 * Runs a dig-themed mini game as a chain of scenes. A preload method must run first: it builds the
 * dig round, and on a fresh start also the start popup. A fresh start shows the start popup over
 * the dig round and then plays the round. A restore applies processor-supplied state to the dig
 * round and resumes it. The round's win type then leads to an optional finish popup, and the dig
 * round is disposed last.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
	using BRITEVEX.Machines.MiniGames.Infra;

	public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Built by both preload methods. The same scene serves intro, fresh and restored play.
        /// </summary>
        private Rounds.DigRound _digRound;
        /// <summary>
        /// Only OnStartPreload builds this, so it stays null on the restore path, which never calls
        /// IntroRound.
        /// </summary>
        private Rounds.StartPopup _startPopup;
        
        public override async System.Threading.Tasks.Task OnStart()
        {
            await IntroRound();
        }
        
        public override async System.Threading.Tasks.Task OnRestore()
        {
            var restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            
            Engine.SetAsCurrentScene(_digRound.Scene);
            
            // Restored state goes in before DigRound(true), which skips OnFreshStart so this state
            // is not reset.
            _digRound.OnRestore(restoreDto);
            
            await DigRound(true);
        }

        public override async System.Threading.Tasks.Task OnStartPreload()
        {
            _digRound = await Engine.BuildSceneAsync(() => new Rounds.DigRound());
            _startPopup = await Engine.BuildSceneAsync(() => new Rounds.StartPopup());
        }
        
        public override async System.Threading.Tasks.Task OnRestorePreload()
        {
            _digRound = await Engine.BuildSceneAsync(() => new Rounds.DigRound());
        }
        
        private async System.Threading.Tasks.Task IntroRound()
        {
            Engine.SetAsCurrentScene(_digRound.Scene);
            
            _digRound.TurnOnBgMusic();
            
            Engine.AddAsPopup(_startPopup.Scene, true, true, fadeAmount: 0.5f);

            await _startPopup.WaitForResult();
            Engine.RemovePopup();
            _startPopup.Dispose();

            await DigRound();
        }
        
        private async System.Threading.Tasks.Task DigRound(bool isRestored = false)
        {
            if (!isRestored)
            {
                _digRound.OnFreshStart();
            }

            var winType = await _digRound.WaitForResultAsync(Processor);

            await FinishPopup(winType);
        }

        private async System.Threading.Tasks.Task FinishPopup(WinType winType)
        {
            var isReplayAvailable = await IsReplayAvailable();

            Rounds.FinishPopup finishPopup = null;

            if (isReplayAvailable)
            {
                finishPopup = await Engine.BuildSceneAsync(() => new Rounds.FinishPopup(GetFormula(), GetTotalWin(), winType));
                Engine.AddAsPopup(finishPopup.Scene, true, true, fadeAmount: 0.5f);
                
                var replay = await finishPopup.WaitForResult();
                // The popup's replay answer becomes the mini game's result.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(replay));
                finishPopup.Dispose();
            }

            // Runs whether or not a finish popup was shown.
            _digRound.Dispose();
        }
    }
}
