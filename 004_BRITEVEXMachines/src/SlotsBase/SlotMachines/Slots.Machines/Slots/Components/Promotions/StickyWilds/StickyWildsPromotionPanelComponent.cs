/*
 * Shows a promo panel on the reel scene outside free spins and hides it while general free spins
 * run. The view is created in OnInitialize and initialised only when the game starts with no free
 * spins pending. OnStart subscribes to the slot state's free spin start and stop events, and
 * OnStop unsubscribes.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    // ReSharper disable once UnusedMember.Global
    internal class StickyWildsPromotionPanelComponent : SlotComponentBase
    {
        private readonly StickyWildsPromotionRepository _promoInfo;

        private StickyWildsPromotionPanelView _view;

        public StickyWildsPromotionPanelComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _promoInfo = repositoryComponent.GetRepository<StickyWildsPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            if (_promoInfo.PromoEnabled)
            {
                _view = new StickyWildsPromotionPanelView(Scenes.ReelScene);

                if (_view.Valid && StartGameResponse.FreeSpins.Count == 0)
                {
                    _view.Init();
                }
            }
        }

        protected override void OnStart()
        {
            // PromoEnabled is tested first, so _view, which stays null when the promotion is off,
            // is never dereferenced here.
            if (_promoInfo.PromoEnabled && _view.Valid)
            {
                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
            }
        }

        private void OnStartFreeSpins(SpinResponseEx response)
        {
            _view.Hide();
        }

        private void OnStopFreeSpins(SpinResponseEx response)
        {
            _view.Show();
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }
    }
}
