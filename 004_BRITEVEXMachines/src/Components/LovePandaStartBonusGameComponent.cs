/*
 * Asks the player before restoring an interrupted bonus. Bonus number 1 gets a one-button generic
 * popup with the rescue text, and any other bonus gets the standard restore popup. Confirming sets
 * IsRestore, while dismissing drops the bonus and clears IsBonus on the response. Either way the
 * state machine is resumed only after the popup closes.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using System;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaStartBonusGameComponent : StartBonusGameComponent
    {
        private const string Button = "Play";
        private const string Title = "FREE SPINS BONUS RESCUE!";
        private readonly string Text = "Oops, we see that your free spins bonus game has unexpectedly ended."
            + Environment.NewLine + "Click Play to continue the bonus round.";

        public LovePandaStartBonusGameComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IGameApi gameApi, ExecutionStrategies executionStrategies) 
            : base(uiFactory, loadingOverlayFactory, gameApi, executionStrategies)
        {
        }

        /// <summary>
        /// Being async void, it returns to its caller at the first await; the state machine
        /// continues only through the Resume call at the end.
        /// </summary>
        protected override async void OnBonusRecovery(IOverlayFactory loadingOverlayFactory, UIFactory uiFactory, SpinResponseEx response)
        {
            bool isOK;
            if (response.BonusNumber == 1)
            {
                var op = await this.CreateAndShowPopup<GenericPopupResult>(loadingOverlayFactory, () =>
                    uiFactory.CreateAndInitialize<GenericPopup>().WithOneButton(Button, Title).WithText(Text));
                // IsCompleted on the popup result is taken as the player's confirmation for both
                // popup kinds.
                isOK = op.IsCompleted;
            }
            else
            {
                var op = await this.CreateAndShowPopup(loadingOverlayFactory, uiFactory.CreateAndInitialize<BonusRestorePopup>);
                isOK = op.IsCompleted;
            }
            if (isOK)
            {
                IsRestore = true;
            }
            else
            {
                IgnoreBonus();
                // Clearing IsBonus on the same response object makes the resumed state machine see
                // it as a non-bonus spin.
                response.IsBonus = false;
            }
            StateMachine.Resume();
        }
    }
}
