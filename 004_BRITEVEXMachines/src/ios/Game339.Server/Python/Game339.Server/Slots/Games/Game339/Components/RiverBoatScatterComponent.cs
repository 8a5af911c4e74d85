/*
 * Runs the river boat scatter minigame. When a scatter is entered, it asks the server for the
 * minigame result and, if a free-spin mode is set, shows a welcome popup for that mode. It then
 * shows a wheel popup with the free-spin counts. The response, counts and mode id are kept in
 * fields so that the wheel popup's close handler can turn the current spin response into the start
 * of free spins and resume the state machine. A null server response resumes the state machine at
 * once.
 */
using System;
using SYDENOR.Common.Components;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.RequestArgs;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Reels;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.WinAnimations;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using BRITEVEX.Shared.Common.Model;

using BRITEVEX.Shared;
using SYDENOR.Common.UI;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using System.Linq;
using BRITEVEX.Shared.BackOffice.ClientSideTranslation;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.Slots.GameFlow;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    class RiverBoatScatterMinigameComponent : ExternalScatterMinigameComponent
    {
        /// <summary>
        /// Set in ScatterEntered and read only by OnPopopClose, so they hold the latest scatter's
        /// data until the wheel popup closes.
        /// </summary>
        SpinResponseEx _current;
        int[] _spins;

        int _fsmodeId;

        SpinResponseEx _previous;

        public RiverBoatScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, MachinesUIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession, RiverBoatScatterBottomPanelComponent defaultBottomPanelComponent)
            : base(scatterMinigameRequestor, uiFactory, overlayFactory, gameSession, defaultBottomPanelComponent)
        {

        }

        protected override void Init()
        {
            base.SetViewContext(GameViewContext);
        }

        /// <summary>
        /// The welcome popup is awaited, so the wheel popup only appears after it finishes. The
        /// wheel popup itself is not awaited; its Close event carries the flow on.
        /// </summary>
        protected override async void ScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            SpinMiniGameWinResponse spinMiniGameWinResponse = await _scatterMinigameRequestor.DoRequest();
            if (spinMiniGameWinResponse != null)
            {
                // Copies each feature's FreeSpins in server order, so features giving 5, 10 and 15
                // yield {5, 10, 15}.
                int[] spins = new int[spinMiniGameWinResponse.ScatterFeatures.Length];
                for (int i = 0; i < spinMiniGameWinResponse.ScatterFeatures.Length; i++)
                {
                    spins[i] = spinMiniGameWinResponse.ScatterFeatures[i].FreeSpins;
                }

                // Mode None skips the welcome popup.
                if (spinMiniGameWinResponse.FreeSpinModeId != (int)FreeSpinModes.None)
                {
                    await this.CreateAndShowPopup(_overlayFactory, () => CreateWelcomeWithFeaturePopup(spinMiniGameWinResponse));
                }

                var popup = _uiFactory.CreateAndInitialize<RiverBoatScatterMinigamePopup>(ResourceManager)
                    .WithSpinsOnWeel(spins);

                this.CreateAndShowPopup(_overlayFactory, () => popup);

                // These fields must be filled before the Close handler can run, since it reads all
                // of them.
                _current = current;
                _spins = spins;
                _fsmodeId = spinMiniGameWinResponse.FreeSpinModeId;
                _previous = previous;
                popup.Close += OnPopopClose;
            }
            else
            {
                StateMachine.Resume();
            }

        }

        void OnPopopClose(OperationResult<Unit> obj)
        {
            // Only the first wheel entry becomes the free-spin count. With no features the array
            // is empty and this index throws.
            ProcessResult(_current, _spins[0], _fsmodeId, _previous);
        }

        /// <summary>
        /// Returns the welcome popup for Multi, Wild or Multipler mode, each marked additional and
        /// with background sound. Any other id throws.
        /// </summary>
        protected virtual Popup<SharingPopupResult> CreateWelcomeWithFeaturePopup(SpinMiniGameWinResponse spinMiniGameWinResponse)
        {
            switch (spinMiniGameWinResponse.FreeSpinModeId)
            {
                case (int)FreeSpinModes.Multi:
                    return _uiFactory.CreateAndInitialize<RiverBoatStartFreespinWelcomePaysPopup>(ResourceManager)
                        .IsAdditional(true)
                        .WithBgSound(true);

                case (int)FreeSpinModes.Wild:
                    return _uiFactory.CreateAndInitialize<RiverBoatStartFreespinWelcomeWildPopup>(ResourceManager)
                        .IsAdditional(true)
                        .WithBgSound(true);
                case (int)FreeSpinModes.Multipler:
                    return _uiFactory.CreateAndInitialize<RiverBoatStartFreespinWelcomeMultiplierPopup>(ResourceManager)
                        .IsAdditional(true)
                        .WithBgSound(true);
                default:
                    throw new Exception(string.Format("Free spin mode id {0} from server responce isn't valid."
                        , spinMiniGameWinResponse.FreeSpinModeId));
            }   
        }


        /// <summary>
        /// Nothing is done before entry; all work happens in ScatterEntered.
        /// </summary>
        protected override void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {
        }

        private void ProcessResult(SpinResponseEx currentResponse, int spins, int freeSpinsMode, SpinResponseEx previous)
        {
            // A gifted count left on the previous response is zeroed before the scatter's own
            // spins are applied.
            if (previous != null && previous.FreeSpins.IsGift)
            {
                previous.FreeSpins.Count = 0;
            }

            // Marks the current response as the start of a non-gift free-spin run in the chosen
            // mode and clears its scatter flag, so the resumed flow plays free spins.
            currentResponse.FreeSpins.Count = spins;
            currentResponse.FreeSpins.IsGift = false;
            currentResponse.FreeSpins.IsBegin = true;
            currentResponse.IsScatter = false;
            currentResponse.FreeSpinModeId = freeSpinsMode;

            StateMachine.Resume();
        }
    }
}
