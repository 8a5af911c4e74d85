/*
 * Runs a pick-style bonus round. Item buttons are wired into a Selection, and WaitForResult loops:
 * it awaits a tap, sends it to a Processor, and animates the FireworksPickDto that comes back.
 * Picks count down. A big-win pick adds LevelAmount picks and, at zero, reopens the unpicked
 * buttons. A coin pick plays a renderer sequence, and a coin pick that leaves zero picks reveals
 * the rest of the board and ends the loop. OnInitialize gathers scene objects. Init resets
 * per-round state and must precede SetPicks and WaitForResult. Restore paints a saved pick history
 * back onto the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame262.Rounds
{
    internal class Fireworks : SceneBase
    {
        protected override string ScenePath => "bonus/round/scene.object";
        private const string ItemPrefix = "item_";
        /// <summary>
        /// Picks left. It is decremented before each pick is processed and raised by LevelAmount on
        /// a big win.
        /// </summary>
        private int _picks;
        /// <summary>
        /// Loop flag for WaitForResult. Only a coin pick that leaves zero picks clears it.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Board indices already picked, in pick order. They are used to exclude buttons when a
        /// selection is rebuilt and to skip items in the final reveal.
        /// </summary>
        private List<int> _selectedItems;
        /// <summary>
        /// One wrapper per renderer whose render cycle has been started, so a later coin pick on
        /// the same renderer waits for that cycle instead of starting another.
        /// </summary>
        private List<RendererCallbackWrapper> _activeRenderers;
        private SelectionItem[] _buttons;
        private Selection _selection;
        private SceneObject[] _sequences;
        private SceneObject[] _texts;
        private RenderTargetSceneObject[] _renderers;
        private SceneObject[] _winSounds;
        private TextSceneObject _totalWinText;
        private TextSceneObject _picksLeftText;
        private SceneObject _bgSound;
        private SceneObject _extraPickSound;

        protected override void OnInitialize()
        {
            // Only buttons whose id starts with item_ take part. The reveal loop indexes this
            // array by the number parsed from an id.
            _buttons = Scene.ById("items")
                .FindByType<AbstractButton>()
                .Where(b => b.Id.String.StartsWith(ItemPrefix))
                .Select(b => new SelectionItem(b)).ToArray();

            // Sequences and texts are indexed by the board number from GetItemIndex.
            _sequences = Scene.ById("fireworks").Select<SceneObject>("item_seq_{0}", 20).ToArray();
            _texts = Scene.ById("texts").Select<SceneObject>("item_text_{0}", 20).ToArray();

            // Skip(1) drops the first of seven matches, leaving six renderers and six win sounds
            // addressed by GetCurrentRenderIndex.
            _renderers = Scene.Select<RenderTargetSceneObject>("renderSeq{0}", 7).Skip(1).ToArray();
            _winSounds = Scene.Select<SceneObject>("win_sound_{0}", 7).Skip(1).ToArray();

            _totalWinText = Scene.ById<TextSceneObject>("total_win_text");
            _picksLeftText = Scene.ById<TextSceneObject>("pick_left_text");

            _bgSound = Scene.ById<SceneObject>("bg_sound");
            _extraPickSound = Scene.ById<SceneObject>("extra_pick_sound");
        }

        protected override void Init()
        {
            _isActive = true;
            // A fresh Selection over every item button is built on each Init.
            _selection = new Selection(_buttons.Select(t => t.Item));

            _selectedItems = new List<int>();
            _activeRenderers = new List<RendererCallbackWrapper>(_renderers.Length);

            _picksLeftText.ChangeText(0);
            _totalWinText.ChangeText(0);
        }

        public void SetPicks(int picks)
        {
            _picks = picks;
            _picksLeftText.ChangeText(_picks);
        }

        public void ChangeBgSoundState(bool isOn)
        {
            _bgSound.ToState(isOn ? "on" : "off");
        }

        public async Task WaitForResult(Processor processor)
        {
            var converter = new FireworksPickConverter();

            while (_isActive)
            {
                var selection = await _selection.SelectionResult();
                var itemId = selection.SelectedObject.Id.String;
                var index = GetItemIndex(itemId);
                selection.SelectedIndex = index;

                // When the count reaches zero or below, the selection is unsubscribed before the
                // server call, so no further taps are taken.
                if (--_picks <= 0)
                {
                    _selection.Unsubscribe();
                }

                // The processor receives the selection, with SelectedIndex already set to the
                // board index, and converts the reply through the converter.
                var pick = await processor.Process<FireworksPickDto>(selection, converter);
                _selectedItems.Add(index);
                _picksLeftText.ChangeText(_picks);
                _texts[index].FindByType<TextSceneObject>().ChangeText(pick.LevelAmount.ToString());

                // Example: picks 1 drops to 0, then a big win with LevelAmount 3 rebuilds the
                // selection and sets picks to 3, so the loop goes on.
                if (pick.IsBigWin)
                {
                    // Setting off before play lets the sound restart if it is still playing.
                    _extraPickSound.ToState("off");
                    _extraPickSound.ToState("play");
                    _texts[index].ToState("extra_win");
                    await selection.SelectedObject.ToStateAsync("win");

                    if (_picks == 0)
                    {
                        // The old selection was unsubscribed at zero, so a new one is built from
                        // the buttons not yet picked, and those are made touchable.
                        _selection = new Selection(_buttons.Where(b => !_selectedItems.Contains(GetItemIndex(b.Item.Id.String))).Select(t => t.Item));

                        foreach (var obj in _selection.Unselected)
                        {
                            obj.IsTouchable = true;
                        }
                    }

                    _picks += (int)pick.LevelAmount;
                    _picksLeftText.ChangeText(_picks);
                }
                else
                {
                    // The renderer comes from the last digit of the id. For item_14, the digit is
                    // 4, giving renderer index 3 and board index 14.
                    var currentRenderIndex = GetCurrentRenderIndex(itemId);
                    var currentRender = _renderers[currentRenderIndex];
                    _winSounds[currentRenderIndex].ToState("off");
                    _winSounds[currentRenderIndex].ToState("play");
                    _texts[index].ToState("coins_win");
                    await selection.SelectedObject.ToStateAsync("win");

                    // An existing wrapper means this renderer's cycle is already running, so the
                    // pick waits for that cycle's next end. Otherwise a new wrapper starts the
                    // cycle.
                    var renderer =
                        _activeRenderers.FirstOrDefault(r => r.RendererToWrap == currentRender);
                    if (renderer != null)
                    {
                        await renderer.WaitForCycleFinished();
                    }
                    else
                    {
                        _activeRenderers.Add(new RendererCallbackWrapper(currentRender));
                    }

                    // Only a coin pick ends the round at zero. A big win at zero goes on with the
                    // added picks.
                    if (_picks == 0)
                    {
                        _isActive = false;
                    }
                }

                _sequences[index].ToState("play");
                _totalWinText.ChangeText(pick.TotalWin);

                if (!_isActive)
                {
                    // The reveal fills every unpicked slot with its icon value and dims its text
                    // and button. A zIcons entry of 0 picks the extra-win dimmed look.
                    var textObjects = _texts.Select(t => t.FindByType<TextSceneObject>()).ToArray();
                    for (var i = 0; i < pick.Icons.Length; i++)
                    {
                        if (_selectedItems.Contains(i))
                        {
                            continue;
                        }

                        var isBigWin = pick.zIcons[i] == 0;
                        textObjects[i].ChangeText(pick.Icons[i].ToString());
                        _texts[i].ToState(isBigWin ? "extra_dimmed" : "coins_dimmed");
                        _buttons[i].Item.ToState("dimmed");
                    }

                    // A 4000 ms pause lets the reveal be seen before the loop condition ends the
                    // method.
                    await Scene.WaitAsync(4000);
                }
            }
        }

        private static int GetItemIndex(string itemId)
        {
            // The number after the first underscore: item_7 gives 7. int.Parse throws if that part
            // is not numeric.
            return int.Parse(itemId.Split('_')[1]);
        }

        private static int GetCurrentRenderIndex(string itemId)
        {
            // Only the final character is read: item_12 gives 2 - 1 = 1.
            return int.Parse(itemId[itemId.Length - 1].ToString()) - 1;
        }

        /// <summary>
        /// Turns the end of a renderer's "render" state enter action into an awaitable signal.
        /// </summary>
        private class RendererCallbackWrapper
        {
            private const string RenderStateName = "render";
            public RenderTargetSceneObject RendererToWrap { get; private set; }
            private event Action CycleFinished;

            public RendererCallbackWrapper(RenderTargetSceneObject rendererToWrap)
            {
                RendererToWrap = rendererToWrap;
                // The code descends twice through each object's first component to reach the
                // object whose state machine holds the render state. It posts the event that
                // enters that state, then hooks the enter action's Done.
                var child = GetChild(GetChild(RendererToWrap));
                child.StateMachine.PostEvent(new ParamEvent<FastString>(RenderStateName));
                child.StateMachine.FindStateById(RenderStateName).EnterAction.Done +=
                    EnterActionOnDone;
            }

            /// <summary>
            /// Raised on every completion of the enter action, so waiters are released once per
            /// cycle.
            /// </summary>
            private void EnterActionOnDone()
            {
                if (CycleFinished != null)
                {
                    CycleFinished();
                }
            }

            private static SceneObject GetChild(ComplexGameComponent obj)
            {
                return (SceneObject) obj.Components.All[0];
            }

            public async Task WaitForCycleFinished()
            {
                // Subscribes for one CycleFinished and unsubscribes through the two handlers
                // passed to TaskUtils.FromEvent.
                await TaskUtils.FromEvent(s => CycleFinished += s, s => CycleFinished -= s);
            }
        }

        /// <summary>
        /// As async void, Restore cannot be awaited by its caller and returns at its first await.
        /// Each history entry's Selection is taken as a board index, in pick order.
        /// </summary>
        public async void Restore(FireworksPickDto[] history)
        {
            _selectedItems = history.Select(p => p.Selection).ToList();
            var areBigWins = history.Select(p => p.IsBigWin).ToArray();
            var amounts = history.Select(p => p.LevelAmount).ToArray();

            // An empty history leaves the scene as Init set it, with the Selection built over
            // every button.
            if (history.Length != 0)
            {
                _totalWinText.ChangeText(history.Last().TotalWin);
                // The selection covers only the unpicked buttons, so restored picks cannot be
                // tapped again.
                _selection = new Selection(_buttons.Where(b => !_selectedItems.Contains(GetItemIndex(b.Item.Id.String))).Select(t => t.Item));
                var count = _selectedItems.Count;
                for (var index = 0; index < count; index++)
                {
                    var itemIndex = _selectedItems[index];
                    var button = _buttons[itemIndex].Item;
                    var text = _texts[itemIndex];
                    text.FindByType<TextSceneObject>().ChangeText(amounts[index].ToString());
                    // Only the last button's win animation is awaited. The earlier ones switch at
                    // once, so the text pass starts after the final animation.
                    if (index == _selectedItems.Count - 1)
                    {
                        await button.ToStateAsync("win");
                    }
                    else
                    {
                        button.ToState("win");
                    }
                }

                for (var i = 0; i < count; i++)
                {
                    var itemIndex = _selectedItems[i];
                    var text = _texts[itemIndex];
                    if (i < amounts.Length)
                    {
                        text.FindByType<TextSceneObject>().ChangeText(amounts[i].ToString());
                    }

                    if (i == _selectedItems.Count - 1)
                    {
                        // The same last-item await applies to the texts, with each text state
                        // chosen by that pick's IsBigWin.
                        await text.ToStateAsync(areBigWins[i] ? "extra_win" : "coins_win");
                    }
                    else
                    {
                        text.ToState(areBigWins[i] ? "extra_win" : "coins_win");
                    }
                }

                // Starts one render cycle per distinct renderer and plays each picked sequence.
                // Unlike WaitForResult, it does not wait for a cycle that is already running.
                for (var index = 0; index < count; index++)
                {
                    var itemIndex = _selectedItems[index];
                    var button = _buttons[itemIndex].Item;
                    var renderIndex = GetCurrentRenderIndex(button.Id.String);
                    var currentRender = _renderers[renderIndex];

                    var renderer = _activeRenderers.FirstOrDefault(r => r.RendererToWrap == currentRender);
                    if (renderer == null)
                    {
                        _activeRenderers.Add(new RendererCallbackWrapper(currentRender));
                    }
                    _sequences[itemIndex].ToState("play");
                }
            }
        }
    }
}
