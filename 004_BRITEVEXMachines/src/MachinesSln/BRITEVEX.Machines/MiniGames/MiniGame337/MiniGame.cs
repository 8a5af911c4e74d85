/*
 * Runs a two-round mini game, an intro round followed by a competition round, through an
 * ItemSwitcher that pairs each round with the async handler awaiting its result. A fresh start
 * preloads the first round's scene, then shows it and runs its handler. A restore reads saved
 * state first and moves on to the competition round when selected values were saved. The intro
 * handler keeps the breed type and multiplier, swaps to the competition scene and chains into its
 * handler, which ends with the finish popup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame337.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame337
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// List order fixes the round order: intro first, competition second, and MoveNext advances
        /// between them.
        /// </summary>
        private readonly ItemSwitcher<BaseRound> _rounds;

        private RestoreDto _restoreDto;
        private int _breedType;
        private int _multiplier;

        public MiniGame()
        {
            _rounds = new ItemSwitcher<BaseRound>(new List<KeyValuePair<BaseRound, Func<Task>>>()
                                                {
                                                    new KeyValuePair<BaseRound, Func<Task>>(new IntroRound(), IntroRoundAsync),
                                                    new KeyValuePair<BaseRound, Func<Task>>(new CompetitionRound(), CompetitionRoundAsync),
                                                });
        }

        public override async Task OnStart()
        {
            Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);

            await _rounds.RunCurActionAsync();
        }

        public override async Task OnRestore()
        {
            Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);

            await _rounds.CurrentItem.OnRestore(_restoreDto);

            await _rounds.RunCurActionAsync();
        }

        public override async Task OnStartPreload()
        {
            _rounds.CurrentItem.Start(null);

            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
        }

        public override async Task OnRestorePreload()
        {
            // Kept in a field because OnRestore later hands it to the current round.
            _restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            _breedType = _restoreDto.BreedType;
            _multiplier = _restoreDto.Multiplier;

            // Saved selected values mean the intro round was completed, so the restore resumes at
            // the competition round.
            if (_restoreDto.SelectedValues != null)
            {
                _rounds.MoveNext();
            }

            var introItem = _rounds.CurrentItem;
            // Built from saved data so whichever round is current starts with breed type,
            // multiplier and waypoints.
            var introResult = new IntroResult { BreedType = _restoreDto.BreedType, Multiplier = _restoreDto.Multiplier, Waypoints = _restoreDto.Values };
            introItem.Start(introResult);

            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
        }

        private async Task FinishPopup(WinType winType)
        {
            var popup = null as FinishPopup;
            var result = false;
            
            var isReplayAvailable = await IsReplayAvailable();
            
            // The result source is set only on this path, when no replay is available.
            if(!isReplayAvailable)
            {
                popup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), winType, _breedType));
                Engine.AddAsPopup(popup.Scene, true, true, 0.5f);
                result = await popup.WaitForResult();
                ResultSource.SetResult(new Result(result));
            }
            
            // dispose current round after end of game
            popup?.Dispose();
            // The current round is disposed whether or not the popup was shown.
            _rounds.CurrentItem.Dispose();
        }
        
        /// <summary>
        /// The amount is divided back by the multiplier, so multiplier 3 and amount 300 give a
        /// middle term of 100.
        /// </summary>
        protected override string GetFormula() => $"{_multiplier} x {(Processor.LastResponse.amount / _multiplier).ToCommaSeparatedString()} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";

        private async Task IntroRoundAsync()
        {
            var introItem = _rounds.CurrentItem;
            var result = (IntroResult) await introItem.WaitForResult(Processor);

            _breedType = result.BreedType;
            _multiplier = result.Multiplier;

            // The intro is ended before advancing, and its item is disposed only after the
            // competition scene becomes current.
            _rounds.CurrentItem.End();
            _rounds.MoveNext();
            _rounds.CurrentItem.Start(result);


            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);


            Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);

            _rounds.PreviousItem?.DisposeIfNotNull();

            await _rounds.RunCurActionAsync();
        }

        private async Task CompetitionRoundAsync()
        {
            var result = await _rounds.CurrentItem.WaitForResult(Processor);

            _rounds.CurrentItem.End();

            // The competition round's result is read as a WinType.
            await FinishPopup((WinType)result);
        }
    }
}
