/*
 * Runs the scatter mini game when the state machine enters its scatter state. It shows the pick
 * animation, waits for the player's selection and sends that selection to the requestor. It then
 * reveals the outcome, shows a win popup that can lead to a sharing event, and restarts the spin.
 * If no response arrives, it resumes the state machine instead. OnStart and OnStop add and remove
 * the one handler, so it fires only while the component runs.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.WinCalculation.PaytableBased;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MiniBonusGames.EventsAndCheats;
using BRITEVEX.Machines.Slots.Generator.Recipes;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Messaging;
using BRITEVEX.Shared.Common.Messaging.Events;

namespace BRITEVEX.Machines.Slots.Games.Game317
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    internal class WitchyWinsScatterGameComponent : SlotComponentBase
    {
        private readonly ScatterMinigameRequestorComponent _scatterRequestor;
        private readonly WitchyWinsScatterGameAnimationComponent _scatterAnimation;
        private readonly IOverlayFactory _overlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly GameSession _gameSession;

        public WitchyWinsScatterGameComponent(
            ScatterMinigameRequestorComponent scatterRequestor, 
            WitchyWinsScatterGameAnimationComponent scatterAnimation,
            IOverlayFactory overlayFactory,
            MachinesUIFactory uiFactory,
            GameSession gameSession)
        {
            _scatterRequestor = scatterRequestor;
            _scatterAnimation = scatterAnimation;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _gameSession = gameSession;
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
        }

        protected override void OnStop()
        {
            // This must remove the same handler that OnStart added, or a restarted component would
            // handle each scatter twice.
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
        }

        /// <summary>
        /// The state machine moves on only through the DoStart or Resume call below, so every path
        /// through this handler ends in exactly one of them.
        /// </summary>
        private async void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            _scatterAnimation.ShowStart(current.ViewReels);

            var selected = await _scatterAnimation.WaitForSelection();
            _scatterAnimation.PlayScatterSound("scatter_item_click");
            // The selected index is sent to the server and later used to index PossibleWins.
            var response = await _scatterRequestor.DoRequest(selected);
            if (response != null)
            {
                // All possible wins go to the animation with the pick, so it can reveal both the
                // chosen prize and the others.
                await _scatterAnimation.ShowResult(response.PossibleWins, selected);
                // For example, selected 2 with PossibleWins {100, 250, 500} gives a popup showing
                // 500.
                await ShowScatterWinPopup(response.PossibleWins[selected]);

                // The flag is cleared before the same response is passed to DoStart, so the
                // restarted spin is not marked as a scatter again.
                current.IsScatter = false;
                StateMachine.DoStart(current);
            }
            else StateMachine.Resume();

            // This runs in both branches, after the popup has been closed or after Resume.
            _scatterAnimation.ShowFinish();
        }

        private async Task ShowScatterWinPopup(double totalWin)
        {
            SetViewContext(GameViewContext);
        	var popupOperation = await this.CreateAndShowPopup<SharingPopupResult>(
        		_overlayFactory, 
				() => _uiFactory
					.CreateAndInitialize<WitchyWinsScatterGamePopup>(ResourceManager)	
					.WithTotalWinText(totalWin.ToCommaSeparatedStringWithFractional())
					.WithAction(() => _scatterAnimation.HideAnimation()));
        
        	// The win amount is sent whether or not the popup operation completed.
        	Parent.DispatchDivingEvent(new WinAmountEvent(totalWin));
            // Result is read only from a completed operation, and a sharing is built only for Yes.
            if (popupOperation.IsCompleted)
            {
                var model = _gameSession.Games.GetById(GameId);
                // The cast to long drops the fraction, so a win of 1234.56 is shared as 1234.
                var sharing = popupOperation.Result == SharingPopupResult.Yes ? new MiniBonusGameSharing((long)totalWin, model.Name, model.GameId) : null;
                if (sharing != null)
                {
                    DispatchBubblingEvent(new GiftSharingEvent(sharing));
                }
            }
        }
    }
}
