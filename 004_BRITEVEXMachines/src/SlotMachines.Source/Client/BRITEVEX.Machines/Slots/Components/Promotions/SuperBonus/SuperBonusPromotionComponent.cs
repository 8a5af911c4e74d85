/*
 * Drives the super bonus progress panel on the reels. On initialize, if the promotion is enabled,
 * it builds the view; when the view's resources exist, it sets the stored progress and shows the
 * panel unless the game started with free spins pending. After each stop it animates a progress
 * increase or sets the value directly, it resets progress after a bonus round that was a super
 * bonus, and it hides the panel during general free spins. Handlers are subscribed only when the
 * promotion is enabled and the resources are valid.
 */
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperBonus
{
    internal class SuperBonusPromotionComponent : SlotComponentBase
    {
        private readonly SuperBonusPromotionRepository _repository;
        private SuperBonusPromotionView _view;
        private SuperBonusPromotionActionSource _actionSource;

        public SuperBonusPromotionComponent(
            PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<SuperBonusPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                _view = new SuperBonusPromotionView(Scenes.ReelScene);
                
                if (_view.AreResourcesValid)
                {
                    _actionSource = new SuperBonusPromotionActionSource(_view, _repository.SuperBonusProgressSize);
                    _view.SetProgress(_repository.SuperBonusProgressValue, _repository.SuperBonusProgressSize);

                    // A pending free spins count at start means the game resumes inside free
                    // spins, so the panel stays hidden until StopGeneralFreeSpins shows it.
                    if (StartGameResponse.FreeSpins.Count == 0)
                    {
                        _view.Show();
                    }
                }

                // The icon id is added even when the view resources are invalid, so the promotion
                // icon still counts as a bonus icon.
                Params.BonusIcons.Add(_repository.IconId);
            }
        }

        protected override void OnStart()
        {
            // When the promotion is disabled, _view is null, but && stops before it is
            // dereferenced.
            if (_repository.PromoEnabled && _view.AreResourcesValid)
            {
                StateMachine.Stop.Exited += StopOnExited;
                StateMachine.Bonus.Exited += BonusOnExited;
                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
            }
        }

        private void OnStopFreeSpins(Networking.Model.SpinResponseEx response)
        {
            _view.Show();
        }

        private void OnStartFreeSpins(Networking.Model.SpinResponseEx response)
        {
            _view.Hide();
        }

        private void BonusOnExited()
        {
            if (_repository.IsSuperBonus)
            {
                // Only a bonus round that the repository marked as a super bonus empties the bar.
                _view.SetProgress(0, _repository.SuperBonusProgressSize);
            }
        }

        private void StopOnExited()
        {
            if (_repository.PromoEnabled)
            {
                if (!StopToken.IsCancellationRequested)
                {
                    if (!DisposeToken.IsCancellationRequested)
                    {
                        // If the repository saw progress grow on this spin, the full progress
                        // animation runs; otherwise the bar is set to the current value without
                        // animation.
                        if (_repository.IsProgressIncremented)
                        {
                            _view.ProgressBar.StartAction(_actionSource.GetProgressAction(
                                _repository.SuperBonusProgressValue,
                                _repository.IsSuperBonus,
                                _repository.SuperBonusIconsPositionsOnReels));
                        }
                        else
                        {
                            _view.SetProgress(_repository.SuperBonusProgressValue,
                                _repository.SuperBonusProgressSize);
                        }

                        // Returning here keeps the subscriptions alive for the next stop.
                        return;
                    }
                }
            }

            // Reached when the promotion has turned disabled or when a stop or dispose token is
            // cancelled: the panel is hidden and the component unsubscribes.
            if (_view.AreResourcesValid)
            {
                _view.Hide();
            }

            // Calling OnStop unsubscribes all four handlers, so the component no longer reacts to
            // stops, bonus rounds or free spins.
            OnStop();
        }

        protected override void OnStop()
        {
            StateMachine.Stop.Exited -= StopOnExited;
            StateMachine.Bonus.Exited -= BonusOnExited;
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }
    }
}
