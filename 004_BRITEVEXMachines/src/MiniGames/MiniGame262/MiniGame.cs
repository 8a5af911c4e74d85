/*
 * Runs a two-round minigame: an intro round, shown as a popup over the fireworks scene, yields a
 * pick count that then drives the fireworks round, which ends with a finish popup. The preload
 * methods must build the scenes before OnStart or OnRestore uses them. On restore, the intro is
 * replayed only when no fireworks picks were recorded. Otherwise play resumes in the fireworks
 * round from its history.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NewMinigameEngine;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame262.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame262
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private Intro _introRound;
        private Fireworks _fireworksRound;

        private RestoreDto _restoreDto;
        private bool _showFullrestore;

        public override async Task OnStart()
        {
            var picks = await IntroRound();

            await FireworksRound(picks);
        }
        
        public override async Task OnRestore()
        {
            if (_showFullrestore)
            {
                // With history, IntroRound leaves its pick count at 0, so the count below comes
                // from the restore data instead.
                await IntroRound(_restoreDto.IntroPick);
            }

            // The intro's pick total minus the fireworks picks already made, plus the level
            // amounts of big wins. For example, 5 intro picks with 3 made and one big win of 2
            // gives 5 - 3 + 2 = 4.
            var picks = _restoreDto.IntroPick.Picks - _restoreDto.FireworksPicks.Length;

            await FireworksRound(picks + (int)_restoreDto.FireworksPicks.Where(p => p.IsBigWin).Select(p => p.LevelAmount).Sum(), _restoreDto.FireworksPicks);
        }

        public override async Task OnStartPreload()
        {
            _introRound = await Engine.BuildSceneAsync(() => new Intro()); 
            _fireworksRound = await Engine.BuildSceneAsync(() => new Fireworks());
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore(new RestoreConverter());
            // The intro scene is built only for a full restore, so IntroRound must not run
            // otherwise.
            _showFullrestore = !_restoreDto.FireworksPicks.Any();
            if (_showFullrestore)
            {
                _introRound = await Engine.BuildSceneAsync(() => new Intro()); 
            }

            _fireworksRound = await Engine.BuildSceneAsync(() => new Fireworks());
        }

        private async Task FireworksRound(int picks, FireworksPickDto[] history = null)
        {
            Engine.SetAsCurrentScene(_fireworksRound.Scene);

            _fireworksRound.SetPicks(picks);
            _fireworksRound.ChangeBgSoundState(true);
            
            if(history != null)
                _fireworksRound.Restore(history);
            
            await _fireworksRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task<int> IntroRound(IntroPickDto history = null)
        {
            // The fireworks scene becomes the backdrop, so it must already be built.
            Engine.SetAsCurrentScene(_fireworksRound.Scene);
            
            Engine.AddAsPopup(_introRound.Scene);

            var picks = 0;
            
            if (history != null)
            {
                await _introRound.Restore(history);
            }
            else
            {
                picks = await _introRound.WaitForResult(Processor);
            }

            // Removing and disposing here means each built intro scene serves one call.
            Engine.RemovePopup();
            _introRound.Dispose();

            return picks;
        }

        /// <summary>
        /// BuildSceneAsync calls this factory after the round ends, so it reads the final formula
        /// and total win.
        /// </summary>
        private FinishPopup  FinishWinPopup() => new FinishPopup(GetFormula(), GetTotalWin());  

        private async Task FinishPopup()
        {
            var isReplay = await IsReplayAvailable();
            
            _fireworksRound.ChangeBgSoundState(false);
            
            // When replay is available, no popup is shown and no result is set here.
            if (!isReplay)
            {
                var popup = await Engine.BuildSceneAsync(FinishWinPopup);

                Engine.AddAsPopup(popup.Scene);

                var result = await popup.WaitForResult();

                ResultSource.SetResult(new Result(result));
                
                popup.Dispose();
            }

            // The fireworks scene is disposed in both branches.
            _fireworksRound.Dispose();
        }
    
    }
}
