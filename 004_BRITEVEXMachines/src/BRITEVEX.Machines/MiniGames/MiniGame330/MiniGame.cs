/*
 * Runs a pizza-themed bonus made of four rounds kept in one array: two ingredient rounds, a
 * topping round, and an oven round at index MaxRoundIndex. A preload method builds the sounds and
 * round scenes and a root scene sized like the current round. The matching start or restore method
 * then shows that round and plays on. `_roundIndex` is the shared cursor, and only
 * SwipeToNextRound advances it. Each preload must run before its start or restore, because `_root`
 * only exists after BuildRounds. FinishPopup ends the game and disposes every scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame330.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public class MiniGame: MiniGameBaseNewEngine
    {
        public const string RoundScenePattern = "bonus/round/round{0}.object";
        public const int MaxRoundIndex = 3;
        
        private SceneObject _root;
        
        private StartPopup _startPopup;
        private Sounds _sounds;
        
        /// <summary>
        /// Index 3 holds the oven round. Slots below a restore start index stay null.
        /// </summary>
        private BasePizzaRound[] _rounds = new BasePizzaRound[MaxRoundIndex + 1];
        
        private int _roundIndex = 0;

        /// <summary>
        /// There is no key 3, so the oven round is always built separately with its own
        /// constructor.
        /// </summary>
        private Dictionary<int, Func<string, Sounds, SceneBase>> _map = new Dictionary<int, Func<string, Sounds, SceneBase>>
        {
            {0, (path, sounds) => new IngredientsRound(path, sounds)},
            {1, (path, sounds) => new IngredientsRound(path, sounds)},
            {2, (path, sounds) => new ToppingRound(path, sounds)},
        };
        
        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            
            await BuildRounds();
        }

        public override async Task OnRestorePreload()
        {
            // The cursor is set before building, so BuildRounds skips the rounds already played.
            _roundIndex = Processor.ProcessRestore<RestoreDto>(new RestoreConverter()).CurrentRoundId;
            
            await BuildRounds(_roundIndex);
        }

        private async Task BuildRounds(int startIndex = 0)
        {
            _sounds = await Engine.BuildSceneAsync(() => new Sounds());
            
            // Builds only from startIndex up to 2. Restoring at 2 builds one round, and restoring
            // at 3 builds none here.
            for (int i = startIndex; i < MaxRoundIndex; i++)
            {
                _rounds[i] = await Engine.BuildSceneAsync(() => _map[i](string.Format(RoundScenePattern, i), _sounds)) as BasePizzaRound;
            }

            if (startIndex == MaxRoundIndex)
            {
                _rounds[MaxRoundIndex] = await Engine.BuildSceneAsync(() => new OvenRound(_sounds));
            }

            // When restoring at index 3, this reads the oven round built just above.
            InitRoot(_rounds[_roundIndex].Scene);
        }

        private void InitRoot(SceneObject round)
        {
            _root = new SceneObject(round.Game);
            _root.Model.Size = round.Model.Size;
            _root.Model.Scale = round.Model.Scale;
            
            _root.AddChild(_sounds.Scene);
        }
        
        /// <summary>
        /// The start popup has to be confirmed and disposed before the first round runs.
        /// </summary>
        public override async Task OnStart()
        {
            _root.AddChild(_rounds[_roundIndex].Scene);
            
            Engine.SetAsCurrentScene(_root);
            
            Engine.AddAsPopup(_startPopup.Scene);

            await _startPopup.WaitForResult();
            
            await _startPopup.Hide();
            
            Engine.RemovePopup(true);
            
            _startPopup.Dispose();
            
            await Round();
        }

        public override async Task OnRestore()
        {
            _root.AddChild(_rounds[_roundIndex].Scene);
            
            Engine.SetAsCurrentScene(_root);
            
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            
            _rounds[_roundIndex].Restore(dto);

            // A restore inside the oven round skips the pick rounds entirely.
            if (_roundIndex < MaxRoundIndex)
            {
                await Round();
            }
            else
            {
                await OvenRound();
            }
        }
        
        /// <summary>
        /// From round 0 or 1, a non-default win swipes forward, and Pizza plays that next round
        /// recursively. For example, a non-Pizza win at round 0 swipes to 1, then ToOvenRound
        /// swipes 1→2→3 without playing round 2. A default win type, or any result at round 2, goes
        /// straight to the oven.
        /// </summary>
        private async Task Round()
        {
            var dto = await _rounds[_roundIndex].WaitForResult(Processor);
            
            if (dto.PickResult.WinType != default(WinType) && _roundIndex < MaxRoundIndex - 1)
            {
                await SwipeToNextRound(dto);
                
                if (dto.PickResult.WinType == WinType.Pizza)
                {
                    await Round();
                    return;
                }
            }

            await ToOvenRound(dto);
        }

        private async Task ToOvenRound(DtoBase dto)
        {
            // On a fresh start the oven round is never preloaded, so it is built here on demand.
            if (_rounds[MaxRoundIndex] == null)
            {
                _rounds[MaxRoundIndex] = await Engine.BuildSceneAsync(() => new OvenRound(_sounds));
            }

            // Each swipe moves exactly one step, so any skipped rounds are briefly shown and
            // hidden, each initialised with the running total.
            while (_roundIndex < MaxRoundIndex)
            {
                await SwipeToNextRound(dto);
            }
                
            await OvenRound();
        }

        private async Task OvenRound()
        {
            var dto = await _rounds[MaxRoundIndex].WaitForResult(Processor);

            await FinishPopup(dto);
        }
        
        private async Task SwipeToNextRound(DtoBase dto)
        {
            var previous = _rounds[_roundIndex];
            var round = _rounds[++_roundIndex];
            // TotalWin is truncated to an int.
            round.Init((int)dto.TotalWin);
            
            // The new round is added before the animation so both scenes are visible during the
            // transition.
            _root.AddChild(round.Scene);
            
            await Task.WhenAll(previous.Hide(), round.Show());
            
            // The old round is detached only after both animations finish.
            _root.RemoveChild(previous.Scene);
        }

        private async Task FinishPopup(WinnerDto dto)
        {
#pragma warning disable 1998
            // When replay is available, no popup is built and ResultSource is not set here.
            var replayAvailable = await IsReplayAvailable();
            var popup = replayAvailable ? null : await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), dto.IsWinner));
#pragma warning restore 1998

            if (replayAvailable == false)
            {
                bool decision;

                try
                {
                    Engine.AddAsPopup(popup.Scene);

                    decision = await popup.WaitForResult();

                    ResultSource.SetResult(new Result(decision));
                }
                finally
                {
                    popup?.Dispose();
                }
            }
            
            // remove children from root
            var children = _rounds.Where(p => p != null);

            // Rounds already detached by a swipe are only disposed. Null slots were filtered out
            // above.
            foreach (var child in children)
            {
                if (child.Scene.SceneParent == _root)
                {
                    _root.RemoveChild(child.Scene);
                }
                
                child.Dispose();
            }

            // Sounds were attached by InitRoot and are detached only after every round.
            _root.RemoveChild(_sounds.Scene);
            
            _sounds.Dispose();
            
            _root.Dispose();
        }

        /// <summary>
        /// Produces "amount/levelAmount x bet x levelAmount = win". For example, amount 500 and
        /// levelAmount 5 give "100 x bet x 5 = win".
        /// </summary>
        protected override string GetFormula()
        {
            return $"{(Processor.LastResponse.amount / Processor.LastResponse.levelAmount).ToCommaSeparatedString()} x " +
                   $"{Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} x " +
                   $"{Processor.LastResponse.levelAmount} = " +
                   $"{GetTotalWin()}";
        }

        protected override string GetTotalWin()
        {
            return GetBetDependentValue(Processor.LastResponse.totalWin, Processor.LastResponse.totalbet);
        }
        
        private static string GetBetDependentValue(double value, double bet)
        {
            // Bets under 1.00 force two decimals, for example 0.5 becomes "0.50".
            return bet < 1.00
                ? GetStringWithFullFractional(value)
                : value.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Force output to full XX.XX
        /// </summary>
        private static string GetStringWithFullFractional(double value)
        {
            // N2 with the invariant culture uses comma grouping and a dot decimal, for example
            // "1,234.50".
            return value.ToString("N2", CultureInfo.InvariantCulture);
        }
    }
}
