/*
 * Wires an autospin control from the bottom panel to the autospin feature and the reel state. The
 * constructor registers the control's spin values, routes its start and stop requests to
 * AutospinFeature, pauses autospins while a free-spins round runs, and pushes counter updates from
 * the event aggregator into the control. When the control asks for its panel, the info screen is
 * shown on the component's global view context and awaited before the control is shown again.
 */
using JetBrains.Annotations;
using System;
using System.Runtime.CompilerServices;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class AutoSpinPresenter : IBottomPanelButtonsPresenter
    {
        private readonly IAutoSpin _autoSpin;
        private readonly AutospinFeature _autospinFeature;
        private readonly SlotComponentBase _component;

        /// <summary>
        /// All subscriptions are made here, so the presenter is live as soon as it is built and
        /// needs no separate start call.
        /// </summary>
        public AutoSpinPresenter([NotNull] BottomPanelItemFactory factory,
            [NotNull] IAutoSpin autoSpin,
            IReelStateProvider reelStateProvider,
            AutoSpinValue[] autospinValues,
            AutospinFeature autospinFeature,
            SlotComponentBase component,
            MachinesEventAggregator machinesEventAggregator)
        {
            // The item wraps only the control's Enable and Disable, with no show callback, so
            // Item.Show just re-applies the recorded enabled state.
            Item = factory.Create(autoSpin);

            _autoSpin = autoSpin;
            _autospinFeature = autospinFeature;
            _component = component;

            autoSpin.Init(autospinValues);

            autoSpin.AutoSpin += autospinFeature.BeginAutospin;
            autoSpin.StopAutoSpin += autospinFeature.StopAutospin;
            autoSpin.InvokePanel += OnInvokePanel;

            // Autospins are paused for the length of a free-spins round and resumed when it ends.
            reelStateProvider.StartFreeSpins += _autoSpin.Pause;
            reelStateProvider.EndFreeSpins += _autoSpin.Resume;

            // The handler is given the presenter as its first argument instead of capturing it,
            // and forwards each counter value to the control through SetSpinCount.
            machinesEventAggregator.UpdateAutoSpinCounter.WeakSubscribe(this, (o, v) => o.SetSpinCount(v));
        }

        /// <summary>
        /// Delegates to the main constructor and uses the reel state provider itself as the
        /// component. The cast throws InvalidCastException when the provider is not a
        /// SlotComponentBase.
        /// </summary>
        public AutoSpinPresenter([NotNull] BottomPanelItemFactory factory,
            [NotNull] IAutoSpin autoSpin,
            IReelStateProvider reelStateProvider,
            AutoSpinValue[] autospinValues,
            AutospinFeature autospinFeature,
            MachinesEventAggregator machinesEventAggregator,
            BRITEVEX.Machines.Slots.Components.Infra.SlotStateProvider slotState)
            : this(factory, autoSpin, reelStateProvider, autospinValues, autospinFeature,
                (SlotComponentBase) reelStateProvider, machinesEventAggregator)
        {
        }

        public void Dispose()
        {
            // nothing
        }

        private void SetSpinCount(int value)
        {
            _autoSpin.SetSpinCount(value);
        }

        /// <summary>
        /// As an async void handler, nothing awaits this method, so the control's InvokePanel event
        /// returns before the info screen closes.
        /// </summary>
        private async void OnInvokePanel()
        {
            // The view context is switched to the global one before the info screen is awaited.
            _component.SetViewContext(_component.GlobalViewContext);
            var suppressReshow = await _autospinFeature.ShowAutospinInfo(_component);
            // The spin button is released only when ShowAutospinInfo returns true. The control is
            // shown again in both cases.
            if (suppressReshow)
            {
                _autoSpin.ReleaseSpinButton();
            }
            _autoSpin.Show();
        }

        public BottomPanelItem Item { get; private set; }
    }
}
