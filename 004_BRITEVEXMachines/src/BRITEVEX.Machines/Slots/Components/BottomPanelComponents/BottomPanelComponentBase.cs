/*
 * Turns slot state-machine transitions and slot-state changes into plain C# events, and keeps a
 * list of bottom-panel presenters that it locks, restores or disposes as a group. OnInitialize
 * must run before OnStart and OnStop, because it creates the sound helper and the hold action they
 * use. Subclasses supply Show and Hide and add presenters through the Register methods. These wrap
 * button presenters in behaviour objects that receive this component as a collaborator. Panel
 * visibility is driven by one HoldAction, shared by the lifecycle calls and the ShowBottomPanel
 * and HideBottomPanel aggregator events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Extensions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.UI;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public abstract class BottomPanelComponentBase : SlotComponentBase, IReelStateProvider
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        protected BottomPanelSounds BottomPanelSounds;

        /// <summary>
        /// Registered presenters in registration order, many stored inside wrapper objects;
        /// OnDispose disposes every entry and then empties the list.
        /// </summary>
        private readonly List<IBottomPanelPresenter> _blocks = new List<IBottomPanelPresenter>();
        /// <summary>
        /// Built in OnInitialize with Hide and Show as its actions; OnStop and HideBottomPanel call
        /// Hold, while OnStart and ShowBottomPanel call Release.
        /// </summary>
        private HoldAction _visibilityHoldAction;

        internal readonly BottomPanelItemFactory ItemFactory = new BottomPanelItemFactory();

        /// <summary>
        /// Each event starts with an empty handler, so the raises below can invoke it directly
        /// without a null check.
        /// </summary>
        public event Action<Networking.Model.SpinResponseEx> SpinResponse = spinResponse => { };
        public event Action StartFreeSpins = () => { };
        public event Action EndFreeSpins = () => { };
        public event Action StartSpins = () => { };
        public event Action EndSpins = () => { };
        public event Action StartIdle = () => { };
        public event Action StopIdle = () => { };
        public event Action StartAutospins = () => { };
        public event Action StopAutospins = () => { };
        public event Action ImmediatelyStop = () => { };
        public event Action StartReSpins = () => { };

        protected BottomPanelComponentBase(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        protected virtual BRITEVEX.Machines.UI.Panels.ISpinStopClickProvider ClickProvider => null;

        protected MachinesEventAggregator MachinesEventAggregator => _machinesEventAggregator;

        protected List<IBottomPanelPresenter> Blocks => _blocks;

        protected abstract void Show();

        protected abstract void Hide();

        protected override void OnInitialize()
        {
            BottomPanelSounds = new BottomPanelSounds(GameEnvironment.Sounds, GameEnvironment.TickableObject);
            _visibilityHoldAction = new HoldAction(Hide, Show, true);
            // The handlers reach the component only through their first argument, so the lambdas
            // capture nothing.
            _machinesEventAggregator.EnableBottomPanel.WeakSubscribe(this, (o, _) => o.RestoreBlocks());
            _machinesEventAggregator.DisableBottomPanel.WeakSubscribe(this, (o, _) => o.DisableBlocks());
            _machinesEventAggregator.ShowBottomPanel.WeakSubscribe(this, (o, _) => o._visibilityHoldAction.Release());
            _machinesEventAggregator.HideBottomPanel.WeakSubscribe(this, (o, _) => o._visibilityHoldAction.Hold());

            // A spin starts when MakeRequest is entering and ends when Stop has exited;
            // SpinResponse forwards the parameter that MakeRequest passes on exit.
            StateMachine.MakeRequest.Entering += () => StartSpins();
            StateMachine.Stop.Exited += () => EndSpins();
            StateMachine.ImmediatelyStop.Entered += () => ImmediatelyStop();
            StateMachine.MakeRequest.ParamedExited += (c, _) => SpinResponse(c);
            StateMachine.Idle.Entering += () => StartIdle();
            // Handlers run in the order they were attached, so StartIdle subscribers run before
            // EnteringIdle is published.
            StateMachine.Idle.Entering += () => _machinesEventAggregator.EnteringIdle.OnNext(Unit.Nothing);
            StateMachine.Idle.Exited += () => StopIdle();
            GameEnvironment.SlotState.StartFreeSpins += _ => StartFreeSpins();
            GameEnvironment.SlotState.StopFreeSpins += _ => EndFreeSpins();
            // Button blocks are locked on entering BeginFreeSpins, BeginGiftSpins, Bonus, Scatter
            // and EndOfFreeSpins, and restored when each of those states exits.
            StateMachine.BeginFreeSpins.Exited += RestoreBlocks;
            StateMachine.BeginGiftSpins.Exited += RestoreBlocks;
            StateMachine.Bonus.Exited += RestoreBlocks;
            StateMachine.Scatter.Exited += RestoreBlocks;
            StateMachine.BeginFreeSpins.Entering += DisableBlocks;
            StateMachine.BeginGiftSpins.Entering += DisableBlocks;
            StateMachine.Bonus.Entering += DisableBlocks;
            StateMachine.Scatter.Entering += DisableBlocks;
            StateMachine.EndOfFreeSpins.Entering += DisableBlocks;
            StateMachine.EndOfFreeSpins.Exited += RestoreBlocks;
            GameEnvironment.SlotState.StartAutospins += () => StartAutospins();
            // Raised only on entry into a respin state: a move from a state without respin flags
            // into RegularRespin fires it, but a move from RegularRespin to FreespinRespin does
            // not.
            GameEnvironment.SlotState.StateChanged += (state, previous, _) =>
            {
                if (IsRespinState(state) && !IsRespinState(previous)) StartReSpins();
            };
            GameEnvironment.SlotState.StopAutospins += () => StopAutospins();
        }

        protected override void OnStart()
        {
            _visibilityHoldAction.Release();
        }

        protected override void OnStop()
        {
            _visibilityHoldAction.Hold();
        }

        protected override void OnDispose()
        {
            // BottomPanelSounds is null-checked because OnInitialize, which creates it, may not
            // have run.
            foreach (var block in _blocks)
                block.Dispose();
            _blocks.Clear();
            if (BottomPanelSounds != null) BottomPanelSounds.Dispose();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The end of a game locks all button blocks, and the event still goes on to the base
            // handler.
            if (e is GameCompleteEvent)
            {
                DisableBlocks();
            }
            return base.HandleEvent(e);
        }

        private static bool IsRespinState(Infra.SlotState state)
        {
            // True when either respin flag is set, alone or combined with other flags.
            return (state & (Infra.SlotState.RegularRespin | Infra.SlotState.FreespinRespin)) != 0;
        }

        protected void RegisterBlock(IBottomPanelPresenter presenter)
        {
            // A button presenter is stored as EnableOnIdle around DisableOnAutopins around it; any
            // other presenter is stored as is. RestoreBlocks and DisableBlocks only reach entries
            // that are themselves IBottomPanelButtonsPresenter, so the wrapper types decide what
            // they touch.
            var p = presenter as IBottomPanelButtonsPresenter;
            if (p != null) _blocks.Add(new EnableOnIdle(new DisableOnAutopins(p, this), this));
            else _blocks.Add(presenter);
        }

        protected void RegisterSpinBlock(IBottomPanelButtonsPresenter presenter)
        {
            // The spin block and the autospin block also get the aggregator; the max-bet and
            // multiply-win blocks get only DisableOnAutopins.
            _blocks.Add(new HideOnAutopins(presenter, this, _machinesEventAggregator));
        }

        protected void RegisterMaxBetBlock(IBottomPanelButtonsPresenter presenter)
        {
            _blocks.Add(new DisableOnAutopins(presenter, this));
        }

        protected void RegisterAutospin(IBottomPanelButtonsPresenter presenter)
        {
            _blocks.Add(new ShowOnAutospins(presenter, this, _machinesEventAggregator));
        }

        protected void RegisterMultiplyWinBlock(IBottomPanelButtonsPresenter presenter)
        {
            _blocks.Add(new DisableOnAutopins(presenter, this));
        }

        /// <summary>
        /// Virtual so subclasses can extend it; it runs from the EnableBottomPanel event and on
        /// exit from feature states.
        /// </summary>
        protected virtual void RestoreBlocks()
        {
            foreach (var model in _blocks.OfType<IBottomPanelButtonsPresenter>())
                model.Item.Restore();
        }

        protected virtual void DisableBlocks()
        {
            foreach (var model in _blocks.OfType<IBottomPanelButtonsPresenter>())
                model.Item.LockAndDisable();
        }
    }
}
