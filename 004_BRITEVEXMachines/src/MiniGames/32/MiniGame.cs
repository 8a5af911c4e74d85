/*
 * Runs a multi-round mini game as a chain of scenes: an intro round picks a player type and
 * multiplier, then sub-rounds are played in turn on a shared base scene until a response marks the
 * game finished. The preload methods build the scenes that OnStart or OnRestore show next, so a
 * preload must run before its matching start or restore call. Each round builds the next
 * sub-round's scene in the background while waiting for the player, then recurses into DoRound.
 * The last response, player type and multiplier are kept in fields shared by every round and by
 * the closing formula.
 */
using System;
using System.Threading.Tasks;
using EventStreaming.ClientRxStuff;
using Evtero;
using Evtero.Ext;
using NewMinigameEngine.Core;
using Rox;
using SYDENOR.Common.ClientApi.Dto;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame32.Rounds;
using XLog;

namespace BRITEVEX.Machines.MiniGames.MiniGame32
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        public const int DelayBetweenRounds = 2000;
        const int DelayBetweenAnimation = 1000;

        public const int BigWin = 2;

        /// <summary>
        /// Set by the intro result or by restore, and used as the divisor for every displayed win.
        /// A zero value would make those divisions throw.
        /// </summary>
        int _multiplier;
        string _playerType;

        /// <summary>
        /// The latest response from any round. DoRound and DoRestoreRound read its TotalWin,
        /// IsFinished and IsBigWin to decide what happens next.
        /// </summary>
        MiniGame32Dto _prevRoundResponce;

        IntroRound _introRound;

        BaseFootballRound _baseRound;
        BaseSubRound _subRound0;
        BaseSubRound _subRound1;
        BaseSubRound _subRound2;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            // Restore data here is processed a second time, after OnRestorePreload has already
            // read it to build the matching scenes.
            var dto = Processor.ProcessRestore(new Restore32Converter());

            // At round 0 the intro has not chosen yet, so the player type and multiplier are only
            // taken from restore data past that point.
            if (dto.CurrentRound > 0)
            {
                _multiplier = dto.Multiplier;
                _playerType = dto.PlayerType;
            }

            // Restore rounds 2 to 4 map to sub-rounds 0 to 2 (for example, round 3 gives index 1),
            // using the scene OnRestorePreload built for that round. Any other round value resumes
            // nothing.
            switch (dto.CurrentRound)
            {
                case 0: await IntroRound(); break;
                case 1: await RestoreIntroRound(dto); break;
                case 2: await DoRestoreRound(dto, _subRound0, dto.CurrentRound - 2); break;
                case 3: await DoRestoreRound(dto, _subRound1, dto.CurrentRound - 2); break;
                case 4: await DoRestoreRound(dto, _subRound2, dto.CurrentRound - 2); break;
            }
        }

        public override async Task OnStartPreload()
        {
            _introRound = await Engine.BuildSceneAsync(() => new IntroRound());
            _baseRound = await Engine.BuildSceneAsync(() => new BaseFootballRound());
        }

        public override async Task OnRestorePreload()
        {
            var dto = Processor.ProcessRestore(new Restore32Converter());

            if (dto.CurrentRound > 0)
            {
                _multiplier = dto.Multiplier;
                _playerType = dto.PlayerType;
            }

            // The base scene is built for every restore round because each later round is drawn on
            // it.
            _baseRound = await Engine.BuildSceneAsync(() => new BaseFootballRound());

            switch (dto.CurrentRound)
            {
                case 0:
                    _introRound = await Engine.BuildSceneAsync(() => new IntroRound());
                    break;
                case 1:
                    _introRound = await Engine.BuildSceneAsync(() => new IntroRound());
                    break;
                case 2:
                    {
                        string subRoundPath = GetSubRoundPathByIndex(_playerType, 0);
                        string subRoundName = "round" + 0;
                        _subRound0 = await Engine.BuildSceneAsync(() => new SubRound0(subRoundPath, subRoundName, _multiplier));
                    }
                    break;
                case 3:
                    {
                        string subRoundPath = GetSubRoundPathByIndex(_playerType, 1);
                        string subRoundName = "round" + 1;
                        _subRound1 = await Engine.BuildSceneAsync(() => new SubRound1(subRoundPath, subRoundName, _multiplier));
                    }
                    break;
                case 4:
                    {
                        string subRoundPath = GetSubRoundPathByIndex(_playerType, 2);
                        string subRoundName = "round" + 2;
                        _subRound2 = await Engine.BuildSceneAsync(() => new SubRound2(subRoundPath, subRoundName, _multiplier));
                    }
                    break;
            }
        }

        /// <summary>
        /// For example, player type "p" and index 1 give "bonus/round1/p1.object". The folder part
        /// stays the same for every index.
        /// </summary>
        private string GetSubRoundPathByIndex(string playerType, int roundIndex)
        {
            var subRoundPath = $"bonus/round1/{playerType}{roundIndex}.object";

            return subRoundPath;
        }

        async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_introRound.Scene, true);

            // The intro's response supplies the player type and multiplier that every sub-round
            // path and win display depend on.
            _prevRoundResponce = await _introRound.WaitForResult(Processor);

            _playerType = _prevRoundResponce.PlayerType;
            _multiplier = _prevRoundResponce.Multiplier;

            {
                string subRoundPath0 = GetSubRoundPathByIndex(_playerType, 0);
                string subRoundName = "round" + 0;
                // The build task is passed on without awaiting it, and DoRound awaits it before
                // showing the round.
                var loadSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound0(subRoundPath0, subRoundName, _multiplier));

                await Round0(loadSubRoundResult);
            }
        }

        async Task Round0(Task<BaseSubRound> loadSubRoundResult)
        {
            // Holds the whole chain of rounds. The sub-round 0 scene is stored only after the last
            // round and the finish popup are done, because DoRound recurses before returning.
            _subRound0 = await DoRound(loadSubRoundResult, 0);
        }

        async Task<BaseSubRound> DoRound(Task<BaseSubRound> loadSubRoundResult, int roundIndex)
        {
            BaseSubRound subRound;

            {
                subRound = await loadSubRoundResult;
            }

            // On the first sub-round the intro scene is still current, so the view switches to the
            // base scene and the intro is disposed.
            if (_introRound != null)
            {
                Engine.SetAsCurrentScene(_baseRound.Scene, true);
                DisposeRound(_introRound);
            }

            _baseRound.AddRound(subRound);

            if (roundIndex > 0)
                _baseRound.ChangeBigBlackBoardText(roundIndex);

            int baseRoundIndex = roundIndex + 1;

            var subRoundPath = GetSubRoundPathByIndex(_playerType, baseRoundIndex);

            Task<BaseSubRound> loadBaseSubRoundResult = null;
            // The next round's scene starts building here, before the player acts on this round,
            // so it can load during play. Only indices 1 to 3 build a scene.
            switch (baseRoundIndex)
            {
                case 1: { string subRoundName = "round" + 1;
                        loadBaseSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound1(subRoundPath, subRoundName, _multiplier)); }
                    break;
                case 2: { string subRoundName = "round" + 2;
                        loadBaseSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound2(subRoundPath, subRoundName, _multiplier)); }
                    break;
                case 3: { string subRoundName = "round" + 3;
                        loadBaseSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound3(subRoundPath, subRoundName, _multiplier)); }
                    break;
            }

            _prevRoundResponce = await subRound.WaitForResult(Processor);

            // The total win is shown divided by the multiplier with integer division: TotalWin 751
            // and multiplier 2 show 375.
            long totalWin = _prevRoundResponce.TotalWin / _multiplier;

            _baseRound.ChangeTotalWinText(totalWin);

            // Waits, plays this round's dim animation with its response, then waits longer before
            // the round is taken down or the game ends.
            await _baseRound.WaitForNextRound(DelayBetweenAnimation);
            await subRound.ProccessDimAnimation(_prevRoundResponce);

            await _baseRound.WaitForNextRound(DelayBetweenRounds);

            // A finished round stays on the base scene so it remains visible behind the finish
            // popup.
            if (!_prevRoundResponce.IsFinished)
                _baseRound.RemoveRound(subRound);

            if (_prevRoundResponce.IsFinished)
            {
                await FinishPopup(_prevRoundResponce.IsBigWin);
            }
            else
            {
                _baseRound.ChangeInstructionScreen(baseRoundIndex);
                await _baseRound.MoveBackgroundToNextRound(roundIndex, baseRoundIndex);

                // Recurses with the scene preloaded above. Each level waits for all later rounds
                // before it returns.
                await DoRound(loadBaseSubRoundResult, baseRoundIndex);
            }

            return subRound;
        }

        async Task FinishPopup(bool isBigWin)
        {
            _baseRound.TurnOffBackgroundMusic();

            // The popup and the replay result are only produced when IsReplayAvailable returns
            // false. Either way, the round scenes are disposed afterwards.
            bool isOpen = await IsReplayAvailable();

            if (!isOpen)
            {
                var loadResult = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isBigWin));

                // The using block disposes the popup scene once the player has chosen.
                using (loadResult)
                {
                    Engine.AddAsPopup(loadResult.Scene, true, true, 0.5f);

                    var playerChoice = await loadResult.WaitForResult();

                    bool isReplay = playerChoice;

                    // The player's choice from the popup is reported as the game result, true
                    // meaning replay.
                    ResultSource.SetResult(new Result(isReplay));
                }
            }

            // Sub-round fields that were never assigned are still null, and DisposeRound skips
            // them.
            DisposeRound(_subRound0);
            DisposeRound(_subRound1);
            DisposeRound(_subRound2);
            DisposeRound(_baseRound);
        }

        async Task RestoreIntroRound(Restore32Dto dto)
        {
            Engine.SetAsCurrentScene(_introRound.Scene, true);

            // The intro restores its own state first, then play continues exactly as after a live
            // intro, starting from sub-round 0.
            await _introRound.OnRestore(dto);

            _prevRoundResponce = dto;
            _playerType = _prevRoundResponce.PlayerType;
            _multiplier = _prevRoundResponce.Multiplier;
            {
                string subRoundPath0 = GetSubRoundPathByIndex(_playerType, 0);
                string subRoundName = "round" + 0;
                var loadSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound0(subRoundPath0, subRoundName, _multiplier));

                await Round0(loadSubRoundResult);
            }
        }

        async Task DoRestoreRound(Restore32Dto dto, BaseSubRound subRound, int roundIndex)
        {
            Engine.SetAsCurrentScene(_baseRound.Scene, true);

            _baseRound.AddRound(subRound);
            // The base scene and the sub-round restore their display from the same data before the
            // restored total win is shown.
            _baseRound.OnRestore(dto);

            await subRound.OnRestore(dto);

            _prevRoundResponce = dto;
            long restoredTotalWin = _prevRoundResponce.TotalWin / _multiplier;
            _baseRound.ChangeTotalWinText(restoredTotalWin);

            int baseRoundIndex = roundIndex + 1;

            Task<BaseSubRound> loadSubRoundResult = null;
            // Builds the scene for the round after the restored one, as DoRound does, so it can
            // load while the animations play.
            switch (baseRoundIndex)
            {
                case 1:
                {
                    string subRoundPath = GetSubRoundPathByIndex(_playerType, baseRoundIndex);
                    string subRoundName = "round" + 1;
                    loadSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound1(subRoundPath, subRoundName, _multiplier));
                }
                    break;
                case 2:
                {
                    string subRoundPath = GetSubRoundPathByIndex(_playerType, baseRoundIndex);
                    string subRoundName = "round" + 2;
                    loadSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound2(subRoundPath, subRoundName, _multiplier));
                }
                    break;
                case 3:
                {
                    string subRoundPath = GetSubRoundPathByIndex(_playerType, baseRoundIndex);
                    string subRoundName = "round" + 3;
                    loadSubRoundResult = Engine.BuildSceneAsync<BaseSubRound>(() => new SubRound3(subRoundPath, subRoundName, _multiplier));
                }
                    break;
            }
            
            await _baseRound.WaitForNextRound(DelayBetweenAnimation);

            await subRound.ProccessDimAnimation(_prevRoundResponce);

            await _baseRound.WaitForNextRound(DelayBetweenRounds);

            // The restored round is always removed here, even when the game is finished.
            _baseRound.RemoveRound(subRound);

            if (_prevRoundResponce.IsFinished)
            {
                await FinishPopup(_prevRoundResponce.IsBigWin);
            }
            else
            {
                _baseRound.ChangeInstructionScreen(baseRoundIndex);
                await _baseRound.MoveBackgroundToNextRound(roundIndex, baseRoundIndex);

                await DoRound(loadSubRoundResult, baseRoundIndex);
            }
        }

        protected override string GetFormula()
        {
            // Gives the per-unit amount, the multiplier, the total bet and the total win. For
            // example, with amount 600 and multiplier 3 the first term is 200.
            return $"{(Processor.LastResponse.amount / _multiplier).ToCommaSeparatedString()} x {_multiplier} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
        }

        /// <summary>
        /// Calls Dispose only on a round that exists, so passing null does nothing.
        /// </summary>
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
