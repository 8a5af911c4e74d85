/*
 * Runs a pick-a-hat bonus round in which each pick is sent to a processor whose answer reveals a
 * coin amount or a dollar under the chosen hat, and dollars advance a meter that counts toward a
 * jackpot. OnInitialize resolves the scene nodes, and SetStartInfo must follow it to build the hat
 * and dollar handlers and the per-pick completion sources; OnRestore rebuilds the same state from
 * a saved snapshot instead. Start unlocks the unopened hats, and WaitForResult loops over picks
 * until the processor reports game over. Finish then flies balloons if any dollar was found, shows
 * the final total and reveals the hats that were not picked. The live path and the restore path
 * share the pick counters, the running total and the hat handler's status array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>
    /// Drives one bonus round scene; the public calls are made in the order SetStartInfo or
    /// OnRestore, Start, WaitForResult, End.
    /// </summary>
    public class Round0 : SceneBase
    {
        public Round0(AdditionalBonusGameParams additionalParams)
        {
            AdditionalParams = additionalParams;
        }

        private HatItemsHandler _hatItemsHandler;
        private DollarItemsHandler _dollarItemsHandler;
        private SceneObject _startEndTooltip;
        private SceneObject _totalWin;
        private SceneObject _picksLeft;
        private SceneObject _winCoinsAnim;

        // Sound
        private SceneObject _soundBg;
        private SceneObject _soundClick;
        private SceneObject _soundJackpot;
        private SceneObject _soundDollarSwitch;
        private SceneObject _soundDollarFly;
        private SceneObject _soundCoinReveal;
        private SceneObject _soundDollarReveal;
        private SceneObject _soundPickHat;

        /// <summary>
        /// Zero-based index of the next pick; it is also handed to the hat animations through
        /// AnimationContext.
        /// </summary>
        private int _pickIndex;
        /// <summary>
        /// Picks still left, shown in the picksLeft node; it is decremented before the processor is
        /// called.
        /// </summary>
        private int _picksCounter;
        /// <summary>
        /// Running sum of every LevelAmount received so far.
        /// </summary>
        private long _totalWinAmount;
        /// <summary>
        /// One source per allowed pick. The coin pick at index n completes the sources for 0..n-1
        /// and passes source n to its own total-win animation.
        /// </summary>
        private TaskCompletionSource<Unit>[] _winAmountCompletionSources;

        private int MaxPickCount;
        private AdditionalBonusGameParams AdditionalParams;
        /// <summary>
        /// Set by OnRestore so that Start plays tooltip anim_2 instead of anim_0.
        /// </summary>
        private bool _restored;

        protected override string ScenePath => "bonus/round0/scene.object";

        /// <summary>
        /// Needs OnInitialize to have run, because it reads Scene and writes into _totalWin. With
        /// maxPickCount 3 it creates three sources and sets the counter to 3, over 9 hat buttons
        /// and 6 dollar items.
        /// </summary>
        public void SetStartInfo(int maxPickCount, int[] goals)
        {
            MaxPickCount = maxPickCount;
            _picksCounter = MaxPickCount;
            _pickIndex = 0;
            _winAmountCompletionSources = new TaskCompletionSource<Unit>[MaxPickCount];
            for (var i = 0; i < MaxPickCount; i++)
            {
                _winAmountCompletionSources[i] = new TaskCompletionSource<Unit>();
            }

            // Both handlers get the same dollarPin_ nodes and totalWinPin node.
            _hatItemsHandler = new HatItemsHandler(
                PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 9).Select((b, i) => new HatItem(b, b.ById("itemPin"))).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "winDup_{0}", 3).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "dollarPin_{0}", 3).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "flyCoinDup_{0}", 3).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "flyDollarDup_{0}", 3).ToArray(),
                Scene.ById("totalWinPin"));

            _dollarItemsHandler = new DollarItemsHandler(
                PatternNodeSelector.Select<SceneObject>(Scene, "dollar_{0}", 6).Select(b => new DollarItem(b)).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "dollarPin_{0}", 3).ToArray(),
                PatternNodeSelector.Select<SceneObject>(Scene, "dol_txt_{0}", 3).ToArray(),
                Scene.ById("flyBalloon"), 
                Scene.ById("totalWinPin"), 
                MaxPickCount);

            _dollarItemsHandler.SetWinnings(goals);
            // Shows the current total, which is zero after OnInitialize.
            SetTotalWin(_totalWinAmount);
        }

        protected override void OnInitialize()
        {
            _totalWinAmount = 0;
            _totalWin = Scene.ById("totalWin");
            _picksLeft = Scene.ById("picksLeft");
            _winCoinsAnim = Scene.ById("coins_win");
            _startEndTooltip = Scene.ById("tooltip");

            // Sound initialization
            _soundBg = Scene.ById("sound_bg");
            _soundClick = Scene.ById("sound_click");
            _soundJackpot = Scene.ById("sound_jackpot");
            _soundDollarSwitch = Scene.ById("sound_dollarSwitch");
            _soundDollarFly = Scene.ById("sound_dollarFly");
            _soundCoinReveal = Scene.ById("sound_coinReveal");
            _soundDollarReveal = Scene.ById("sound_dollarReveal");
            _soundPickHat = Scene.ById("sound_pickHat");
        }

        /// <summary>
        /// Picks are not animated one after another: each animation task is stored, and the loop
        /// goes back to waiting for the next selection while earlier animations still play.
        /// </summary>
        public async Task WaitForResult(Processor processor)
        {
            var selection = new Selection(_hatItemsHandler.HatItems.Select(i => i.Item));
            BonusGameConverter bonusGameConverter = new BonusGameConverter();
            var isGameOver = false;
            BonusGameDto chosenPickResultDto = null;
            List<Task> tasks = new List<Task>();
            while (!isGameOver)
            {
                var choice = await selection.SelectionResult();
                // A hat that is already opened is ignored and costs no pick.
                if (!_hatItemsHandler.HatStatus[choice.SelectedIndex])
                {
                    continue;
                }
                _picksCounter--;
                chosenPickResultDto = await processor.Process<BonusGameDto>(choice, bonusGameConverter);
                var selectedHat =  _hatItemsHandler.HatItems.FirstOrDefault(i => i.Item == choice.SelectedObject);
                var winValue = chosenPickResultDto.LevelAmount;
                isGameOver = chosenPickResultDto.IsGameOver;
                _totalWinAmount += winValue;
                selectedHat.SetValues(chosenPickResultDto.CoinType, winValue);
                _hatItemsHandler.HatStatus[choice.SelectedIndex] = false;
                tasks.Add(SetPicksLeft());
                // The context captures the pick index and total at this moment; if the picks win
                // 50 and then 30, the contexts are (0, 50) and (1, 80).
                tasks.Add(chosenPickResultDto.CoinType == BonusGameCoinType.Dollar 
                    ? ProcessDollarWin(chosenPickResultDto, new AnimationContext(_pickIndex, _totalWinAmount)) 
                    : ProcessCoinsWin(chosenPickResultDto, new AnimationContext(_pickIndex, _totalWinAmount)));
                _pickIndex++;
            }
            selection.Unsubscribe();

            try
            {
                // Animation failures are swallowed so that Finish still runs.
                await Task.WhenAll(tasks);
            }
            catch (Exception)
            {
                // ignored
            }

            // The last processor result carries the final total and the per-hat values that
            // ShowHiddenItems reveals.
            await Finish(chosenPickResultDto);
        }

        public async Task OnRestore(BonusGameRestoreDto dto)
        {
            _restored = true;
            
            // SetStartInfo resets the counters and shows the old total, so the restored values
            // must be written after it.
            SetStartInfo(dto.MaxPickCount, dto.Goals);
            _totalWinAmount = dto.TotalWin;

            // With MaxPickCount 5 and TotalPickCount 2, three picks remain and the next pick index
            // is 2.
            _picksCounter = dto.MaxPickCount - dto.TotalPickCount;
            _pickIndex = dto.TotalPickCount;

            // SelectedItems, SelectedItemTypes and Prizes are read as parallel arrays, and
            // SelectedItems holds hat indices here.
            if (dto.SelectedItems != null)
            {
                for (var i = 0; i < dto.SelectedItems.Length; i++)
                {
                    var coinType = dto.SelectedItemTypes[i];

                    if (BonusGameCoinType.Dollar == coinType)
                    {
                        // The restore helpers are async void, so this loop does not wait for their
                        // animations.
                        RestoreDollarWin(dto.SelectedItems[i]);
                    }
                    else
                    {
                        RestoreCoinsWin(dto.SelectedItems[i], dto.Prizes[i]);
                    }
                }
            }

            SetPicksLeft();
            RestoreTotalWin(_totalWinAmount);
        }

        public async Task Start()
        {
            // Hats stay locked while the tooltip plays; afterwards only the unopened ones become
            // touchable again.
            SetTouchableItems(false);

            StateHelpers.ToState(_soundBg, "play");
            SetPicksLeft(_picksCounter);
            SetTotalWin(_totalWinAmount); 
            StateHelpers.ToState(_startEndTooltip, "default");
            _soundPickHat.PlaySound("off", "play");
            await StateHelpers.ToStateAsync(_startEndTooltip, $"anim_{(_restored ? 2 : 0)}");
            SetTouchableItems(true);
        }

        /// <summary>
        /// Returns null rather than a task when there is no jackpot.
        /// </summary>
        public Task End()
        {
            Task task = null;             
            if (IsJackpot())
            {
                _soundJackpot.PlaySound("off", "play");
                StateHelpers.ToState(_startEndTooltip, "default");  
                task = StateHelpers.ToStateAsync(_startEndTooltip, $"anim_{1}");                     
            }
            return task; 
        }

        public bool IsJackpot()
        {
            // The jackpot needs the dollar count in the handler's context to equal MaxPickCount,
            // so every pick must be a dollar.
            return _dollarItemsHandler.Context.CurrentDollarsPicked == MaxPickCount;
        }

        /// <summary>
        /// Writes the current counter, then plays the anim state and returns to default.
        /// </summary>
        private async Task SetPicksLeft()
        {
            SetPicksLeft(_picksCounter);
            await StateHelpers.ToStateAsync(_picksLeft, "anim");
            StateHelpers.ToState(_picksLeft, "default");
        }

        private void SetPicksLeft(int picks)
        {
            _picksLeft.ChangeText(picks);
        }

        private async Task ProcessDollarWin(BonusGameDto dto, AnimationContext animContext)
        {
            _soundClick.PlaySound("off", "play");
            var index = dto.UserSelection;
            _hatItemsHandler.HatItems[index].Item.IsTouchable = false;
            // The dollar context is taken before any await, so the dollar count follows the order
            // of the picks even when animations overlap.
            var ctx = _dollarItemsHandler.ProcessDollarOpened();
            _soundDollarReveal.PlaySound("off", "play");
            await _hatItemsHandler.ItemToStateWin(animContext.PickIndex, index, dto.LevelAmount, BonusGameCoinType.Dollar);
            await _hatItemsHandler.ItemToStateStatic(index, dto.LevelAmount, BonusGameCoinType.Dollar);
            _soundDollarFly.PlaySound("off", "play");
            // CurrentDollarsPicked - 1 is the zero-based slot of this dollar: the first dollar
            // goes to slot 0.
            await _hatItemsHandler.FlyDollar(animContext.PickIndex, index, ctx.CurrentDollarsPicked - 1);
            await _dollarItemsHandler.OnDollarsOpened(ctx);
        }

        /// <summary>
        /// Applies the same state changes as a live dollar pick, with no reveal or fly animation
        /// and an amount of 0.
        /// </summary>
        private async void RestoreDollarWin(int userSelection)
        {
            _hatItemsHandler.HatStatus[userSelection] = false;
            _hatItemsHandler.HatItems[userSelection].Item.IsTouchable = false;
            _dollarItemsHandler.ProcessDollarOpened();
            await _hatItemsHandler.ItemToStateStatic(userSelection, 0L, BonusGameCoinType.Dollar);
            // Uses the handler's current Context, since this path ignores the value returned by
            // ProcessDollarOpened.
            await _dollarItemsHandler.OnDollarsOpened(_dollarItemsHandler.Context);
        }

        private async Task ProcessCoinsWin(BonusGameDto dto, AnimationContext animContext)
        {
            var ctx = _dollarItemsHandler.ProcessCoinOpened();
            _soundClick.PlaySound("off", "play");
            var userSelection = dto.UserSelection;
            _soundCoinReveal.PlaySound("off", "play");
            _hatItemsHandler.HatItems[userSelection].Item.IsTouchable = false;
            await _hatItemsHandler.ItemToStateWin(animContext.PickIndex, userSelection, dto.LevelAmount, BonusGameCoinType.Coin);
            await _hatItemsHandler.ItemToStateStatic(userSelection, dto.LevelAmount, BonusGameCoinType.Coin);
            await _hatItemsHandler.FlyCoins(animContext.PickIndex, userSelection);

            var tasks = new List<Task>();
            // For pick 0 the count is min(0, length) = 0, so nothing completes; for pick 2 sources
            // 0 and 1 complete.
            CompleteTasks(animContext.PickIndex - 1, _winAmountCompletionSources);
            _winCoinsAnim.ToState("anim");
            SetTotalWin(animContext.TotalWinAmount);
            
            // 800 ms pass between starting the coins animation and starting the total-win
            // animation.
            await GameTimer.Wait(800);

            tasks.Add(_totalWin.ToStateAsync("anim", _winAmountCompletionSources[animContext.PickIndex]));
            tasks.Add(_dollarItemsHandler.OnCoinsOpened(ctx));

            await Task.WhenAll(tasks);

            _winCoinsAnim.ToState("default");
            _totalWin.ToState("default");
        }

        /// <summary>
        /// Unlike the dollar restore, the counter update comes after an await, so it may run only
        /// after later items in the restore loop.
        /// </summary>
        private async void RestoreCoinsWin(int userSelection, int winAmount)
        {
            _hatItemsHandler.HatStatus[userSelection] = false;
            _hatItemsHandler.HatItems[userSelection].Item.IsTouchable = false;
            await _hatItemsHandler.ItemToStateStatic(userSelection, winAmount, BonusGameCoinType.Coin);
            _dollarItemsHandler.ProcessCoinOpened();
            await _dollarItemsHandler.OnCoinsOpened(_dollarItemsHandler.Context);
        }

        private void SetTotalWin(long amount)
        {
            _totalWin.ChangeText(amount);
        }

        /// <summary>
        /// A positive restored total is shown with the coin and total animations; zero only sets
        /// the text.
        /// </summary>
        private async void RestoreTotalWin(long amount)
        {
            if (amount > 0)
            {
                _winCoinsAnim.ToState("anim");
                SetTotalWin(amount);
                await _totalWin.ToStateAsync("anim");
                _winCoinsAnim.ToState("default");
                _totalWin.ToState("default");
            }
            else
            {
                SetTotalWin(amount);
            }
        }
        private async Task Finish(BonusGameDto bonusGameDto)
        {
            Task flyBalloons = null;
            // Balloons fly, and the total is replaced by the processor's TotalWin, only when at
            // least one dollar was picked.
            if (_dollarItemsHandler.Context.CurrentDollarsPicked > 0)
            {
                flyBalloons = _dollarItemsHandler.FlyBallons(_dollarItemsHandler.Context);
                if (flyBalloons != null)
                {
                    await flyBalloons;
                }
                _winCoinsAnim.ToState("anim");
                SetTotalWin(bonusGameDto.TotalWin);
                await Evtero.GameTimer.Wait(800);
                _winCoinsAnim.ToState("default");
            }
            await ShowHiddenItems(bonusGameDto);
            // The background sound stops only after the hidden hats are revealed.
            _soundBg.ToState("off");
        }

        /// <summary>
        /// Here SelectedItems is indexed by hat position and holds each hat's value: a positive
        /// value is shown as a coin with that amount, and anything else is shown as a dollar. Only
        /// hats still marked unopened are revealed and then locked.
        /// </summary>
        private Task ShowHiddenItems(BonusGameDto bonusGameDto) 
        { 
            if (bonusGameDto.SelectedItems != null)
            { 
                var tasks = new List<Task>();
                for (var i = 0; i < bonusGameDto.SelectedItems.Length; i++)
                {
                    var win = bonusGameDto.SelectedItems[i];
                    if (_hatItemsHandler.HatStatus[i])
                    {
                        if (win > 0)
                        {
                            _hatItemsHandler.HatItems[i].SetValues(BonusGameCoinType.Coin, win);
                            tasks.Add(_hatItemsHandler.HatItems[i].Dim(BonusGameCoinType.Coin));
                        }
                        else
                        {                            
                            tasks.Add(_hatItemsHandler.HatItems[i].Dim(BonusGameCoinType.Dollar));
                        }
                        _hatItemsHandler.HatItems[i].Item.IsTouchable = false;
                    }
                }
                // The 1000 ms wait starts once all dim animations have finished.
                return Task.WhenAll(tasks).ContinueWith(_ => Evtero.GameTimer.Wait(1000));
            }
            // When there is no item data, nothing is revealed and a completed task is returned.
            return Task.FromResult((object)null);
        }

        private void SetTouchableItems(bool touchable)
        {
            var items = _hatItemsHandler.HatItems;
            var length = items.Length;
            for (var i = 0; i < length; i++)
            {
                // A hat is touchable only when touch is on and the hat is unopened.
                _hatItemsHandler.HatItems[i].Item.IsTouchable = touchable && _hatItemsHandler.HatStatus[i];
            }
        }

        private void CompleteTasks(int pickIndex, TaskCompletionSource<Unit>[] sources)
        {
            // The count is capped at the array length; TrySetResult makes repeated completion of
            // the same source harmless.
            var count = Math.Min(pickIndex + 1, sources.Length);
            for (var i = 0; i < count; i++)
            {
                sources[i].TrySetResult(Unit.Nothing);
            }
        }
        /// <summary>
        /// A snapshot of one pick's index and running total, so later picks do not change the
        /// values that this pick's animations show.
        /// </summary>
        private class AnimationContext
        {
            public int PickIndex;
            public long TotalWinAmount;

            public AnimationContext(int pickIndex, long winAmount)
            {
                PickIndex = pickIndex;
                TotalWinAmount = winAmount;
            }
        }
    }
}
