/*
 * Bottom panel for slots with a skip button. Besides the base blocks, it registers a spin skip
 * presenter tied to the skip_tooltip scene node. Whenever a regular, free or gift spin state is
 * entered, or free spins stop, it gives the current spin response to the skip presenters and
 * updates the total win. Show and Hide attach the panel to and detach it from the scene and the
 * tick loop. Load and unload events initialize or unload the panel.
 */
using Core.Controllers.Infra.Events;
using Evtero;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Event = Evtero.Events.Event;
using EventBus;
using Evtero.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    internal class FaceliftSkipBottomPanelComponent : FaceliftBottomPanelComponent
    {
        /// <summary>
        /// The max bet presenter, cast to its skip type in RegisterBlocks. The free-fall subclass
        /// pushes respin responses into it.
        /// </summary>
        protected MaxBetSkipPresenter MaxBetSkipPresenter;
        public SpinSkipPresenter SpinSkipPresenter;
        /// <summary>
        /// The same object as ShowTotalWinInfo, seen through the interface that can update from a
        /// spin response.
        /// </summary>
        protected IUpdateShowTotalWinInfoPresenter ShowRespinTotalWinInfoPresenter;

        public FaceliftSkipBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {
        }

        /// <summary>
        /// Base initialization runs first. The skip tooltip, found by name, is then wrapped in its
        /// own MaxBetTooltipBlock, separate from the max bet one. The presenter the factory builds
        /// from it is stored in SpinSkipPresenter and registered as a spin block.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            var skipTooltip =
                new SkipTooltip(
                    GameEnvironment.RootScene.BfSearch<ControlNode>("skip_tooltip"));
            
            var maxBetTooltipBlock = new MaxBetTooltipBlock(Game, skipTooltip,  BetManager);
            RegisterSpinBlock(SpinSkipPresenter = PresenterFactory.CreateSpinSkipPresenter(maxBetTooltipBlock));
        }

        /// <summary>
        /// The explicit casts throw InvalidCastException if the factory returned other presenter
        /// types. They come after base registration, which creates MaxBetPresenter and
        /// ShowTotalWinInfo.
        /// </summary>
        protected override void RegisterBlocks()
        {
            base.RegisterBlocks();
            MaxBetSkipPresenter = (MaxBetSkipPresenter)MaxBetPresenter;
            ShowRespinTotalWinInfoPresenter = (IUpdateShowTotalWinInfoPresenter)ShowTotalWinInfo;
        }

        /// <summary>
        /// All four hooks lead to InvokeSlotStopHandler. OnStop removes them before base shutdown.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            GameEnvironment.GameStateMachine.RegularSpin.Entered += RegularSpinOnEntered;
            GameEnvironment.GameStateMachine.FreeSpin.Entered += FreeSpinOnEntered;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += GiftSpinOnEntered;
           
            GameEnvironment.SlotState.StopFreeSpins += SlotStateOnStopFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= RegularSpinOnEntered;
            GameEnvironment.GameStateMachine.FreeSpin.Entered -= FreeSpinOnEntered;
            GameEnvironment.GameStateMachine.GiftSpin.Entered -= GiftSpinOnEntered;

            GameEnvironment.SlotState.StopFreeSpins -= SlotStateOnStopFreeSpins;
            base.OnStop();
        }

        /// <summary>
        /// Adds the panel to the bottom panel scene and to the tickable object. Hide undoes both in
        /// reverse order and disposes the panel as it detaches it from the scene.
        /// </summary>
        protected override void Show()
        {
            Scenes.BottomPanelScene.AddChild(BottomPanel);
            GameEnvironment.TickableObject.AddChild(BottomPanel);
        }

        protected override void Hide()
        {
            GameEnvironment.TickableObject.RemoveChild(BottomPanel);
            Scenes.BottomPanelScene.RemoveChild(BottomPanel, ComponentRemoveMode.DETACH_AND_DISPOSE);
        }

        /// <summary>
        /// Every branch falls through to the base handler, so the base still sees bonus end, load
        /// and unload events, and its result is returned.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var bonusGameEndedEvent = e as BonusGameEndedEvent;
            if (bonusGameEndedEvent != null)
            {
                ShowRespinTotalWinInfoPresenter.SetTotalWin(bonusGameEndedEvent.WinAmount);
            }
            else
            {
                var loadEvent = e as LoadEvent;
                if (loadEvent != null)
                {
                    BottomPanel.Initialize();
                }
                else
                {
                    var unloadEvent = e as UnloadEvent;
                    if (unloadEvent != null)
                    {
                        // Deinitialize runs before the content hierarchy is unloaded.
                        BottomPanel.Deinitialize();
                        BottomPanel.ContentManager.UnloadHierarchy();
                    }
                }
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// The response must be set on the spin skip presenter before its OnEndSpins runs. The
        /// total win update comes last and reads the same current response.
        /// </summary>
        protected virtual void InvokeSlotStopHandler()
        {
            var response = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse;

            SpinSkipPresenter.SetResponse(response);
            SpinSkipPresenter.OnEndSpins();
            MaxBetSkipPresenter.OnEndSpins();
            UpdateTotalWin();
        }

        /// <summary>
        /// Overridable step. By default it reads MakeRequest.CurrentResponse again rather than
        /// receiving the response as an argument.
        /// </summary>
        protected virtual void UpdateTotalWin()
        {
            ShowRespinTotalWinInfoPresenter.UpdateTotalWin(GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse);
        }

        /// <summary>
        /// Uses MakeRequest.CurrentResponse rather than the response passed with the event.
        /// </summary>
        private void SlotStateOnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            InvokeSlotStopHandler();
        }

        void GiftSpinOnEntered()
        {
            InvokeSlotStopHandler();
        }

        private void FreeSpinOnEntered()
        {
            InvokeSlotStopHandler();
        }

        private void RegularSpinOnEntered()
        {
            InvokeSlotStopHandler();
        }
    }
}
