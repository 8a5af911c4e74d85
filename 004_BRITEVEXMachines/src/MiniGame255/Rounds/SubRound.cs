/*
 * Runs one pick-an-item round of a mini game. OnInitialize binds the item buttons and named scene
 * objects. WaitForResult waits for the player's pick, sends it through the processor, reveals
 * every item's value, then plays win or lose animations on the picked item and the caveman before
 * dimming the rest. OnRestore only re-applies the total win text from a saved result. The item
 * count must be set through the constructor or Init before OnInitialize runs, because it decides
 * how many buttons are bound.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame255.Rounds
{
    internal class SubRound : BaseRound
    {
        private string _roundId;
        /// <summary>
        /// Number of item buttons that OnInitialize binds through the item_{0} pattern.
        /// </summary>
        private int _itemsCount;
        private CaveManSelectionItem[] _items;
        private SceneObject _totalWin;
        private SceneObject _caveMan;
        private SceneObject _stoneIcon;
        private SceneObject _timer;
        private SceneObject _soundClick;
        private SceneObject _soundWin;
        private SceneObject _soundLose;

        public SubRound()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves id and count unset until Init is called.
        /// </summary>
        public SubRound(string path, int itemsCount, string roundId)
            : base(path)
        {
            Init(roundId, itemsCount);
        }

        public void Init(string roundId, int itemsCount)
        {
            _roundId = roundId;
            _itemsCount = itemsCount;
        }

        public string RoundId
        {
            get { return _roundId; }
        }

        protected override void OnInitialize()
        {
            // The array order defines the indexes that dto.UserSelection and dto.Icons refer to.
            _items = Scene.Select<AbstractButton>("item_{0}", _itemsCount).Select(btn => new CaveManSelectionItem(btn)).ToArray();

            _totalWin = Scene.ById("total_win");
            _caveMan = Scene.ById("caveman");
            _stoneIcon = Scene.ById("stone_icon");
            _timer = Scene.ById("timer");
            _soundClick = Scene.ById("sound_click");
            _soundWin = Scene.ById("sound_win");
            _soundLose = Scene.ById("sound_lose");
        }

        protected override void Init()
        {
        }

        public async override Task<object> WaitForResult(Processor processor)
        {
            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new MiniGame255Converter();

            // A new Selection is built each round and awaited for a single result.
            SelectionResult selectionResult = await selection.SelectionResult();

            selection.Unsubscribe();
            PlaySound(_soundClick);

            MiniGame255Dto dto = await processor.Process(selectionResult, converter);

            // Processed values are written to all items before the picked item is inspected below.
            SetItemsValues(dto.Icons);

            // UserSelection indexes _items directly, so an out-of-range value throws here.
            var item = _items[dto.UserSelection];

            if (item.IsWin)
            {
                await PlayWinAnimation(dto.UserSelection);

                await PlayCavemanWinAnimation();
                // The loop state is set without awaiting, so it keeps playing while the other
                // items dim.
                PlayCavemanCycleAnimation("win_loop");
            }
            else
            {
                await PlayLoseAnimation(dto.UserSelection);

                await PlayCavemanLoseAnimation();
                PlayCavemanCycleAnimation("lose_loop");
            }

            ChangeTotalWinText(dto.TotalWin);
            // For example, with four icons and selection 2, the indexes returned are 0, 1 and 3.
            var indicesArr = GetUnselectedIndexes(dto.Icons, dto.UserSelection);

            await PlayDimAnimation(indicesArr);

            // Only a winning pick waits on the timer and then plays the stone icon.
            if (item.IsWin)
            {
                await WaitOneSecond();
                await PlayStoneIconAnimation();
            }

            return dto;
        }

        public override Task OnRestore(DtoBase dto)
        {
            // A null dto leaves the total win text unchanged.
            return TaskUtils.Run(() =>
            {
                if (dto != null)
                {
                    var miniGame255Dto = (MiniGame255Dto)dto;

                    ChangeTotalWinText(miniGame255Dto.TotalWin);
                }
            });
        }

        private async Task PlayWinAnimation(int itemIndex)
        {
            var item = _items[itemIndex];

            var text = item.Item.ById<SceneObject>("txt_win");
            text.ChangeText(item.Value);
            await item.Item.ToStateAsync("win");
        }

        private async Task PlayCavemanWinAnimation()
        {
            PlaySound(_soundWin);
            await _caveMan.ToStateAsync("win");
        }

        private async Task PlayCavemanLoseAnimation()
        {
            PlaySound(_soundLose);
            await _caveMan.ToStateAsync("lose");
        }

        private void PlayCavemanCycleAnimation(string stateName)
        {
            _caveMan.ToState(stateName);
        }

        private async Task PlayStoneIconAnimation()
        {
            await _stoneIcon.ToStateAsync("play");
        }

        private async Task PlayLoseAnimation(int itemIndex)
        {
            var item = _items[itemIndex];
            await item.Item.ToStateAsync("lose");
        }

        /// <summary>
        /// Starts every dim animation at once and completes when all have ended. Winning items
        /// first get their value copied into their dim text.
        /// </summary>
        private Task PlayDimAnimation(int[] itemIndexArr)
        {
            List<Task> dimAnimations = new List<Task>();

            foreach (var itemIndex in itemIndexArr)
            {
                var item = _items[itemIndex];

                Task dimAnimationTask;

                if (item.IsWin)
                {
                    SceneObject textObj = item.Item.ById<SceneObject>("txt_win_dim");
                    textObj.ChangeText(item.Value);

                    dimAnimationTask = item.Item.ToStateAsync("dim_win");
                }
                else
                {
                    dimAnimationTask = item.Item.ToStateAsync("dim_lose");
                }

                dimAnimations.Add(dimAnimationTask);
            }

            return Task.WhenAll(dimAnimations);
        }

        private Task WaitOneSecond()
        {
            // Switching to "off" first lets the "timer" state replay on each call. The wait lasts
            // as long as that scene state does.
            _timer.ToState("off");
            return _timer.ToStateAsync("timer");
        }

        public Task HideRound()
        {
            return Scene.ToStateAsync("transitions");
        }

        private void PlaySound(SceneObject songObj)
        {
            if (songObj != null)
            {
                // Going to "default" before "play" restarts the sound even if it is already
                // playing. Null sound objects are skipped.
                songObj.ToState("default");
                songObj.ToState("play");
            }
        }

        private void SetItemsValues(int[] values)
        {
            // The loop follows the length of values. A longer array throws, and a shorter one
            // leaves the remaining items unchanged.
            for (int i = 0; i < values.Count(); i++)
            {
                _items[i].SetValue(values[i]);
            }
        }

        public void ChangeTotalWinText(long value)
        {
            _totalWin.ChangeText(value);
        }


        /// <summary>
        /// Only the length of icons matters. The result lists every index except the selected one,
        /// in ascending order.
        /// </summary>
        private int[] GetUnselectedIndexes(int[] icons, int selectedIndex)
        {
            var indexes = icons.Select((s, i) => new { i, s }).
                Where(t => t.i != selectedIndex).
                Select(t => t.i);
            return indexes.ToArray();
        }
    }
}
