/*
 * Runs a two-stage bonus game: a lamps round whose pick yields a number of picks, then a magic
 * carpet round where those picks collect gems, then a finish popup. The preload methods must run
 * before OnStart or OnRestore, because they build the scenes those methods use. Saved restore data
 * switches both rounds from live picks to restored values. The carpet scene is built in the
 * background while the lamps animation plays and is awaited when that round begins. Each scene is
 * disposed when its stage ends.
 */
#region

using System;
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.MiniGame30.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;

#endregion

namespace BRITEVEX.Machines.MiniGames.MiniGame30
{
    public class MagicCarpetBonusGame : MiniGameBaseNewEngine
    {
        private IntroPopup _introPopup;
        private LampsRound _lampsRound;
        /// <summary>
        /// Holds the pending carpet scene build; MagicCarpetRound awaits it, so it must be started
        /// first.
        /// </summary>
        private Task<MagicCarpetRound> _loadMagicCarpetRound;

        /// <summary>
        /// Stays null on a fresh start; once set, both rounds take their values from it instead of
        /// the processor.
        /// </summary>
        private RestoreDto _restore;
        private int _picks;

        public override async Task OnStart()
        {
            await LampsRound();
            await MagicCarpetRound();
        }

        public override async Task OnRestore()
        {
            // When the saved state is still at the first pick, the lamps round replays from the
            // saved result before the carpet round.
            if(_restore.FirstPick)
                await LampsRound();
            await MagicCarpetRound();
        }

        public override async Task OnStartPreload()
        {
            _lampsRound = await Engine.BuildSceneAsync(() => new LampsRound());
            _introPopup = await Engine.BuildSceneAsync(() => new IntroPopup());
        }

        public override async Task OnRestorePreload()
        {
            // The restore must be read here, because the choice of which scene to preload depends
            // on it.
            _restore = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());

            if (_restore.FirstPick)
            {
                _lampsRound = await Engine.BuildSceneAsync(() => new LampsRound());
                _lampsRound.DisableLamps();
            }
            else
            {
                await LoadMagicCarpetRound();
            }
        }

        private async Task IntroPopup()
        {
            using (var intro = _introPopup)
            {
                Engine.AddAsPopup(_introPopup.Scene);
                await _introPopup.Start();
                Engine.RemovePopup();
            }
        }

        private async Task LampsRound()
        {
            using (var lampsRound = _lampsRound)
            {
                Engine.SetAsCurrentScene(_lampsRound.Scene);
                
                // A restored lamps round skips the intro popup, so _introPopup, which only
                // OnStartPreload builds, is not needed on this path.
                if (_restore != null)
                {
                    _lampsRound.Result = _restore;
                    _lampsRound.EnableSound();
                }
                else
                {
                    await IntroPopup();

                    _lampsRound.EnableSound();

                    _picks = await _lampsRound.Pick(Processor);
                }

                // Not awaited, so the carpet scene loads while the pick animation plays.
                LoadMagicCarpetRound();
                await _lampsRound.PickAnimation();
            }
        }

        private async Task MagicCarpetRound()
        {
            var round = await _loadMagicCarpetRound;

            using (var magicCarpetRound = round)
            {
                // If the build yields null, the carpet round and finish popup are skipped.
                if (magicCarpetRound != null)
                {
                    if (_restore != null)
                    {
                        magicCarpetRound.Picks = _restore.PicksLeft;
                        magicCarpetRound.TotalWin = _restore.TotalWin;
                        magicCarpetRound.SelectedIndex = _restore.SelectedIndex;
                    }
                    else
                    {
                        // A fresh carpet round starts with the picks won in the lamps round, zero
                        // total win and index 0.
                        magicCarpetRound.Picks = _picks;
                        magicCarpetRound.TotalWin = 0L;
                        magicCarpetRound.SelectedIndex = 0;
                    }

                    Engine.SetAsCurrentScene(magicCarpetRound.Scene);
                    await ActionHelpers.CenterScreenTransition(magicCarpetRound.Scene, 1000f, true);

                    await magicCarpetRound.CollectGems(Processor);

                    await FinishPopup();
                }
            }
        }

        private Task<MagicCarpetRound> LoadMagicCarpetRound()
        {
            return _loadMagicCarpetRound = Engine.BuildSceneAsync(() => new MagicCarpetRound());
        }

        private async Task FinishPopup()
        {
            var replay = await IsReplayAvailable();

            // When a replay is available, no popup is shown and no result is set here.
            if (!replay)
            {
                var popup = await LoadFinishPopup();

                using (var finish = popup)
                {
                    Engine.AddAsPopup(popup.Scene);

                    var auto = await popup.Close();

                    IsAuto = auto;
                    // The result passed on records whether the player closed the popup in auto
                    // mode.
                    ResultSource.SetResult(new NewMinigameEngine.Core.Result(IsAuto));
                }
            }
        }

        private Task<FinishPopup> LoadFinishPopup()
        {
            // The formula and total win are read when the popup is built, after gem collection has
            // finished.
            return Engine.BuildSceneAsync(() => 
            new FinishPopup(GetFormula(), GetTotalWin()));
        }
    }
}
