/*
 * Shows a free-spin start popup when the reel state machine enters its begin-free-spins state,
 * then resumes the machine. OnInitialize removes that state's own entry action, and OnStart and
 * OnStop attach and detach the handler. The handler asks BeginFreeSpins whether a popup is due and
 * builds it through CreatePopup; subclasses override both.
 */
using System;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Operations;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class DefaultStartFreespinPopupComponent : SlotComponentBase
    {
        #region Fields

        /// <summary>
        /// Gets <see cref="IOverlayFactory"/> for creating loading overlay.
        /// </summary>
        protected readonly IOverlayFactory _loadingOverlayFactory;

        private readonly MachinesUIFactory _uiFactory;

        #endregion

        #region Constructor
        public DefaultStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
        }

        #endregion

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
            // Removes the state's own entry action; this component's handler calls Resume on the
            // state machine instead.
            StateMachine.BeginFreeSpins.EnterAction = null;
        }

        protected override void OnStart()
        {
            StateMachine.BeginFreeSpins.ParamedEntered += OnStartFreespins;
        }

        protected override void OnStop()
        {
            StateMachine.BeginFreeSpins.ParamedEntered -= OnStartFreespins;
        }

        #region Freespins
        /// <summary>
        /// Async void so it can serve as the event handler; the popup task is awaited, so Resume
        /// runs only after it completes, or at once when no popup is due.
        /// </summary>
        protected virtual async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (BeginFreeSpins(current, previous))
            {
                Func<Popup<Unit>> popup = () => CreatePopup(current, previous);
                await this.CreateAndShowPopup(_loadingOverlayFactory, popup);
            }
            // Runs on both paths, so the state machine is resumed whether or not a popup was
            // shown.
            StateMachine.Resume();
        }

        /// <summary>
        /// True when TotalFreeSpins equals the current count, for example 10 and 10, or when the
        /// previous response's free spins were a gift; with no previous response only the first
        /// test applies.
        /// </summary>
        protected virtual bool  BeginFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            return current.TotalFreeSpins == current.FreeSpins.Count ||
                   (previous != null && previous.FreeSpins.IsGift);
        }

        protected virtual Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            return _uiFactory.CreateAndInitialize<StartFreeSpinPopup>(ResourceManager)
                .WithFreespinCount(current.FreeSpins.Count);
        }

        #endregion
    }
}
