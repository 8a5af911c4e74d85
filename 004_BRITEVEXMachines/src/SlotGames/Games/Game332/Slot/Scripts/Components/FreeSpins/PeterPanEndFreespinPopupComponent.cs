/*
 * Picks and shows the popup that closes a free-spin round, based on the spin response. Minigame 1
 * gets the London-sky popup with its own load, show and unload cycle. Every other response gets
 * the shared scatter popup in a state chosen by free-spin mode. For minigame 1,
 * OnEndOfFreeSpinsEntered holds the bottom panel disabled from after the popup until the sharing
 * popups end, and resumes the state machine between those two points. Other responses go through
 * the base flow.
 */
using System.Linq;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.Resources;
using MinigameEngine;
using Autofac;
using BRITEVEX.Machines.Networking;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    class PeterPanEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        /// <summary>
        /// State names passed to ConfigurePopupComponents on the shared scatter popup; each one
        /// selects which variant that popup shows.
        /// </summary>
        private const string MermaidWinState = "mermaid_win";
        private const string PeterPanWinState = "peter_win";
        private const string TigerLilyWinState = "lily_win";

        private readonly MachineResourceFactory _machineResourceFactory;
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesEventAggregator _machinesEventAggregator;

        public PeterPanEndFreespinPopupComponent(MachineResourceFactory machineResourceFactory, 
        GameSession gameSession, ControllerFactory controllerFactory, 
            UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory,
            MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent,ISocialNetwork socialNetwork)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory,
            loadingOverlayFactory, machinesEventAggregator, megaWinComponent,  socialNetwork)
        {
            _machineResourceFactory = machineResourceFactory;
            _machinesUIFactory = machinesUIFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _machinesEventAggregator = machinesEventAggregator;
        }

        /// <summary>
        /// The default path uses the component's ResourceManager. The overload lets the minigame
        /// branch pass its separately loaded bonus resource instead.
        /// </summary>
        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            return CreatePopup(current, ResourceManager);
        }

        protected  Popup<Evtero.Unit> CreatePopup(SpinResponseEx current, IResourceManager resourceManager)
        {
            // Minigame 1 takes precedence over any FreeSpinModeId. Its popup is the only one that
            // also receives the spin count.
            if (1 == current .MinigameId)
            {
               return _machinesUIFactory.CreateAndInitialize<LondonSkyEndFreeSpinPopup>(resourceManager)
                       .WithTotalWin(current.FreeSpinsAmount)
                       .WithSpinsWin(current.TotalFreeSpins);
                    
            }
    
                // The checks run in order, so mode 4 maps to the lily state even if it also
                // appears in a constant id set. An id found in both the mermaid and Peter Pan sets
                // gets the mermaid state.
                if (4 == current.FreeSpinModeId)//Tiger Lily
                {
                    return _machinesUIFactory.CreateAndInitialize<ScatterAndEndFreeSpinPopup>(resourceManager)
                        .ConfigurePopupComponents(TigerLilyWinState, null)
                        .WithTotalWin(current.FreeSpinsAmount);
                }
            
                if (PeterPanConstants.MermaidFreeSpinsIds.Contains(current.FreeSpinModeId))
                {
                    return _machinesUIFactory.CreateAndInitialize<ScatterAndEndFreeSpinPopup>(resourceManager)
                        .ConfigurePopupComponents(MermaidWinState, null)
                        .WithTotalWin(current.FreeSpinsAmount);
                }
            
                if (PeterPanConstants.PeterPanFreeSpinsIds.Contains(current.FreeSpinModeId))
                {
                    return _machinesUIFactory.CreateAndInitialize<ScatterAndEndFreeSpinPopup>(resourceManager)
                        .ConfigurePopupComponents(PeterPanWinState, null)
                        .WithTotalWin(current.FreeSpinsAmount);
                }
                // Any mode that no branch above matched falls back to the lily state.
                return _machinesUIFactory.CreateAndInitialize<ScatterAndEndFreeSpinPopup>(resourceManager)
                        .ConfigurePopupComponents(TigerLilyWinState, null)
                        .WithTotalWin(current.FreeSpinsAmount); 
        }

        protected async override void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only minigame 1 gets custom handling here; every other response goes to the base
            // implementation.
            if (1 == current.MinigameId )
            {
                // With zero free spins no popup is built, and the state machine continues at once.
                if (current.TotalFreeSpins == 0)
                {
                    ResumeStateMachine();
                    return;
                }
                SetViewContext(GameViewContext);
                // The bonus resource is loaded only for this popup and unloaded once the awaited
                // show call returns.
                var bonusResource = _machineResourceFactory.Create("bonus");
                await
                    this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, bonusResource));
                bonusResource.Unload();

                // The panel is disabled before the state machine resumes and enabled again only
                // after the sharing popups finish. It therefore stays locked while those popups
                // are up, even though the game flow has already moved on.
                _machinesEventAggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
               
                ResumeStateMachine();

                await ShowSharingPopups(current);
                _machinesEventAggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
                
            }
            else
            {
                base.OnEndOfFreeSpinsEntered(current, previous);
            }
        }
    }

    /// <summary>
    /// Binds the popup to the scene at this path; its behavior is otherwise that of the base
    /// end-free-spin popup.
    /// </summary>
    [MachinesSceneResource("london/win/scene.object")]
    class LondonSkyEndFreeSpinPopup : EndFreeSpinPopup
    {
        public LondonSkyEndFreeSpinPopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
