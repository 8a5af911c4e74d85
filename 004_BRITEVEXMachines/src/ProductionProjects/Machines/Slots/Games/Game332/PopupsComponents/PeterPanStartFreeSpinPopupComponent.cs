/*
 * Extends the additional-free-spins popup component by also listening to the Scatter state's
 * ParamedEntered event. When IsAdditionalFreespins reports extra spins, it shows a
 * MoreFreeSpinPopup with the count from CalculateFreeSpinsQuantity, waits for it, and then resumes
 * the state machine. Otherwise CreatePopup builds a plain StartFreeSpinPopup with the current
 * response's free-spin count. base.OnStart and base.OnStop run alongside this subscription, so the
 * base component's own popup handling stays active.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI.Controllers;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Services.Resources;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Events;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Controllers;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    internal class PeterPanStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        public PeterPanStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.Scatter.ParamedEntered += OnScatterParamedEntered;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.Scatter.ParamedEntered -= OnScatterParamedEntered;
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            bool extraFreeSpins = IsAdditionalFreespins(current, previous);
            if (extraFreeSpins)
            {
                // This branch is only reached when extraFreeSpins is true, so WithParams always
                // receives true here.
                return _uiFactory.CreateAndInitialize<MoreFreeSpinPopup>(ResourceManager).WithFreespinCount(CalculateFreeSpinsQuantity(current, previous)).WithParams(extraFreeSpins);
            }
            return _uiFactory.CreateAndInitialize<StartFreeSpinPopup>(ResourceManager).WithFreespinCount(current.FreeSpins.Count);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        protected virtual async void OnScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Passed as a factory so the popup is constructed inside CreateAndShowPopup rather
            // than here.
            Func<Popup<Unit>> popupCreator = () => CreatePopup(current, previous);
            if (IsAdditionalFreespins(current, previous))
            {
                await this.CreateAndShowPopup(_loadingOverlayFactory, popupCreator);
                // Resume is reached only on the extra-spins path, after the popup task completes.
                // Without extra spins this handler does nothing, including not resuming.
                StateMachine.Resume();
            }
        }
    }
}
