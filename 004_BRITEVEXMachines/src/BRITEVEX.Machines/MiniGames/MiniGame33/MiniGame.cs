/*
 * Runs a two-round mini-game: an intro round that produces a multiplier and band type, then a band
 * round whose win type leads to a finish popup. The rounds sit in an ItemSwitcher in fixed order,
 * each paired with its async handler, and RunCurActionAsync invokes the handler of the current
 * round. On restore, OnRestorePreload has to run before OnRestore, because it loads the restore
 * data, derives the multiplier and advances past the intro when that round is done. The multiplier
 * is shared state used by the band round and by the formula text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame33.Rounds;
using BRITEVEX.Machines.Utils;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private const string FormulaTextFormat = "{0} X {1} = {2}";
        /// <summary>
        /// The character at the multiplier's index is printed, so this covers multipliers up to 3.
        /// </summary>
        private const string MultiplierSymbols = "_abc";

        private readonly ItemSwitcher<BaseRound> _rounds;
        private RestoreDto _restoreDto;

        /// <summary>
        /// A value of 1 means no multiplier, and the finish popup then shows the plain formula.
        /// </summary>
        private int _multiplier = 1;

        public MiniGame()
        {
            // List order sets round order, and MoveNext advances from intro to band.
            _rounds = new ItemSwitcher<BaseRound>(new List<KeyValuePair<BaseRound, Func<Task>>>
            {
                new KeyValuePair<BaseRound, Func<Task>>(new IntroRound(), IntroRoundAsync),
                new KeyValuePair<BaseRound, Func<Task>>(new BandRound(), BandRoundAsync)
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
            // An intro-only restore rebuilds one RoundDto from the saved multipliers and selected
            // band index; otherwise the saved musicians are replayed.
            await _rounds.CurrentItem.OnRestore(_restoreDto.IsOnlyIntro ? new[]
            {
                new RoundDto
                {
                    Icons = _restoreDto.Multipliers,
                    SelectedIndex = (byte) _restoreDto.BandType
                }
            }
            : _restoreDto.RestoredMusicians.Select(s => s.Value).ToArray(),
            _multiplier);
            await _rounds.RunCurActionAsync();
        }

        public override async Task OnStartPreload()
        {
            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            // The multiplier is the entry at the band type's index: multipliers 1, 2, 3 with band
            // index 1 gives 2. An empty list gives 1.
            _multiplier = _restoreDto.Multipliers.Any()
                ? _restoreDto.Multipliers[(byte) _restoreDto.BandType]
                : 1;

            if (!_restoreDto.IsOnlyIntro)
            {
                _rounds.MoveNext();
                _rounds.CurrentItem.SetBandType(_restoreDto.BandType);
            }

            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
        }

        private async Task IntroRoundAsync()
        {
            var bandType = BandType.Band60S;
            // When restored multipliers exist, the intro choice was already made, so the intro is
            // skipped and the band type comes from the restore data.
            var restore = _restoreDto != null && _restoreDto.Multipliers.Any();
            if (!restore)
            {
                _rounds.CurrentItem.Start();
                var introResultObj = await _rounds.CurrentItem.WaitForResult(Processor, 1);
                var introResult = (IntroResult) introResultObj;
                _multiplier = introResult.Multiplier;
                bandType = introResult.BandType;
            }
            _rounds.MoveNext();
            _rounds.CurrentItem.SetBandType(restore ? _restoreDto.BandType : bandType);

            await Engine.BuildSceneAsync(() => _rounds.CurrentItem);

            Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);
            // The intro is disposed only after the band scene has become current.
            _rounds.PreviousItem.Dispose();
            _rounds.CurrentItem.Start();
            await _rounds.RunCurActionAsync();
        }

        private async Task BandRoundAsync()
        {
            var resultObj = await _rounds.CurrentItem.WaitForResult(Processor, _multiplier);
            var winType = (WinType) resultObj;

            await FinishPopup(winType);
        }

        private async Task FinishPopup(WinType winType)
        {
            Func<FinishPopup> getter = null;
            // The popup is shown only when no replay is available; in both cases the band round is
            // disposed afterwards.
            if (!await IsReplayAvailable())
            {
                getter = () => new FinishPopup(_multiplier > 1 ? GetFormulaMulti() : GetFormula(),
                    GetTotalWin(), winType, _multiplier > 1);
                var finishePopup = await Engine.BuildSceneAsync(getter);

                Engine.AddAsPopup(finishePopup.Scene, true, true, 0.5f);

                var isReplay = await finishePopup.WaitForResult();
                // The popup's replay choice becomes the game result.
                ResultSource.SetResult(new Result(isReplay));

                finishePopup.Dispose();
            }

            _rounds.CurrentItem.Dispose();
        }

        protected override string GetFormula()
        {
            return string.Format(FormulaTextFormat, Processor.LastResponse.amount.ToCommaSeparatedString(),
                Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), GetTotalWin());
        }

        protected string GetFormulaMulti()
        {
            // The amount divided by the multiplier gives the base win: amount 600 with multiplier
            // 3 shows 200.
            return string.Format("{0} X {1} X {2} = {3}", 
                (Processor.LastResponse.amount / _multiplier).ToCommaSeparatedString()
                ,MultiplierSymbols[_multiplier]
                , Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional() ,GetTotalWin());
        }
    }
}
