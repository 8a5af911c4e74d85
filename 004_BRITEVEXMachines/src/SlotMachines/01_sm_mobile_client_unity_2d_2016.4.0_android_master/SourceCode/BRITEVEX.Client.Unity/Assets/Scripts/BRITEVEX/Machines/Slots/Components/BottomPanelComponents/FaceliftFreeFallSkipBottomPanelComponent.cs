/*
 * Skip bottom panel for free-fall slots. On start it hooks the respin and respin-recovery states
 * of the FreeFallGameStateMachine. Each finished respin's response goes to the max bet skip
 * presenter. After recovery it refreshes the total win and runs the inherited slot-stop handler.
 * InitData chooses the presenter factory from configuration by its name.
 */
using Evtero;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using EventBus;
using Newtonsoft.Json;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    class FaceliftFreeFallSkipBottomPanelComponent : FaceliftSkipBottomPanelComponent
    {
        public FaceliftFreeFallSkipBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {
        }
        
        /// <summary>
        /// Requires GameEnvironment.GameStateMachine to be a
        /// FreeFallGameStateMachine&lt;SpinResponseEx&gt;. Base start runs first, so the inherited
        /// spin-state handlers are attached before the respin ones.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            var freeFallStm = GameEnvironment.GameStateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            freeFallStm.Respin.ParamedExited += OnRespinExited;
            freeFallStm.RespinRecovery.Exited += RespinRecoveryOnExited;
        }

        /// <summary>
        /// Detaches the same two handlers that OnStart attached, and does so before base shutdown.
        /// </summary>
        protected override void OnStop()
        {
            var freeFallStm = GameEnvironment.GameStateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            freeFallStm.Respin.ParamedExited -= OnRespinExited;
            freeFallStm.RespinRecovery.Exited -= RespinRecoveryOnExited;
            base.OnStop();
        }

        /// <summary>
        /// Receives the responses from after and before the respin, and passes on only the current
        /// one.
        /// </summary>
        void OnRespinExited(SpinResponseEx current, SpinResponseEx previous)
        {
            MaxBetSkipPresenter.SetSpinResponse(current);
        }

        /// <summary>
        /// Treats recovery exit like the end of a spin: the panel's total win comes first, then the
        /// same handler used for regular, free and gift spins.
        /// </summary>
        private void RespinRecoveryOnExited()
        {
            BottomPanel.TotalWinValue();
            InvokeSlotStopHandler();
        }

        /// <summary>
        /// Needs at least two entries, so a dictionary holding only "presenterFactory" is ignored.
        /// When presenterFactory names FreeFallMultiplierFaceliftBottomPanelPresenterFactory,
        /// "waysCount" is also read; for example "243" becomes 243 ways. An unrecognized name
        /// leaves PresenterFactory unchanged.
        /// </summary>
        public override void InitData(Dictionary<string, object> data)
        {
            if (data == null || data.Count <= 1)
            {
                return;
            }

            if (data["presenterFactory"].ToString() == "FreeFallMultiplierFaceliftBottomPanelPresenterFactory")
            {
                var waysCount = data["waysCount"].ToString().Int();

                PresenterFactory = new FreeFallMultiplierFaceliftBottomPanelPresenterFactory(waysCount);
            }
            else if (data["presenterFactory"].ToString() == "FaceliftSkipBottomPanelPresenterFactory")
            {
                PresenterFactory = new FaceliftSkipBottomPanelPresenterFactory();
            }
        }
    }
}
