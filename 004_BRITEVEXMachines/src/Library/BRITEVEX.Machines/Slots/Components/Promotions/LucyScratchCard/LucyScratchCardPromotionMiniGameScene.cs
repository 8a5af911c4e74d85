/*
 * Drives the visuals of a nine-cell scratch-card popup: it gathers scene nodes, switches the cell
 * buttons between enabled and disabled, and plays state-change sequences for a single reveal, for
 * a batch of earlier reveals and for the final win. OnShow registers the scene with the miniGame
 * attached through WithMiniGame and then starts it. ShowResult, ShowRestore and ShowWin are public
 * and return the task from the scene object's action sequence. The cell buttons are kept in two
 * parallel orders: _items, indexed 0 to 8, and _allButtons, which has the scratch-all button in
 * front, so an item index is always one less than its button index. _restoreIndexes is shared by
 * ShowRestore and the hook on the popup's "show" state, so restored cells are skipped whenever the
 * buttons are re-enabled.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Evtero.Actions;
	using Evtero.Actions.Interval;
	using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
	using Evtero.Content;
	using Evtero.Events;
	using Evtero.Ext;
	using Evtero.Ext.Actions;
	using Evtero.Ext.Utils;
	using Evtero.Fsm;
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.Widgets;
	using NewMinigameEngine.Selections;
	using SYDENOR.Common.UI;

    /// <summary>
    /// Scratch-card popup bound to the scene file named in the attribute; it closes with a
    /// LucyScratchCardPromotionMiniGameResult through Clouse. Besides the methods that build
    /// sequences, it has one small public method per node state, which sends that state's id as a
    /// string event to the node's state machine.
    /// </summary>
    [SceneResource("MachinePromotions/LucyScratchCard/miniGame/scene.object", ScreenConstructor.Scene)]
    public class LucyScratchCardPromotionMiniGameScene : PopupV3<LucyScratchCardPromotionMiniGameResult>, ILucyScratchCardPromotionMiniGameScene
    {
        /// <summary>
        /// One bundle per cell, built once in the constructor; index i holds the i-th sorted item
        /// button with its coin_win and coin_dimmed children and the ritem_i node, so the sequences
        /// can reach all of a cell's parts from one item index.
        /// </summary>
        private readonly ButtonItem[] _items;
        /// <summary>
        /// Order used by Touchable and Selection: index 0 is the scratch-all button and the item
        /// buttons follow, so _allButtons[i] is the button of _items[i - 1].
        /// </summary>
        private readonly List<ButtonNode> _allButtons;
        /// <summary>
        /// Set by WithMiniGame; OnShow dereferences it, so WithMiniGame has to be called before the
        /// popup is shown.
        /// </summary>
        private LucyScratchCardPromotionMiniGame _minigame;

        /// <summary>
        /// Root of the popup content. Most other nodes are looked up under it in
        /// InitializeComponents, and its "show" state is watched both by the constructor hook and
        /// by the last step of ShowRestore.
        /// </summary>
        public ControlNode _popup_states;
        public ControlNode _shimmer;
        public ControlNode _stars;
        public ControlNode _lucy;
        public ButtonNode _scratch_all_button;
        public ButtonNode _item_0;
        public ButtonNode _item_1;
        public ButtonNode _item_2;
        public ButtonNode _item_3;
        public ButtonNode _item_4;
        public ButtonNode _item_5;
        public ButtonNode _item_6;
        public ButtonNode _item_7;
        public ButtonNode _item_8;
        /// <summary>
        /// Container of the ritem_0 to ritem_8 nodes, which _items holds as RTarget.
        /// </summary>
        public ContainerNode _itemsRT;
        /// <summary>
        /// Parent of _win_state; InitializeComponents searches for win_state inside this node.
        /// </summary>
        public RenderTargetNode _winAnim;
        public ControlNode _big_win;
        public ControlNode _win_sound;
        public ControlNode _reveal_sound;
        public ControlNode _ritem_0;
        public ControlNode _ritem_1;
        public ControlNode _ritem_2;
        public ControlNode _ritem_3;
        public ControlNode _ritem_4;
        public ControlNode _ritem_5;
        public ControlNode _ritem_6;
        public ControlNode _ritem_7;
        public ControlNode _ritem_8;
        /// <summary>
        /// Every sequence sets this node to default just before win or win_all, so each request is
        /// a change from default and not a repeat of a state it may already hold.
        /// </summary>
        public ControlNode _win_state;
        public ControlNode _item_0coin_win;
        public ControlNode _item_1coin_win;
        public ControlNode _item_2coin_win;
        public ControlNode _item_3coin_win;
        public ControlNode _item_4coin_win;
        public ControlNode _item_5coin_win;
        public ControlNode _item_6coin_win;
        public ControlNode _item_7coin_win;
        public ControlNode _item_8coin_win;
        /// <summary>
        /// coin_win child of _big_win. ShowWin sets it to item_{winResult}, and the helpers below
        /// name item_0 to item_6.
        /// </summary>
        public ControlNode _big_wincoin_win;
        public ControlNode _item_0coin_dimmed;
        public ControlNode _item_1coin_dimmed;
        public ControlNode _item_2coin_dimmed;
        public ControlNode _item_3coin_dimmed;
        public ControlNode _item_4coin_dimmed;
        public ControlNode _item_5coin_dimmed;
        public ControlNode _item_6coin_dimmed;
        public ControlNode _item_7coin_dimmed;
        public ControlNode _item_8coin_dimmed;
        /// <summary>
        /// Built from _allButtons after the scratch-all button is inserted, so it gets the same
        /// order: scratch-all first, then the item buttons.
        /// </summary>
        public Selection Selection { get; private set; }
        /// <summary>
        /// Item indexes (item numbers, not button indexes) from the latest ShowRestore. It starts
        /// empty, so before any restore the "show" hook enables every button.
        /// </summary>
        private List<int> _restoreIndexes = Enumerable.Empty<int>().ToList();

        /// <summary>
        /// Reads _itemsRT, _scratch_all_button and _popup_states before anything in this body
        /// assigns them; InitializeComponents is the only code here that assigns them, so they must
        /// already be set when this body runs.
        /// </summary>
        public LucyScratchCardPromotionMiniGameScene(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Collects every button whose id contains "item_" and sorts the ids as strings. With
            // the single-digit ids item_0 to item_8, string order equals numeric order, which the
            // ritem_{index} pairing below relies on.
            _allButtons = rootNode.FindByType<ButtonNode>().Where(x => x.Id.Contains("item_")).OrderBy(x => x.Id).ToList();
            // ToArray runs the projection right away, before the scratch-all button is inserted,
            // so the lambda's index is the item number and the third sorted button pairs with
            // ritem_2.
            _items = _allButtons.Select((button, index) => new ButtonItem
            {
                Button = button,
                Win = button.FindById<ControlNode>("coin_win"),
                Dim = button.FindById<ControlNode>("coin_dimmed"),
                RTarget = _itemsRT.FindById<ControlNode>($"ritem_{index}")
            }).ToArray();

            // Inserting at 0 shifts every item button up one place in _allButtons, which is why
            // Touchable compares the exclusions with i - 1.
            _allButtons.Insert(0, _scratch_all_button);

            Selection = new Selection(_allButtons);
            // The lambda reads _restoreIndexes each time the enter action of "show" finishes, so a
            // list stored later by ShowRestore is used. Cells in that list are skipped and keep
            // the disabled flag set earlier.
            _popup_states.StateMachine.FindStateById("show").EnterAction.Done += () => Touchable(true, _restoreIndexes);
            // Every button starts disabled until the "show" enter action finishes or ShowRestore
            // enables them.
            Touchable(false);
        }

        /// <summary>
        /// Sets Disabled to the opposite of isTouchable on each button in _allButtons, except
        /// buttons whose item index is in indexesToExclude; those are not touched at all. Example:
        /// Touchable(true, [2, 5]) enables the scratch-all button and the items, but leaves
        /// _allButtons[3] and _allButtons[6] (item 2 and item 5) as they were. A null list excludes
        /// nothing.
        /// </summary>
        public void Touchable(bool isTouchable, List<int> indexesToExclude = null)
        {
            for (int i = 0; i < _allButtons.Count; i++)
            {
                // i - 1 turns a button index back into an item index. The scratch-all button at i
                // = 0 maps to -1, so it is excluded only if the list holds -1.
                if (indexesToExclude != null && indexesToExclude.Contains(i - 1))
                {
                    continue;
                }
                _allButtons[i].Disabled = !isTouchable;
            }
        }

        /// <summary>
        /// Fluent setter that returns this so it can be chained after construction.
        /// </summary>
        public LucyScratchCardPromotionMiniGameScene WithMiniGame(LucyScratchCardPromotionMiniGame minigame)
        {
            this._minigame = minigame;
            return this;
        }

        /// <summary>
        /// Registration comes before Start, so the miniGame already has this scene when Start runs.
        /// </summary>
        public override void OnShow()
        {
            this._minigame.RegisterScene(this);
            this._minigame.Start();
        }

        /// <summary>
        /// Replays cells that were revealed earlier. indexes are item numbers and results are
        /// paired with them by position; Zip stops at the shorter sequence, so extra entries in
        /// either are ignored. Example: indexes [1, 4] with results [3, 0] set item 1's coin_win to
        /// "coin_3" and item 4's to "coin_0", and then a single win_all plays for both.
        /// </summary>
        public Task ShowRestore(IEnumerable<int> indexes, IEnumerable<int> results)
        {
            // Stored before the sequence runs, so the constructor's "show" hook also skips these
            // cells if it fires later.
            _restoreIndexes = indexes.ToList();
            // Zip is lazy: the pairing, and the reading of results, happen only when the second
            // Act.Code step enumerates data, not when ShowRestore is called. Each index must lie
            // in 0 to 8 to address _items.
            var data = _restoreIndexes.Zip(results, (i, v) => new { Result = v, Button = _items[i].Button, Win = _items[i].Win, RTarget = _items[i].RTarget });

            return _sceneObject.StartSequenceAsync(
                Act.Code(() =>
                {
                    // Disables every button first, so nothing can be tapped while the restored
                    // states are applied.
                    Touchable(false);
                }),
                Act.Code(() =>
                {
                    foreach (var item in data)
                    {
                        // The same three changes that ShowResult makes for one cell, applied here
                        // directly to each restored cell inside one step.
                        item.Win.ToState($"coin_{ item.Result }");
                        item.Button.ToState("win");
                        item.RTarget.ToState("win");
                    }
                }),
                Act.ChangeState(_win_state, "default"),
                Act.ChangeStateAndWait(_win_state, "win_all"),
                Act.ChangeState(_items.Select(x => x.RTarget), "default"),
                Act.Code(() =>
                {
                    // Despite the variable's name, this holds the "show" state, the one whose
                    // enter action the constructor hooks.
                    var hiddenState = _popup_states.StateMachine.FindStateById("show");
                    // If "show" is not active, the buttons are enabled here, skipping the restored
                    // cells. If it is active, enabling is left to the constructor's hook on that
                    // state's enter action.
                    if (!_popup_states.StateMachine.GetActiveStates().Contains(hiddenState))
                    {
                        Touchable(true, _restoreIndexes);
                    }
                })
            );
        }

        /// <summary>
        /// Reveals one cell. index is the item number 0 to 8, and result picks the coin_{result}
        /// state; the helpers below name coin_0 to coin_6. Example: ShowResult(4, 2, false) sets
        /// item 4's coin_win to "coin_2", sets its button and ritem_4 to "win", sets the reveal
        /// sound to "off", waits on win_state's win, and then returns ritem_4 to "default".
        /// isBigWin only chooses "play" or "off" for the reveal sound.
        /// </summary>
        public Task ShowResult(int index, int result, bool isBigWin)
        {
            // ritem goes back to default only after the ChangeStateAndWait step on _win_state, so
            // the render target stays in win while that step runs.
            return _sceneObject.StartSequenceAsync(
                Act.ChangeState(_items[index].Win, $"coin_{result}"),
                Act.ChangeState(_items[index].Button, "win"),
                Act.ChangeState(_items[index].RTarget, "win"),
                Act.ChangeState(_reveal_sound, isBigWin ? "play" : "off"),
                Act.ChangeState(_win_state, "default"),
                Act.ChangeStateAndWait(_win_state, "win"),
                Act.ChangeState(_items[index].RTarget, "default")
            );
        }

        /// <summary>
        /// Final presentation. It first either reveals every still-hidden cell (fromScratchAll) or
        /// fills in the dimmed coins of all cells, then moves the scratch-all button to "dis" (its
        /// Disabled flag is not changed here), pauses, and plays the Lucy, shimmer, stars, big_win
        /// and sound states. isBigWin picks Lucy's "win" over "default" and the "big_win" sound
        /// over "win". winResult selects item_{winResult} on big_win's coin, and the helpers name
        /// item_0 to item_6.
        /// </summary>
        public Task ShowWin(IEnumerable<long> results, long winResult, bool isBigWin, bool fromScratchAll)
        {
            // The branch is chosen when ShowWin is called, and the chosen action is the first step
            // of the sequence. The 2000 wait separates the cell update from the win effects, and
            // the 6000 wait is the last step.
            return _sceneObject.StartSequenceAsync(
                fromScratchAll ? ShowScratchAll(results) : ShowDim(results),
                Act.ChangeState(_scratch_all_button, "dis"),
                Act.Wait(2000),
                Act.ChangeState(_lucy, isBigWin ? "win" : "default"),
                Act.ChangeState(_shimmer, "win"),
                Act.ChangeState(_stars, "win"),
                Act.ChangeState(_big_win, "win"),
                Act.ChangeState(_win_sound, isBigWin ? "big_win" : "win"),
                Act.ChangeState(_big_wincoin_win, $"item_{winResult}"),
                Act.Wait(6000)
            );
        }

        /// <summary>
        /// Builds an action that reveals, with its result, each cell whose button is in the "up"
        /// state; cells in any other state, such as already revealed ones, keep their current coin.
        /// Example: if item 0 is already "win" and results start [6, 1, ...], item 0 is skipped and
        /// item 1 gets "coin_1".
        /// </summary>
        private AbstractIntervalAction ShowScratchAll(IEnumerable<long> results)
        {
            // Zip pairs results with _items by position, so the first result belongs to item 0; if
            // there are fewer than nine results, the trailing cells are left untouched.
            var data = results.Zip(_items, (result, item) => new { Result = result, Button = item.Button, Win = item.Win, RTarget = item.RTarget });

            return new Evtero.Actions.Interval.FuncIntervalAction(
                () =>
                {
                    // data is enumerated here when the action runs, so results is read at that
                    // time, not when ShowWin is called.
                    foreach (var item in data)
                    {
                        // "up" counts as the unrevealed state; it is the same id that the
                        // Item_N_Up helpers below send.
                        var state = item.Button.StateMachine.FindStateById("up");
                        if (item.Button.StateMachine.GetActiveStates().Contains(state))
                        {
                            item.Win.ToState($"coin_{ item.Result }");
                            item.Button.ToState("win");
                            item.RTarget.ToState("win");
                        }

                    }
                    // One win_all plays for the whole batch after all cells are switched, with the
                    // same default-first step used elsewhere. This action does not return the
                    // RTargets to default.
                    _win_state.ToState("default");
                    _win_state.ToState("win_all");
                },
                true
            );
        }

        /// <summary>
        /// Builds the action for the other ShowWin path. It sets each zipped cell's coin_dimmed
        /// node to its result and moves the button with ToState("dimmed", "up"). Unlike
        /// ShowScratchAll, it acts on every zipped cell whatever its state. Example: results [3, 0,
        /// ...] set item 0's coin_dimmed to "coin_3" and item 1's to "coin_0".
        /// </summary>
        private AbstractIntervalAction ShowDim(IEnumerable<long> results)
        {
            // Only the button and its coin_dimmed node are needed, so RTarget is left out and no
            // win_state animation is requested.
            var data = results.Zip(_items, (result, item) => new { Result = result, Button = item.Button, Dim = item.Dim });

            return new Evtero.Actions.Interval.FuncIntervalAction(
                () =>
                {
                    foreach (var item in data)
                    {
                        // The dimmed coin is set even on cells that were already revealed.
                        item.Dim.ToState($"coin_{ item.Result }");
                        // ToState gets both "dimmed" and "up" here, unlike the single-state calls
                        // elsewhere.
                        item.Button.ToState("dimmed", "up");
                    }
                },
                true
            );
        }
        
        /// <summary>
        /// Closes the popup with the given result through the base class's DoClose.
        /// </summary>
        public void Clouse(LucyScratchCardPromotionMiniGameResult result)
        {
            this.DoClose(result);
        }
        
        /// <summary>
        /// Sends "show" to the popup's state machine; when that state's enter action finishes, the
        /// constructor's hook enables the buttons and skips _restoreIndexes.
        /// </summary>
        public void Popup_states_Show()
        {
            this._popup_states.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        /// <summary>
        /// Like every helper below, this goes through SendEvent with a string ParamEvent, rather
        /// than the ToState or Act.ChangeState calls the sequences use.
        /// </summary>
        public void Popup_states_Static()
        {
            this._popup_states.StateMachine.SendEvent(new ParamEvent<string>("static"));
        }

        /// <summary>
        /// ShowWin sets the same "win" state on shimmer through Act.ChangeState.
        /// </summary>
        public void Shimmer_Win()
        {
            this._shimmer.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// No sequence above moves shimmer back to default; this helper sends that event.
        /// </summary>
        public void Shimmer_Default()
        {
            this._shimmer.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        /// <summary>
        /// Same pair of states as the shimmer helpers, for the stars node, which ShowWin sets to
        /// win.
        /// </summary>
        public void Stars_Win()
        {
            this._stars.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Stars_Default()
        {
            this._stars.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        /// <summary>
        /// ShowWin chooses between this "default" and "win" for Lucy according to isBigWin.
        /// </summary>
        public void Lucy_Default()
        {
            this._lucy.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Lucy_Win()
        {
            this._lucy.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// Sends "up" to the scratch-all button's state machine; this is separate from the Disabled
        /// flag that Touchable sets.
        /// </summary>
        public void Scratch_all_button_Up()
        {
            this._scratch_all_button.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// The same "dis" state that ShowWin moves the button to.
        /// </summary>
        public void Scratch_all_button_Dis()
        {
            this._scratch_all_button.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// The item helpers send "up", "win" or "dimmed" to one button: "up" is what ShowScratchAll
        /// checks to find hidden cells, "win" is set on reveal, and "dimmed" matches ShowDim.
        /// </summary>
        public void Item_0_Up()
        {
            this._item_0.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_0_Win()
        {
            this._item_0.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_0_Dimmed()
        {
            this._item_0.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// The coin_win helpers cover coin_0 to coin_6, the same ids that ShowResult, ShowRestore
        /// and ShowScratchAll build as coin_{result}; a result outside 0 to 6 names a state that
        /// none of these helpers send.
        /// </summary>
        public void Item_0coin_win_Coin0()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_0coin_win_Coin1()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_0coin_win_Coin2()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_0coin_win_Coin3()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_0coin_win_Coin4()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_0coin_win_Coin5()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_0coin_win_Coin6()
        {
            this._item_0coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// coin_dimmed counterpart used by ShowDim, with the same seven ids.
        /// </summary>
        public void Item_0coin_dimmed_Coin0()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_0coin_dimmed_Coin1()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_0coin_dimmed_Coin2()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_0coin_dimmed_Coin3()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_0coin_dimmed_Coin4()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_0coin_dimmed_Coin5()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_0coin_dimmed_Coin6()
        {
            this._item_0coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// Among the ids item_0 to item_8, item_1 sorts second, so this button is _items[1] and
        /// _allButtons[2], and item index 1 in an exclusion list.
        /// </summary>
        public void Item_1_Up()
        {
            this._item_1.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_1_Win()
        {
            this._item_1.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_1_Dimmed()
        {
            this._item_1.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// Looked up the same way as _items[1].Win, by the id coin_win under the item_1 button.
        /// </summary>
        public void Item_1coin_win_Coin0()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_1coin_win_Coin1()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_1coin_win_Coin2()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_1coin_win_Coin3()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_1coin_win_Coin4()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_1coin_win_Coin5()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_1coin_win_Coin6()
        {
            this._item_1coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_1coin_dimmed_Coin0()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_1coin_dimmed_Coin1()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_1coin_dimmed_Coin2()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_1coin_dimmed_Coin3()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_1coin_dimmed_Coin4()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_1coin_dimmed_Coin5()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_1coin_dimmed_Coin6()
        {
            this._item_1coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_2 is _items[2] and _allButtons[3]; the same three states as the other item buttons.
        /// </summary>
        public void Item_2_Up()
        {
            this._item_2.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_2_Win()
        {
            this._item_2.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_2_Dimmed()
        {
            this._item_2.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_2; ShowResult(2, r, ...) requests coin_r on the matching node.
        /// </summary>
        public void Item_2coin_win_Coin0()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_2coin_win_Coin1()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_2coin_win_Coin2()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_2coin_win_Coin3()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_2coin_win_Coin4()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_2coin_win_Coin5()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_2coin_win_Coin6()
        {
            this._item_2coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_2coin_dimmed_Coin0()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_2coin_dimmed_Coin1()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_2coin_dimmed_Coin2()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_2coin_dimmed_Coin3()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_2coin_dimmed_Coin4()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_2coin_dimmed_Coin5()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_2coin_dimmed_Coin6()
        {
            this._item_2coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_3 is _items[3] and _allButtons[4].
        /// </summary>
        public void Item_3_Up()
        {
            this._item_3.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_3_Win()
        {
            this._item_3.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_3_Dimmed()
        {
            this._item_3.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_3, with the same coin_0 to coin_6 ids.
        /// </summary>
        public void Item_3coin_win_Coin0()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_3coin_win_Coin1()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_3coin_win_Coin2()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_3coin_win_Coin3()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_3coin_win_Coin4()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_3coin_win_Coin5()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_3coin_win_Coin6()
        {
            this._item_3coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// coin_dimmed of item_3; ShowDim sets it from the fourth entry of results.
        /// </summary>
        public void Item_3coin_dimmed_Coin0()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_3coin_dimmed_Coin1()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_3coin_dimmed_Coin2()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_3coin_dimmed_Coin3()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_3coin_dimmed_Coin4()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_3coin_dimmed_Coin5()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_3coin_dimmed_Coin6()
        {
            this._item_3coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_4 is _items[4] and _allButtons[5].
        /// </summary>
        public void Item_4_Up()
        {
            this._item_4.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_4_Win()
        {
            this._item_4.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_4_Dimmed()
        {
            this._item_4.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_4, with the same seven coin ids.
        /// </summary>
        public void Item_4coin_win_Coin0()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_4coin_win_Coin1()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_4coin_win_Coin2()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_4coin_win_Coin3()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_4coin_win_Coin4()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_4coin_win_Coin5()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_4coin_win_Coin6()
        {
            this._item_4coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_4coin_dimmed_Coin0()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_4coin_dimmed_Coin1()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_4coin_dimmed_Coin2()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_4coin_dimmed_Coin3()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_4coin_dimmed_Coin4()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_4coin_dimmed_Coin5()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_4coin_dimmed_Coin6()
        {
            this._item_4coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_5 is _items[5] and _allButtons[6]; Touchable(true, [5]) leaves it as it was.
        /// </summary>
        public void Item_5_Up()
        {
            this._item_5.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_5_Win()
        {
            this._item_5.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_5_Dimmed()
        {
            this._item_5.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_5; ShowScratchAll sets it only while the button is in "up".
        /// </summary>
        public void Item_5coin_win_Coin0()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_5coin_win_Coin1()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_5coin_win_Coin2()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_5coin_win_Coin3()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_5coin_win_Coin4()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_5coin_win_Coin5()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_5coin_win_Coin6()
        {
            this._item_5coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_5coin_dimmed_Coin0()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_5coin_dimmed_Coin1()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_5coin_dimmed_Coin2()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_5coin_dimmed_Coin3()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_5coin_dimmed_Coin4()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_5coin_dimmed_Coin5()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_5coin_dimmed_Coin6()
        {
            this._item_5coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_6 is _items[6] and _allButtons[7].
        /// </summary>
        public void Item_6_Up()
        {
            this._item_6.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_6_Win()
        {
            this._item_6.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_6_Dimmed()
        {
            this._item_6.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_6, with the same coin_0 to coin_6 ids.
        /// </summary>
        public void Item_6coin_win_Coin0()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_6coin_win_Coin1()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_6coin_win_Coin2()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_6coin_win_Coin3()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_6coin_win_Coin4()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_6coin_win_Coin5()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_6coin_win_Coin6()
        {
            this._item_6coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_6coin_dimmed_Coin0()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_6coin_dimmed_Coin1()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_6coin_dimmed_Coin2()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_6coin_dimmed_Coin3()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_6coin_dimmed_Coin4()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_6coin_dimmed_Coin5()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_6coin_dimmed_Coin6()
        {
            this._item_6coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_7 is _items[7] and _allButtons[8].
        /// </summary>
        public void Item_7_Up()
        {
            this._item_7.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_7_Win()
        {
            this._item_7.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_7_Dimmed()
        {
            this._item_7.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_7, with the same seven coin ids.
        /// </summary>
        public void Item_7coin_win_Coin0()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_7coin_win_Coin1()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_7coin_win_Coin2()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_7coin_win_Coin3()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_7coin_win_Coin4()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_7coin_win_Coin5()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_7coin_win_Coin6()
        {
            this._item_7coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        public void Item_7coin_dimmed_Coin0()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_7coin_dimmed_Coin1()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_7coin_dimmed_Coin2()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_7coin_dimmed_Coin3()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_7coin_dimmed_Coin4()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_7coin_dimmed_Coin5()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_7coin_dimmed_Coin6()
        {
            this._item_7coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// item_8 sorts last, so it is _items[8] and _allButtons[9], the final entry.
        /// </summary>
        public void Item_8_Up()
        {
            this._item_8.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Item_8_Win()
        {
            this._item_8.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Item_8_Dimmed()
        {
            this._item_8.StateMachine.SendEvent(new ParamEvent<string>("dimmed"));
        }

        /// <summary>
        /// coin_win of item_8; it takes the ninth entry of results in ShowScratchAll.
        /// </summary>
        public void Item_8coin_win_Coin0()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_8coin_win_Coin1()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_8coin_win_Coin2()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_8coin_win_Coin3()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_8coin_win_Coin4()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_8coin_win_Coin5()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_8coin_win_Coin6()
        {
            this._item_8coin_win.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// coin_dimmed of item_8; ShowDim sets it only if results has at least nine entries.
        /// </summary>
        public void Item_8coin_dimmed_Coin0()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_0"));
        }

        public void Item_8coin_dimmed_Coin1()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_1"));
        }

        public void Item_8coin_dimmed_Coin2()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_2"));
        }

        public void Item_8coin_dimmed_Coin3()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_3"));
        }

        public void Item_8coin_dimmed_Coin4()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_4"));
        }

        public void Item_8coin_dimmed_Coin5()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_5"));
        }

        public void Item_8coin_dimmed_Coin6()
        {
            this._item_8coin_dimmed.StateMachine.SendEvent(new ParamEvent<string>("coin_6"));
        }

        /// <summary>
        /// The ritem helpers switch a cell's render target between "default" and "win", the two
        /// states ShowResult sets in turn; ritem_i is _items[i].RTarget.
        /// </summary>
        public void Ritem_0_Default()
        {
            this._ritem_0.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_0_Win()
        {
            this._ritem_0.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_1_Default()
        {
            this._ritem_1.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_1_Win()
        {
            this._ritem_1.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_2_Default()
        {
            this._ritem_2.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_2_Win()
        {
            this._ritem_2.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_3_Default()
        {
            this._ritem_3.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_3_Win()
        {
            this._ritem_3.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_4_Default()
        {
            this._ritem_4.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_4_Win()
        {
            this._ritem_4.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_5_Default()
        {
            this._ritem_5.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_5_Win()
        {
            this._ritem_5.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_6_Default()
        {
            this._ritem_6.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_6_Win()
        {
            this._ritem_6.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Ritem_7_Default()
        {
            this._ritem_7.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_7_Win()
        {
            this._ritem_7.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// ritem_8 is the RTarget of the last cell, _items[8].
        /// </summary>
        public void Ritem_8_Default()
        {
            this._ritem_8.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Ritem_8_Win()
        {
            this._ritem_8.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// The sequences send default just before win or win_all; these helpers expose the three
        /// states separately.
        /// </summary>
        public void Win_state_Default()
        {
            this._win_state.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Win_state_Win()
        {
            this._win_state.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// win_all is played by ShowRestore and ShowScratchAll for several cells at once, while win
        /// follows a single ShowResult.
        /// </summary>
        public void Win_state_WinAll()
        {
            this._win_state.StateMachine.SendEvent(new ParamEvent<string>("win_all"));
        }

        /// <summary>
        /// ShowWin sets big_win to win; no sequence above sends default to it.
        /// </summary>
        public void Big_win_Default()
        {
            this._big_win.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Big_win_Win()
        {
            this._big_win.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// These seven helpers match item_{winResult} in ShowWin for winResult 0 to 6.
        /// </summary>
        public void Big_wincoin_win_Item0()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_0"));
        }

        public void Big_wincoin_win_Item1()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_1"));
        }

        public void Big_wincoin_win_Item2()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_2"));
        }

        public void Big_wincoin_win_Item3()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_3"));
        }

        public void Big_wincoin_win_Item4()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_4"));
        }

        public void Big_wincoin_win_Item5()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_5"));
        }

        public void Big_wincoin_win_Item6()
        {
            this._big_wincoin_win.StateMachine.SendEvent(new ParamEvent<string>("item_6"));
        }

        /// <summary>
        /// ShowWin picks "big_win" or "win" for this node; no sequence above sends it "off".
        /// </summary>
        public void Win_sound_Off()
        {
            this._win_sound.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        public void Win_sound_Win()
        {
            this._win_sound.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Win_sound_BigWin()
        {
            this._win_sound.StateMachine.SendEvent(new ParamEvent<string>("big_win"));
        }

        /// <summary>
        /// ShowResult sends "off" when isBigWin is false and "play" when it is true.
        /// </summary>
        public void Reveal_sound_Off()
        {
            this._reveal_sound.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        public void Reveal_sound_Play()
        {
            this._reveal_sound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        /// <summary>
        /// Looks nodes up by id from the outside in: popup_states from the scene object, most nodes
        /// under it, ritem_* under itemsRT, win_state under winAnim, and coin_win or coin_dimmed
        /// under their own button or under big_win. Each parent field is assigned before its
        /// children are searched, so the order of these lines matters. The ids coin_win and
        /// coin_dimmed repeat in every button, which is why each search is limited to one parent.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Assigned first because every later lookup starts from this node or from one found
            // under it.
            this._popup_states = this._sceneObject.FindById<ControlNode>("popup_states");
            this._shimmer = this._popup_states.FindById<ControlNode>("shimmer");
            this._stars = this._popup_states.FindById<ControlNode>("stars");
            this._lucy = this._popup_states.FindById<ControlNode>("lucy");
            this._scratch_all_button = this._popup_states.FindById<ButtonNode>("scratch_all_button");
            this._item_0 = this._popup_states.FindById<ButtonNode>("item_0");
            this._item_1 = this._popup_states.FindById<ButtonNode>("item_1");
            this._item_2 = this._popup_states.FindById<ButtonNode>("item_2");
            this._item_3 = this._popup_states.FindById<ButtonNode>("item_3");
            this._item_4 = this._popup_states.FindById<ButtonNode>("item_4");
            this._item_5 = this._popup_states.FindById<ButtonNode>("item_5");
            this._item_6 = this._popup_states.FindById<ButtonNode>("item_6");
            this._item_7 = this._popup_states.FindById<ButtonNode>("item_7");
            this._item_8 = this._popup_states.FindById<ButtonNode>("item_8");
            // Assigned before the ritem lookups; the constructor also reads it when building
            // _items.
            this._itemsRT = this._popup_states.FindById<ContainerNode>("itemsRT");
            this._winAnim = this._popup_states.FindById<RenderTargetNode>("winAnim");
            this._big_win = this._popup_states.FindById<ControlNode>("big_win");
            this._win_sound = this._popup_states.FindById<ControlNode>("win_sound");
            this._reveal_sound = this._popup_states.FindById<ControlNode>("reveal_sound");
            this._ritem_0 = this._itemsRT.FindById<ControlNode>("ritem_0");
            this._ritem_1 = this._itemsRT.FindById<ControlNode>("ritem_1");
            this._ritem_2 = this._itemsRT.FindById<ControlNode>("ritem_2");
            this._ritem_3 = this._itemsRT.FindById<ControlNode>("ritem_3");
            this._ritem_4 = this._itemsRT.FindById<ControlNode>("ritem_4");
            this._ritem_5 = this._itemsRT.FindById<ControlNode>("ritem_5");
            this._ritem_6 = this._itemsRT.FindById<ControlNode>("ritem_6");
            this._ritem_7 = this._itemsRT.FindById<ControlNode>("ritem_7");
            this._ritem_8 = this._itemsRT.FindById<ControlNode>("ritem_8");
            // win_state sits inside the winAnim render target, not directly under popup_states.
            this._win_state = this._winAnim.FindById<ControlNode>("win_state");
            this._item_0coin_win = this._item_0.FindById<ControlNode>("coin_win");
            this._item_1coin_win = this._item_1.FindById<ControlNode>("coin_win");
            this._item_2coin_win = this._item_2.FindById<ControlNode>("coin_win");
            this._item_3coin_win = this._item_3.FindById<ControlNode>("coin_win");
            this._item_4coin_win = this._item_4.FindById<ControlNode>("coin_win");
            this._item_5coin_win = this._item_5.FindById<ControlNode>("coin_win");
            this._item_6coin_win = this._item_6.FindById<ControlNode>("coin_win");
            this._item_7coin_win = this._item_7.FindById<ControlNode>("coin_win");
            this._item_8coin_win = this._item_8.FindById<ControlNode>("coin_win");
            // big_win has its own coin_win child, separate from the ones inside the item buttons.
            this._big_wincoin_win = this._big_win.FindById<ControlNode>("coin_win");
            this._item_0coin_dimmed = this._item_0.FindById<ControlNode>("coin_dimmed");
            this._item_1coin_dimmed = this._item_1.FindById<ControlNode>("coin_dimmed");
            this._item_2coin_dimmed = this._item_2.FindById<ControlNode>("coin_dimmed");
            this._item_3coin_dimmed = this._item_3.FindById<ControlNode>("coin_dimmed");
            this._item_4coin_dimmed = this._item_4.FindById<ControlNode>("coin_dimmed");
            this._item_5coin_dimmed = this._item_5.FindById<ControlNode>("coin_dimmed");
            this._item_6coin_dimmed = this._item_6.FindById<ControlNode>("coin_dimmed");
            this._item_7coin_dimmed = this._item_7.FindById<ControlNode>("coin_dimmed");
            this._item_8coin_dimmed = this._item_8.FindById<ControlNode>("coin_dimmed");

            // Base initialization runs only after every field above is assigned.
            base.InitializeComponents();
        }

        /// <summary>
        /// Groups the nodes of one cell, so the sequences can switch the button, its coin nodes and
        /// its render target together from one item index.
        /// </summary>
        private class ButtonItem
        {
            /// <summary>
            /// The same button sits one place later in _allButtons.
            /// </summary>
            public ButtonNode Button;
            /// <summary>
            /// coin_win child of the button; it takes coin_{result} on reveal.
            /// </summary>
            public ControlNode Win;
            /// <summary>
            /// coin_dimmed child; ShowDim sets it on every zipped cell.
            /// </summary>
            public ControlNode Dim;
            /// <summary>
            /// ritem_{index} under itemsRT; its index comes from the button's position in the
            /// sorted list, not from parsing the button's own id.
            /// </summary>
            public ControlNode RTarget;
        }
    }
}
