/*
 * Runs the progressive promotion panel on the reel scene when the promotion is enabled and its
 * view is valid. Initialization builds the view, registers the component as a slot-stop handler,
 * fills the view from the repository and shows it unless the game starts in free spins. While the
 * component is started, entering the parametrized request state plays a coin animation, and
 * general free spins hide the panel until they stop. On slot stops with collected icons it plays
 * icon, fly and increment animations and, on a progressive win, raises an event and shows a win
 * popup before refreshing the panel.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
    using System.Threading.Tasks;

    using Core.Controllers.Infra.Events;

    using Evtero.Actions.AbstractsActions;
    using Evtero.Actions.Interval;
    using Evtero.Ext;
    using Evtero.Scene.V3;

    using ReelsEngine.BaseGame.StateMachine.States;

    using Slots.Components.SpinActivityNotification.CustomEventsHandling;

    using BaseGame.Events;

    using AutofacExtensions.Controllers;

    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.View;

    using Networking.Model;

    using Resources;
    using MachinesUIFactory = BRITEVEX.Machines.UI.MachinesUIFactory;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using ProgressiveWinResult = global::BRITEVEX.Machines.Slots.Components.Promotions.Progressive.ProgressivePromotionType;

    internal class ProgressivePromotionPanelComponent : SlotComponentBase, IPromotionSlotStopHandler
    {
        private readonly PromotionsSlotStopHandlerComponent _slotStopHandler;
        private readonly ProgressivePromotionRepository _infoRepository;
        private readonly ProgressivePromotionPopupFactory _popupFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;

        /// <summary>
        /// Stays null when the promotion is disabled; each use below is reached only after
        /// PromoEnabled has been checked, either directly or through handler registration and
        /// subscriptions.
        /// </summary>
        private ProgressivePromotionPanelView _view;

        public ProgressivePromotionPanelComponent(PromotionsSlotStopHandlerComponent slotStopHandler, PromotionsRepositoryComponent repositoryComponent, IOverlayFactory loadingOverlayFactory, MachinesUIFactory resourceFactory)
        {
            _slotStopHandler = slotStopHandler;
            _infoRepository = repositoryComponent.GetRepository<ProgressivePromotionRepository>();

            _loadingOverlayFactory = loadingOverlayFactory;
            _popupFactory = new ProgressivePromotionPopupFactory(resourceFactory);
        }

        // ################################################################################################
        //       
        //                                      INIT
        //       
        // ################################################################################################

        protected override void OnInitialize()
        {
            if (_infoRepository.PromoEnabled)
            {
                _view = CreateView();
                // An invalid view means no slot-stop handler, no info and no event subscriptions
                // in OnStart.
                if (_view.Valid)
                {
                    _slotStopHandler.AddHandler(this);

                    _view.SetInfo(_infoRepository.Info);

                    // If the game resumes with free spins left, the panel stays hidden until
                    // StopGeneralFreeSpins shows it.
                    if (StartGameResponse.FreeSpins.Count == 0)
                    {
                        _view.Show();
                    }
                }
            }
        }
        protected virtual ProgressivePromotionPanelView CreateView()
        {
            // The reel scene must be a ContainerNode, or the cast throws InvalidCastException.
            return new ProgressivePromotionPanelView((ContainerNode)Scenes.ReelScene, GameEnvironment.ReelEngine);
        }

        // ################################################################################################
        //       
        //                                      START
        //       
        // ################################################################################################

        protected override void OnStart()
        {
            // PromoEnabled is tested first, so _view.Valid is never read while _view is null.
            if (_infoRepository.PromoEnabled && _view.Valid)
            {
                StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
            }
        }

        private void MakeRequestOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Started without waiting, so it runs alongside the request.
            Scenes.ReelScene.StartAction(_view.GetCoinsAnimation(_infoRepository.Info));
        }

        protected void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _view.Hide();
        }

        protected void OnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            _view.Show();
        }

        // ################################################################################################
        //       
        //                                      STOP
        //       
        // ################################################################################################

        protected override void OnStop()
        {
            // Unsubscribes even if OnStart skipped subscribing.
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }

        public async Task OnSlotStop()
        {
            if (_infoRepository.Icons.Count > 0)
            {
                // Awaited in the order icon, fly, increment, so the win check and popup come only
                // after the increment animation ends.
                await Scenes.ReelScene.StartSequenceAsync(new AbstractIntervalAction[]
                    {
                        _view.GetIconAnimation(_infoRepository.Icons),
                        _view.GetFlyAnimation(_infoRepository.Icons),
                        _view.GetIncrementAnimation(_infoRepository.Info)
                    });

                if (_infoRepository.WinResult != ProgressiveWinResult.None)
                {
                    GameEnvironment.SlotEventDispatcher.Dispatch(new OldProgressiveFinishedEvent());

                    SetViewContext(GameViewContext);

                    // Waits for the popup built for the win result and amount; the loading overlay
                    // factory is passed along to CreateAndShowPopup.
                    await this.CreateAndShowPopup(_loadingOverlayFactory,
                        () => _popupFactory.CreateAndInitialize(_infoRepository.WinResult).WithValue(_infoRepository.WinAmonut));

                    // Refreshed only after the popup closes; the coins are then reset for that win
                    // result.
                    _view.SetInfo(_infoRepository.Info);

                    _view.ResetCoins(_infoRepository.WinResult);
                }
            }
            else
            {
                // With no collected icons no animation plays; only the shown info is refreshed.
                _view.SetInfo(_infoRepository.Info);
            }
        }
    }
}
