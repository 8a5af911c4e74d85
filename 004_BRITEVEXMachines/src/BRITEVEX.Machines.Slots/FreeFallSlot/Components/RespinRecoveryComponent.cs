/*
 * Handles recovery into a respin on the free-fall machine. When the state machine reaches respin
 * recovery from initial load, free-spin recovery or gift-spin recovery, the component rebuilds a
 * win line from the previously collapsed icons, shows a one-button popup and then resumes the
 * state machine. The bonus-to-respin transition only rebuilds the win line. Subscriptions are
 * added in OnStart and removed in OnStop, and both rely on the typed state machine cast in
 * OnInitialize. The popup title and text depend on which progressive state is active in the
 * initial game response.
 */
using System;
using System.Linq;
using Evtero.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using static BRITEVEX.Shared.Resources.AppResources;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using Evtero.Events;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class RespinRecoveryComponent : SlotComponentBase
    {
        private FreeFallGameStateMachine<SpinResponseEx> _jsm;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;

        public RespinRecoveryComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
        {
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The as-cast yields null if StateMachine is another type, and OnStart then fails on
            // its first subscription, so this component requires a
            // FreeFallGameStateMachine<SpinResponseEx>.
            _jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
        }

        protected override void OnStart()
        {
            _jsm.InitToRespinRecovery.Triggered += OnRecovery; 
            _jsm.FreespinRecoveryToRespinRecovery.Triggered += OnRecovery;
            _jsm.GiftSpinRecoveryToRespinRecovery.Triggered += OnRecovery;
            _jsm.BonusToRespin.Triggered += AddLines;
        }

        private void AddLines(Event @event)
        {
            // Both callers read the response held by InitToRespinRecovery, whichever transition
            // fired. Each collapsed icon contributes its positionOnReel, so icons at positions 3
            // and 7 append one Line with IconsIndexes [3, 7] to WinLines; a null or empty array
            // adds nothing.
            var lastResponse = _jsm.InitToRespinRecovery.CurrentResponse;
            if (lastResponse.PreviousCollapsedIcons != null && lastResponse.PreviousCollapsedIcons.Length > 0)
            {
                var normalIcons = lastResponse.PreviousCollapsedIcons.Select(p => p.positionOnReel);
                var lineWinOld = new Line { IconsIndexes = normalIcons.ToList() };
                _jsm.InitToRespinRecovery.CurrentResponse.WinLines.Add(lineWinOld);
            }
        }

        protected override void OnStop()
        {
            _jsm.InitToRespinRecovery.Triggered -= OnRecovery;
            _jsm.FreespinRecoveryToRespinRecovery.Triggered -= OnRecovery;
            _jsm.GiftSpinRecoveryToRespinRecovery.Triggered -= OnRecovery;
            _jsm.BonusToRespin.Triggered -= AddLines;
        }

        private async void OnRecovery(Event obj)
        {
            AddLines(obj);

            // Popup texts come from the InitGame response, not from the transition that raised the
            // event.
            var popupData = CollectPopupData(StateMachine.InitGame.CurrentResponse);
            var title = popupData.Item1;
            var recoveryMessage = popupData.Item2;

            await this
               .CreateAndShowPopup(_loadingOverlayFactory, () =>
                   _uiFactory
                       .CreateAndInitialize<GenericPopup>()
                       .WithOneButton(Popups_sceneGenericPopup_centerButtonBtnName_Play, title)
                       .WithText(recoveryMessage)
                       .WithoutCloseButton());

            // Reached only after the awaited popup task completes, so the state machine is not
            // resumed while the popup is still pending.
            StateMachine.Resume();
        }

        protected virtual Tuple<string, string, string> CollectPopupData(SpinResponseEx response)
        {
            // A null response, null ProgressiveStates or no active state yields three empty
            // strings. Otherwise the first active state decides: id 1 picks the free-fall rescue
            // texts, and any other id picks the free-spin bonus rescue texts.
            if (response == null || response.ProgressiveStates == null || !response.ProgressiveStates.Any(p => p.isActive))
            {
                return new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
            }

            var typeId= response.ProgressiveStates.First(p => p.isActive).id;
            return typeId == 1 ? RegularSpinDataSet : FreeSpinDataSet;
        }

        /// <summary>
        /// Builds a new tuple on each access; the third item is always empty.
        /// </summary>
        protected Tuple<string, string, string> FreeSpinDataSet =>
            new Tuple<string, string, string>(
                Popups_sceneGenericPopup_title_FreeSpeenBonusRescue,
                Popups_sceneGenericPopup_line0_FreeSpeenBonusRescueMessage,
                string.Empty);

        protected Tuple<string, string, string> RegularSpinDataSet =>
            new Tuple<string, string, string>(
                Popups_sceneGenericPopup_title_FreeFallRescue,
                Popups_sceneGenericPopup_line0_FreeFallRescueMessage,
                string.Empty);
    }
}
