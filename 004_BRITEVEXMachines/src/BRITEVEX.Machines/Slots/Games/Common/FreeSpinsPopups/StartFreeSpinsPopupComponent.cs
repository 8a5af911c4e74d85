/*
 * Runs the entry step of free spins in the slot state machine. On entering BeginFreeSpins it may
 * show a start or retrigger popup and waits for it to close. It then dispatches the free-spin
 * events and resumes the state machine. Builders and the predicate come from the setters or from
 * the scene paths in InitData. The handler is attached in OnStart and removed in OnStop.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using Evtero.Threading;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Common;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Extensions;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Extensions;
using BRITEVEX.Machines.Slots.Reels.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.UI;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal class StartFreeSpinsPopupComponent : SlotComponentBase, IFeatureCore
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        /// <summary>
        /// Used when the next spin will be the first free spin.
        /// </summary>
        protected IFreeSpinPopupBuilder Builder;
        /// <summary>
        /// Used when the next spin is not the first free spin, such as the retrigger builder set
        /// from InitData.
        /// </summary>
        protected IFreeSpinPopupBuilder AdditionalBuilder;
        /// <summary>
        /// When null, every entry may show a popup; when it returns false, both the popup and its
        /// closing event are skipped.
        /// </summary>
        private Func<SpinResponseEx, bool> _showPopupPredicate;
        /// <summary>
        /// When true, showing waits one frame first.
        /// </summary>
        private bool _skipFrameBeforeShow;
        private bool _isCustomFs;

        public StartFreeSpinsPopupComponent(IOverlayFactory loadingOverlayFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        public void SetStartPopupBuilder(IFreeSpinPopupBuilder builder)
        {
            Builder = builder;
        }

        public void SetAdditionalPopupBuilder(IFreeSpinPopupBuilder builder)
        {
            AdditionalBuilder = builder;
        }

        public void SetShowPopupPredicate(Func<SpinResponseEx, bool> showPopupPredicate)
        {
            _showPopupPredicate = showPopupPredicate;
        }

        public void SetSkipFrameBeforeShow(bool skip)
        {
            _skipFrameBeforeShow = skip;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetViewContext(GlobalViewContext);
            // Clearing the enter action leaves the state nothing of its own to run;
            // OnStartFreespins resumes the machine itself.
            StateMachine.BeginFreeSpins.EnterAction = null;
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.BeginFreeSpins.ParamedEntered += OnStartFreespins;
        }

        protected override void OnStop()
        {
            StateMachine.BeginFreeSpins.ParamedEntered -= OnStartFreespins;
            base.OnStop();
        }

        private async void OnStartFreespins(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            var eventList = new List<IEvent>();

            // Sent in every case, even when no popup is shown.
            eventList.Add(new SimpleEventWithId("ShowFreeSpinsIndicator"));

            if (_showPopupPredicate == null || _showPopupPredicate(currentResponse))
            {
                var popup = CreateFreeSpinsPopupBase(currentResponse);
                if (popup != null)
                {
                    if (_skipFrameBeforeShow)
                    {
                        await SwitchContext.To(GameEnvironment.RootScene.Game.NextFrameActionPass);
                    }
                    // Shown over a snapshot of the game and scaled to the game view's horizontal
                    // scale; the await lasts until the popup closes.
                    var result = await this.CreateAndShowPopup<SharingPopupResult, AbstractNode>(
                        _loadingOverlayFactory, () => popup, showingBehavior: ShowingBehaviorHelper.ConfigureScale(ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior(), setting => setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X));
                }

                // Added whenever the predicate allowed a popup, even if no builder produced one.
                eventList.Add(new SimpleEventWithId("StartFreeSpinAfterClosedWelcomePopup"));
            }

            // If the component was disposed or stopped during the awaits, no events are sent and
            // the state machine is not resumed.
            if (!DisposeToken.IsCancellationRequested && !StopToken.IsCancellationRequested)
            {
                new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher, eventList.ToArray()).Execute();
                StateMachine.Resume();
            }
        }

        protected virtual FreeSpinsPopupBase CreateFreeSpinsPopupBase(SpinResponseEx currentResponse)
        {
            // Example: a response with NextSpinWillBeFirstFreeSpin true and no Builder returns
            // null, so the caller shows no popup.
            FreeSpinsPopupBase popup = null;
            if (currentResponse.Spin.NextSpinWillBeFirstFreeSpin)
            {
                if (Builder != null)
                {
                    popup = Builder.CreatePopup(MachinesUIFactory, currentResponse, StartGameResponse);
                }
            }
            else if (AdditionalBuilder != null)
            {
                popup = AdditionalBuilder.CreatePopup(MachinesUIFactory, currentResponse);
            }

            return popup;
        }

        public void InitData(Dictionary<string, object> data)
        {
            if (data == null)
            {
                return;
            }

            // Each key holds a scene path; a missing key leaves the builder that was set before
            // unchanged.
            if (data.ContainsKey("startFreespins"))
            {
                SetStartPopupBuilder(new StartFreeSpinPopupBuilder(Convert.ToString(data["startFreespins"])));
            }

            if (data.ContainsKey("retriggerFreespins"))
            {
                SetAdditionalPopupBuilder(new RetriggerFreeSpinPopupBuilder(Convert.ToString(data["retriggerFreespins"])));
            }
        }
    }
}
