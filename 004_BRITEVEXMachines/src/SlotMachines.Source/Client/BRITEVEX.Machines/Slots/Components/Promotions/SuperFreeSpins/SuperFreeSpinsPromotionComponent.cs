/*
 * Keeps the super free spins progress panel in step with the shared repository. On initialize, if
 * the promotion is enabled, it builds the view; when the panel node exists, it shows the stored
 * progress and shows the panel unless the game started with free spins pending. After each stop it
 * plays the step animation when progress rose, or sets the resting value otherwise. When free
 * spins end it resets progress if the round was super spins, and it hides the panel while general
 * free spins run.
 */
using Evtero.Actions;
using Evtero.Ext.Utils;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionComponent : SlotComponentBase
    {
        private readonly SuperFreeSpinsPromotionRepository _repository;
        private SuperFreeSpinsPromotionView _view;

        public SuperFreeSpinsPromotionComponent(PromotionsRepositoryComponent repositoryComponent,
            PromotionsSlotStopHandlerComponent slotStopHandler)
        {
            _repository = repositoryComponent.GetRepository<SuperFreeSpinsPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                _view = new SuperFreeSpinsPromotionView(Scenes);
                if (_view.IsValid)
                {
                    _view.SetProgres(_repository.SuperSpinsProgressValue);
                    if (StartGameResponse.FreeSpins.Count == 0)
                    {
                        _view.Show();
                    }
                }
            }
        }

        protected override void OnStart()
        {
            // When the promotion is disabled, _view is null, but && stops before it is
            // dereferenced.
            if (_repository.PromoEnabled && _view.IsValid)
            {
                StateMachine.Stop.Exited += StopOnExited;
                StateMachine.EndOfFreeSpins.Exited += EndOfFreeSpinsOnExited;

                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
            }
        }

        private void EndOfFreeSpinsOnExited()
        {
            if (_repository.IsSuperSpins)
            {
                // Zero makes the view post its "show_0" state.
                _view.SetProgres(0);
            }
        }

        private void StopOnExited()
        {
            // PromoEnabled can become false after a spin response clears the repository's icon id
            // and mode id. In that case the panel is hidden and the component unsubscribes.
            if (_repository.PromoEnabled)
            {
                if (_repository.IsProgressIncremented)
                {
                    // The step animation targets the new value, e.g. "show_4" after progress rises
                    // from 3 to 4.
                    _view.IncrementProgres(_repository.SuperSpinsProgressValue);
                }
                else
                {
                    _view.SetProgres(_repository.SuperSpinsProgressValue);
                }
            }
            else
            {
                if (_view.IsValid)
                {
                    _view.Hide();
                }

                // Removes all four subscriptions, so this handler does not run again.
                OnStop();
            }
        }

        private void OnStartFreeSpins(Networking.Model.SpinResponseEx response)
        {
            _view.Hide();
        }

        private void OnStopFreeSpins(Networking.Model.SpinResponseEx response)
        {
            _view.Show();
        }

        protected override void OnStop()
        {
            StateMachine.Stop.Exited -= StopOnExited;
            StateMachine.EndOfFreeSpins.Exited -= EndOfFreeSpinsOnExited;
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }
    }
}
