/*
 * Runs a five-round bonus game on one background scene. Preload builds the start popup, the
 * background and the first round scene; on restore it reads the saved state and jumps to the saved
 * round. Play runs from the start popup, or straight from a restored round, into DoRound, which
 * calls itself once per round: it adds the round, waits for the processor's result and preloads
 * the next round. The last response carries the running total win and the finished flag, and once
 * play is finished FinishPopup runs and the background is disposed.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame255
{
    using Common.Popups;
    using Common.Rounds;
    using Infra;
    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    using Rounds;
    using System.Threading.Tasks;

    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Holds the five sub-rounds in play order; its current index is the round being played and
        /// moves forward once per result.
        /// </summary>
        readonly ItemSwitcher<BaseRound> _rounds;
        /// <summary>
        /// Set by IntroRound after it has already added the first round to the background, so the
        /// next DoRound call skips adding it again; DoRound clears it right after that check.
        /// </summary>
        bool _isFirstRoundAdded;
        StartPopupBase _startPopup;
        BackgroundRound _baseRound;
        MiniGame255Dto _restoreDto;
        /// <summary>
        /// Last response from the processor; it gives the next round its starting total win and
        /// tells DoRound whether the game has finished.
        /// </summary>
        MiniGame255Dto _prevRoundResponce;

        public MiniGame()
        {
            // Round i loads bonus/round{i}/scene.object and is named round_{i}, so round 3 uses
            // bonus/round3/scene.object and round_3.
            var subRound1 = new SubRound(GetSubRoundPathByIndex(1), 5, GetSubRoundName(1));
            var subRound2 = new SubRound(GetSubRoundPathByIndex(2), 5, GetSubRoundName(2));
            var subRound3 = new SubRound(GetSubRoundPathByIndex(3), 5, GetSubRoundName(3));
            var subRound4 = new SubRound(GetSubRoundPathByIndex(4), 5, GetSubRoundName(4));
            var subRound5 = new SubRound(GetSubRoundPathByIndex(5), 5, GetSubRoundName(5));

            _rounds = new ItemSwitcher<BaseRound>(new BaseRound[] { subRound1, subRound2, subRound3, subRound4, subRound5 });
        }

        #region ILightMiniGame

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            // A saved CurrentRound above zero means play had already reached a round, so the start
            // popup is skipped and that round resumes with the saved state.
            if (_restoreDto.CurrentRound > 0)
            {
                Engine.SetAsCurrentScene(_baseRound.Scene);
                await DoRound(true);
            }
            else
            {
                await IntroRound();
            }
        }

        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopupBase("btn_start"));
            _baseRound = await Engine.BuildSceneAsync(() => new BackgroundRound());
            // Only the first round scene is built here; later rounds are built one at a time
            // inside DoRound.
            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<MiniGame255Dto>(new MiniGame255Converter());
            _baseRound = await Engine.BuildSceneAsync(() => new BackgroundRound());
            if (_restoreDto.CurrentRound > 0)
            {
                // Moves the switcher to the saved round, so the CurrentItem built next is that
                // round.
                _rounds.MoveToIndex(_restoreDto.CurrentRound);
                await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
            }
            else
            {
                _startPopup = await Engine.BuildSceneAsync(() => new StartPopupBase("btn_start"));
                _baseRound = await Engine.BuildSceneAsync(() => new BackgroundRound());
                await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
            }
        }

        #endregion

        async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_baseRound.Scene);
            // The first round is attached before the start popup is shown, and the flag then stops
            // DoRound from attaching it a second time.
            _baseRound.AddRound((SubRound)_rounds.CurrentItem);
            _isFirstRoundAdded = true;
            Engine.AddAsPopup(_startPopup.Scene, true, true);
            await _startPopup.WaitForResult();
            Engine.RemovePopup();
            _startPopup.Dispose();
            await DoRound();
        }

        async Task DoRound(bool isRestored = false)
        {
            var round = (SubRound)_rounds.CurrentItem;
            if (!_isFirstRoundAdded)
            {
                _baseRound.AddRound(round);
            }

            _isFirstRoundAdded = false;
            _baseRound.PlayBackgroundSoundForRound(round.RoundId);
            // The first round has no previous response and starts its total at 0; later rounds
            // show the total win from the last result.
            round.ChangeTotalWinText(_prevRoundResponce != null ? _prevRoundResponce.TotalWin : 0);

            // Only the resumed round receives the saved state; rounds reached afterwards call
            // DoRound without it.
            if (isRestored) await round.OnRestore(_restoreDto);
            _prevRoundResponce = (MiniGame255Dto)await _rounds.CurrentItem.WaitForResult(Processor);
            _rounds.MoveNext();

            // While play goes on and a round is left, the next round scene is built before waiting
            // on the background, so it is ready when that wait ends.
            if (_rounds.CurrentIndex < _rounds.Count && !_prevRoundResponce.IsFinished)
            {
                await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
            }

            await _baseRound.WaitForNextRound();

            // When play goes on, the switcher's previous item is taken off the background with its
            // sand animation and disposed.
            if (!_prevRoundResponce.IsFinished)
            {
                var prevRound = (SubRound)_rounds.PreviousItem;
                _baseRound.RemoveRound(prevRound);
                await _baseRound.ShowSandAnimation(prevRound.RoundId);
                _rounds.PreviousItem.Dispose();
            }

            if (_prevRoundResponce.IsFinished)
            {
                // On a big win the final round is also removed with the sand animation before the
                // finish step; other win types leave it on the background.
                if (_prevRoundResponce.WinType == WinType.BigWin)
                {
                    _baseRound.RemoveRound(round);
                    await _baseRound.ShowSandAnimation(round.RoundId);
                    round.Dispose();   
                }
            
                _baseRound.TurnOffBackgroundMusic();
                await FinishPopup(_prevRoundResponce.WinType);

                return;
            }

            // Each call awaits the next round's call, so the first DoRound returns only after
            // FinishPopup has completed.
            await DoRound();
        }

        string GetSubRoundPathByIndex(int roundIndex)
        {
            return $"bonus/round{roundIndex}/scene.object";
        }

        string GetSubRoundName(int roundIndex)
        {
            return $"round_{roundIndex}";
        }

        async Task FinishPopup(WinType winType)
        {
            // When replay is available no finish popup is shown, but the background is still
            // disposed below.
            var replayAvailable = await IsReplayAvailable();
            if (!replayAvailable)
            {
                var runtimePages = await Engine.BuildSceneAsync(
                    () => new FinishPopupBase(
                        GetFormula(),
                        GetTotalWin(),
                        new[] { "txt_totalWinSmall", "txt_totalWinBig" },
                        new[] { "txt_formulaTextSmall", "txt_formulaTextBig" },
                        winType,
                        "btn_backToGame", 
                        "ckx_share"));

                bool shareButtonPressed;
                using (var popupBase = runtimePages)
                {
                    Engine.AddAsPopup(popupBase.Scene, true, true);
                    shareButtonPressed = await popupBase.WaitForResult();
                    // Whether the share box was checked becomes the game's result; the using block
                    // then disposes the popup.
                    ResultSource.SetResult(new Result(shareButtonPressed));
                }
                
            }

            DisposeRound(_baseRound);
        }

        void DisposeRound(SceneBase round)
        {
            if (round != null)
            {
                round.Dispose();
                round = null;
            }
        }
    }
}
