/*
 * Runs one selection round of MiniGame21. OnInitialize resolves the item buttons, the container
 * and the sound objects from the scene. WaitForResult waits for a pick, passes it through the
 * processor with a MiniGame21Converter, writes the returned icon values onto the items, and plays
 * the chosen item's win or lose animation. After a one-second pause it dims every other item.
 * OnRestore replays the same reveal from a Restore21Dto, with touches disabled instead of waiting
 * for input. The item count must be set through Init(roundId, itemsCount) before OnInitialize
 * runs, and the other methods rely on fields that only OnInitialize fills.
 */
using System.Collections.Generic;
using System.Linq;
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

// ReSharper disable once CheckNamespace

namespace BRITEVEX.Machines.MiniGames.MiniGame21.Rounds
{
    internal class SubRound : BaseRound
    {
        private string _roundId;
        private int _itemsCount;

        private HouseSelectionItem[] _items;
        private SceneObject _itemsContainer;
        private SceneObject _clickSound;
        private SceneObject _knockSound;
        private SceneObject _winSound;
        private SceneObject _loseSound;

        public SubRound()
        {
        }

        /// <summary>
        /// Hands the path to the base round and stores the id and count through the public Init
        /// overload.
        /// </summary>
        public SubRound(string path, int itemsCount, string roundId)
            : base(path)
        {
            Init(roundId, itemsCount);
        }

        /// <summary>
        /// Lets an instance made with the parameterless constructor get its id and count; it must
        /// run before OnInitialize, which reads _itemsCount.
        /// </summary>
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
            // Each matched button is wrapped in a HouseSelectionItem, and its array position is
            // the index that UserSelection and Icons later refer to.
            _items = Scene.Select<AbstractButton>(ResourcesConstants.SubRounds_Items_Pattern, _itemsCount).Select(
                btn => new HouseSelectionItem(btn)).ToArray();
            _itemsContainer = Scene.ById("houses");
            _clickSound = Scene.ById("click_sound");
            _knockSound = Scene.ById("down_sound");
            _winSound = Scene.ById("win_sound");
            _loseSound = Scene.ById("lose_sound");
        }

        protected override void Init()
        {
        }

        public override async Task<object> WaitForResult(Infra.Processor processor)
        {
            // The selection is built over the wrapped buttons and is unsubscribed once its first
            // result arrives.
            var selection = new Selection(_items.Select(b => b.Item));
            var sel = new MiniGame21Converter();

            var selectionResult = await selection.SelectionResult();
            selection.Unsubscribe();
            PlaySound(_knockSound);
            // The returned UserSelection indexes _items, so it must lie between 0 and _itemsCount
            // - 1.
            var dtoBase = await processor.Process(selectionResult, sel);
            // Values are placed on the items before the win or lose reveal runs.
            SetItemsText(dtoBase.Icons);

            var item = _items[dtoBase.UserSelection];

            PlaySound(_clickSound);
            if (item.IsWin)
            {
                await PlayWinAnimation(dtoBase.UserSelection);
            }
            else
            {
                await PlayLoseAnimation(dtoBase.UserSelection);
            }
            // With 4 icons and selection 2, this gives [0, 1, 3] for dimming.
            var unselectedIndexes = GetUnselectedIndexes(dtoBase.Icons, dtoBase.UserSelection);
            await Scene.WaitAsync(1000);
            await PlayDimAnimation(unselectedIndexes);


            return dtoBase;
        }

        public override async Task OnRestore(DtoBase dto)
        {
            // This is a hard cast, so any other DtoBase type throws an InvalidCastException here.
            var restoreDto = (Restore21Dto) dto;
            // Restore waits for no pick, so every item is made untouchable before the replay.
            MakeAllItemsUntachable();
            var selectedItem = _items[restoreDto.UserSelection];
            SetItemsText(dto.Icons);
            PlaySound(_clickSound);

            if (selectedItem.IsWin)
            {
                await PlayWinAnimation(restoreDto.UserSelection);
            }
            else
            {
                await PlayLoseAnimation(restoreDto.UserSelection);
            }
            var unselectedIndexes = GetUnselectedIndexes(dto.Icons, restoreDto.UserSelection);
            await Scene.WaitAsync(1000);
            await PlayDimAnimation(unselectedIndexes);
        }

        public async Task PlayWinAnimation(int itemIndex)
        {
            var houseSelectionItem = _items[itemIndex];
            PlaySound(_winSound);
            await houseSelectionItem.PlayWinAnimationAsync();
        }

        public async Task PlayLoseAnimation(int itemIndex)
        {
            var houseSelectionItem = _items[itemIndex];
            PlaySound(_loseSound);
            await houseSelectionItem.PlayLoseAnimationAsync();
        }

        /// <summary>
        /// All dim animations start at once and the returned task completes when every one has
        /// finished; an empty array gives an already completed task.
        /// </summary>
        public Task PlayDimAnimation(int[] itemIndexArr)
        {
            var tasks = new List<Task>();

            foreach (var index in itemIndexArr)
            {
                var houseSelectionItem = _items[index];
                Task tsk;
                if (houseSelectionItem.IsWin)
                {
                    tsk = houseSelectionItem.PlayDimWinAnimationAsync();
                }
                else
                {
                    tsk = houseSelectionItem.PlayDimLoseAnimationAsync();
                }

                tasks.Add(tsk);
            }

            return Task.WhenAll(tasks);
        }

        public void HideRound()
        {
            _itemsContainer.ToState("hide_game");
        }

        /// <summary>
        /// Each call moves the object through "default" and then "play".
        /// </summary>
        private void PlaySound(SceneObject songObj)
        {
            songObj.ToState("default");
            songObj.ToState("play");
        }

        /// <summary>
        /// The loop length follows values, not _items: extra values throw IndexOutOfRangeException,
        /// and fewer values leave the remaining items unchanged.
        /// </summary>
        private void SetItemsText(int[] values)
        {
            for (var i = 0; i < values.Count(); ++i)
            {
                _items[i].SetValue(values[i]);
            }
        }

        /// <summary>
        /// Only the length of icons matters here; the icon values themselves are ignored and every
        /// index except selectedIndex is returned in order.
        /// </summary>
        private int[] GetUnselectedIndexes(int[] icons, int selectedIndex)
        {
            IEnumerable<int> values = icons.Select((s, i) => new {s, i}).Where(t => t.i != selectedIndex)
                .Select(t => t.i);
            return values.ToArray();
        }

        protected void MakeAllItemsUntachable()
        {
            foreach (var houseSelectionItem in _items)
            {
                houseSelectionItem.Item.IsTouchable = false;
            }
        }
    }
}
