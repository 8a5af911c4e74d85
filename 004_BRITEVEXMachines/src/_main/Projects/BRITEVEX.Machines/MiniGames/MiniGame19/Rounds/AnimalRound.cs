/*
 * Runs one pick round of the bonus: it loads the scene for its round number, collects the scene's
 * buttons in id order, waits for the player to pick one, blocks further touches, and hands the
 * pick to a processor to get a result. The caller then plays the pick animations and the ending
 * dims from that result. _selection is created in Init, so WaitForResult depends on Init having
 * run first. Background sound is switched on in Init and again during the pick, and is stopped
 * only at the end of the ending sequence.
 */
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.MiniGames.Infra;
using static NewMinigameEngine.Helpers.SceneExtensions;
using static Evtero.Ext.ActionHelpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame19.Rounds
{
    internal class AnimalRound : SceneBase
    {
        /// <summary>
        /// {0} is filled with Index, so round 2 loads "bonus/round2/scene.object".
        /// </summary>
        private const string ScenePathPattern = "bonus/round{0}/scene.object";

        public readonly int Index;

        private Button[] _items;
        private Selection _selection;
        private SceneObject _takePhoto;

        private SceneObject _soundItem;
        private SceneObject _soundBg;

        #region Base overrides

        protected override string ScenePath => string.Format(ScenePathPattern, Index);

        #endregion

        public AnimalRound(int index)
        {
            Index = index;
        }

        protected override void OnInitialize()
        {
            // Sorting by the id string makes array positions line up with dto.Selection and
            // dto.Icons; the order is by string, so "b10" comes before "b2".
            _items = Scene.FindByType<Button>().OrderBy(b => b.Id.String).ToArray();

            _takePhoto = ById(Scene, "take_photo");

            _soundItem = ById(Scene, "sound_item");
            _soundBg = ById(Scene, "sound_bg");
        }

        protected override void Init()
        {
            ToggleBgSound(true);

            _selection = new Selection(_items);
        }

        public async Task<PickDto> WaitForResult(Processor processor)
        {
            var pickConverter = new PickConverter();
            var selectionResult = await _selection.SelectionResult();

            // Touches are blocked right after the pick, so no second pick can happen while the
            // processor is still working.
            BlockItems();

            var dto = await processor.Process(selectionResult, pickConverter);
            return dto;
        }

        public async Task ProcessPickSequence(PickDto dto)
        {
            ToggleBgSound(true);

            _items.ChangeText(dto.Icons);
            _soundItem.ToState(dto.IsWin ? "win" : "lose");

            // The selected button's animation finishes before the round 1 squirrel starts.
            await _items[dto.Selection].ToStateAsync(dto.IsWin ? "win" : "lose");

            if (Index == 1)
            {
                var squirrel = ById(Scene, "squirrel");
                squirrel.ChangeText(dto.LevelAmount);
                // The state name embeds the pick, so a win on button 2 plays "fly2".
                await squirrel.ToStateAsync(dto.IsWin ? $"fly{dto.Selection}" : "fly_lose");
            }
        }

        public async Task ProcessEndingSequence(PickDto dto)
        {
            var i = 0;
            while (i < _items.Length)
            {
                // The picked button keeps its win or lose state and is skipped.
                if (i == dto.Selection)
                {
                    i++;
                    continue;
                }

                // A positive icon value dims the button as a win.
                var anim = dto.Icons[i] > 0 ? "dim_win" : "dim_lose";
                // Only the last button's animation is awaited; the others start without waiting.
                // If the pick is the last button, nothing in the loop is awaited.
                if (i >= _items.Length - 1)
                    await _items[i].ToStateAsync(anim);
                else
                    _items[i].ToState(anim);

                i++;
            }

            if (dto.IsWin)
            {
                // The photo prompt is moved onto the winning button before it is shown.
                _takePhoto.Model.Position = _items[dto.Selection].Model.Position;
                _takePhoto.ToState("show");
            }

            await Scene.WaitAsync(3000);
            ToggleBgSound(false);
        }

        public void BlockItems()
        {
            foreach (var b in _items)
                b.IsTouchable = false;
        }

        void ToggleBgSound(bool isOn)
        {
            _soundBg.ToState(isOn ? "default" : "stop");
        }
    }
}
