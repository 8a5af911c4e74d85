/*
 * Owns one instance of every promotion repository and keeps them current for the slot. On
 * initialize, each repository reads the start-game response, and those that then report enabled
 * are remembered. After start, each spin response entering the make-request state is passed only
 * to those enabled repositories. Other components fetch a repository by type through
 * GetRepository, so all of them share one instance and its state. The state-machine subscription
 * is added in OnStart and removed in OnStop.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public class PromotionsRepositoryComponent : SlotComponentBase, IPromotionRepositoryProvider, IPromotionEnabledProvider
    {
        /// <summary>
        /// One instance per repository type. GetRepository returns the first match, so a second
        /// instance of the same type would never be reached.
        /// </summary>
        private readonly IPromotionRepository[] _all = new IPromotionRepository[]
        {
            new FastCash.FastCashPromotionRepository(),
            new Progressive.ProgressivePromotionRepository(),
            new StackedScatter.StackedScatterPromoRepository(),
            new StickyWilds.StickyWildsPromotionRepository(),
            new SuperBonus.SuperBonusPromotionRepository(),
            new SuperFreeSpins.SuperFreeSpinsPromotionRepository(),
            new StickyScatter.StickyScatterPromoRepository(),
            new JackpotJonesGameMania.JackpotJonesGameManiaPromoRepository(),
            new BetSelector.BetSelectorPromoRepository(),
            new AdonisPromo.AdonisPromoRepository(),
            new VegasCashPromo.VegasCashPromoRepository(),
            new ChilliLocoLucyPromo.ChilliLocoLucyPromoRepository(),
            new GoldKnoxPromo.GoldKnoxPromoRepository(),
            new LovePandaStickyWildPromo.LovePandaStickyWildsPromotionRepository(),
            new SorcererElementsPromo.SorcererElementsPromoRepository(),
            new MammothPromo.MammothPromoRepository(),
            new OrientalSecretsPromo.OrientalSecretsPromoRepository(),
            new NashvilleNightsPromo.NashvilleNightsPromoRepository(),
            new SakuraLegendsPromo.SakuraLegendsPromoRepository(),
            new UnfortunateMonstersPromo.UnfortunateMonstersPromoRepository(),
            new EasternCashPromo.EasternCashPromoRepository(),
            new TimeToCash.TimeToCashPromoRepository()
        };

        /// <summary>
        /// Filled only during OnInitialize. A repository that was disabled at that point never
        /// receives spin responses, even if a later response would enable it.
        /// </summary>
        private readonly List<IPromotionRepository> _enabled = new List<IPromotionRepository>();

        public T GetRepository<T>() where T : IPromotionRepository
        {
            // OfType also matches subclasses of T. First throws InvalidOperationException if the
            // array holds no repository of type T.
            return _all.OfType<T>().First();
        }

        public bool IsPromotionEnabled<T>() where T : IPromotionRepository
        {
            return GetRepository<T>().PromoEnabled;
        }

        protected override void OnInitialize()
        {
            foreach (var c in _all)
            {
                c.Initialize(StartGameResponse);

                // Checked after Initialize because PromoEnabled depends on data read from the
                // start response.
                if (c.PromoEnabled)
                {
                    _enabled.Add(c);
                }
            }
        }

        protected override void OnStart()
        {
            StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
        }

        private void MakeRequestOnParamedEntered(Networking.Model.SpinResponseEx current, Networking.Model.SpinResponseEx previous)
        {
            // Repositories receive the response in the order of the array.
            foreach (var r in _enabled)
            {
                r.SetResponse(current);
            }
        }

        protected override void OnStop()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
        }
    }
}
