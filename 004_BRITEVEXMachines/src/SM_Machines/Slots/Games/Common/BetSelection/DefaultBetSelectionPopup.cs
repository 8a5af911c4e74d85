/*
 * Shows a row of bet-range buttons and closes with the index of the button the player taps. Each
 * button carries a minimum total bet as its label and is either active or dimmed. StartAnimation
 * fills the labels and button states from the data and plays the root show state. Touch handlers
 * are attached only after that show state completes. A tap records the index, removes every
 * handler, plays the click sound, dims the other buttons and runs the optional end animation,
 * after which DoClose returns SelectedIndex. One ActionActivator runs the show sequence and then
 * the click sequence.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Actions;
    using Actions.Builders;
    using AnimationActions.StateMachine;
    using global::BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions;
    using global::BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using Contracts.BetRanges;
    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Content;
    using Evtero.Events;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Fsm;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using ReelsEngine.MultiGame.Reels;
    using global::SYDENOR.Common.UI;
    using global::SYDENOR.Common.Utils;
    using UI;

    [MachinesSceneResource]
    public class DefaultBetSelectionPopup : PopupV3<int>
    {
        /// <summary>
        /// Runs one action at a time on the scene's frame pulse. The show sequence and then the
        /// click sequence are assigned to it in turn, and it is stopped both on close and on
        /// dispose.
        /// </summary>
        protected readonly ActionActivator ActionActivator;

        #region Controls

        protected ButtonNode[] Buttons;
        protected BitmapTextNode[] Txts;
        protected ControlNode PickSound;

        #endregion

        /// <summary>
        /// Each pair holds a minimum total bet to display and whether that range may be picked.
        /// Entry i drives button_i and text_i.
        /// </summary>
        protected IReadOnlyList<KeyValuePair<double, bool>> Data;
        private bool _enableInactiveButtons;

        /// <summary>
        /// Index of the tapped button within Buttons. It stays -1 before any tap, or when FindIndex
        /// finds no match, and it is the value passed to DoClose.
        /// </summary>
        protected int SelectedIndex = -1;

        private bool _withEndAnim = true;
        private bool _withEndButtonAnim = true;

        public DefaultBetSelectionPopup(ContainerNode rootSceneObject,
            IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            ActionActivator =
                new ActionActivator(_sceneObject.GetFramePulse(), null);
        }

        public DefaultBetSelectionPopup StartAnimation(IReadOnlyList<KeyValuePair<double, bool>> data)
        {
            // No tap is handled while the show state plays, because touch handlers are attached
            // only in OnStartActionDone.
            UpdateView(data);

            ActionActivator.Action = GetStartAnimation();
            ActionActivator.Action.Done += OnStartActionDone;
            ActionActivator.Start();

            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // The activator and the touch handlers are cleared before base disposal. Content is
            // unloaded only when disposing is true.
            ActionActivator.Stop();
            DisableButtons();

            base.Dispose(disposing);

            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }

        protected override void InitializeComponents()
        {
            // Children are collected by name pattern, so the scene decides how many buttons and
            // texts exist. UpdateView indexes both arrays by data position, so each needs at least
            // as many entries as the data.
            Buttons = _sceneObject.GetAllChildByPattern<ButtonNode>("button_{0}").ToArrayOrSelf();
            Txts = _sceneObject.GetAllChildByPattern<BitmapTextNode>("text_{0}").ToArrayOrSelf();
            PickSound = _sceneObject.BfSearch<ControlNode>("sound_click");

            Buttons.SetButtonsTouchability(false);

            base.InitializeComponents();
        }

        protected virtual string GetFormattedText(double minTotalBet)
        {
            return minTotalBet.ToCommaSeparatedString();
        }

        protected virtual AbstractIntervalAction GetStartAnimation()
        {
            var control = _sceneObject.FindByControl();
            return new WaitStateAction("show", new StateMachineSource(() => control.StateMachine));
        }

        protected virtual AbstractIntervalAction GetOnBetClickAnimation(int selectionNumber)
        {
            var buttonAnim = new List<AbstractIntervalAction>
            {
                new PlaySoundViaStatesAction("play", "default", () => PickSound),
            };

            // The tapped button's anim state runs only when both flags are set. With
            // WithEndAnim(false), only the click sound plays before closing.
            if (_withEndAnim && _withEndButtonAnim)
            {
                buttonAnim.Add(new ChangeStateAction("anim",
                    () => Buttons[selectionNumber].StateMachine));
            }

            var sequenceAnims = new List<AbstractIntervalAction>();
            sequenceAnims.Add(new ParallelInterval(buttonAnim));
            if (_withEndAnim)
            {
                sequenceAnims.Add(GetEndAnimation());
            }

            // Dimming every button except the selected one runs in parallel with the series of
            // sound, button animation and end animation.
            return new ParallelInterval(new AbstractIntervalAction[]
            {
                new ChangeAllItemToStateAction(
                    Buttons.Where((button, index) => index != SelectedIndex).ToArray(),
                    ParallelActionBuilder.CreateActionBuilder(),
                    "dim", false),
                new SeriesAction(sequenceAnims)
            });
        }

        public DefaultBetSelectionPopup WithEndAnim(bool withEndAnim)
        {
            _withEndAnim = withEndAnim;
            return this;
        }

        public DefaultBetSelectionPopup WithEndButtonAnim(bool withEndAnim)
        {
            _withEndButtonAnim = withEndAnim;
            return this;
        }

        /// <summary>
        /// UpdateView reads this flag when StartAnimation runs. OnStartActionDone reads it again
        /// when the start action reports Done.
        /// </summary>
        public DefaultBetSelectionPopup WithEnableButtons(bool enableInactiveButtons)
        {
            _enableInactiveButtons = enableInactiveButtons;
            return this;
        }

        protected virtual void UpdateView(IReadOnlyList<KeyValuePair<double, bool>> data)
        {
            Data = data;
            for (var i = 0; i < Data.Count; i++)
            {
                Txts[i].ChangeText(GetFormattedText(Data[i].Key));
                // Disabled becomes false when inactive buttons are enabled; otherwise it is the
                // negation of the range flag. An inactive range is put into the dim state in
                // either case.
                Buttons[i].Disabled = _enableInactiveButtons ? false : (Buttons[i].Disabled = !Data[i].Value);

                if (!Data[i].Value)
                {
                    Buttons[i].ToState("dim", null);
                }
            }
        }

        protected virtual void OnStartActionDone()
        {
            ActionActivator.Action.Done -= OnStartActionDone;
            for (var i = 0; i < Data.Count; i++)
            {
                Buttons[i].Disabled = _enableInactiveButtons ? false : (Buttons[i].Disabled = !Data[i].Value);
                
                // Handlers go only on active ranges, unless inactive buttons are enabled; in that
                // case every button gets one.
                if (Data[i].Value || _enableInactiveButtons)
                {
                    Buttons[i].TouchEvent += OnTouchEvent;
                }
            }
        }

        private void OnClickActionDone()
        {
            // The handler is detached and the activator stopped before the root state machine
            // returns to default. SelectedIndex then becomes the popup result.
            ActionActivator.Action.Done -= OnClickActionDone;
            ActionActivator.Stop();
            _sceneObject.FindByControl().PostStateMachineEvent("default");

            DoClose(SelectedIndex);
        }

        private AbstractIntervalAction GetEndAnimation()
        {
            var control = _sceneObject.FindByControl();
            // When the scene defines a root hide state, the code waits for it. Scenes without one
            // just switch to default.
            if (control.StateMachine.FindStateById<BaseState>("hide") != null)
            {
                return new WaitStateAction("hide", new StateMachineSource(() => control.StateMachine));
            }

            return new ChangeStateAction("default", () => control.StateMachine);
        }

        protected void OnTouchEvent(WidgetNode sceneObject, AbstractTouchEvent abstractTouchEvent)
        {
            // Only the touch-up event selects a button. DisableButtons runs before the click
            // action starts, so a second tap cannot start another sequence.
            abstractTouchEvent.FilterEvent<UpEvent>(() =>
            {
                GetSelectedIndex(sceneObject);
                DisableButtons();

                ActionActivator.Action = GetOnBetClickAnimation(SelectedIndex);
                ActionActivator.Action.Done += OnClickActionDone;
                ActionActivator.Start();
            });
        }

        protected virtual void GetSelectedIndex(ContainerNode sceneObject)
        {
            // Buttons are matched by reference against the Buttons array.
            SelectedIndex = Array.FindIndex(Buttons, button => button == sceneObject);
        }

        protected void DisableButtons()
        {
            Buttons.SetButtonsTouchability(false);
            Buttons.UnsubscribeAllButtonOnClick(OnTouchEvent);
        }
    }
}
