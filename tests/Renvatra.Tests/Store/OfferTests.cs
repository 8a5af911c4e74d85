/*
 * These tests check the personal offer, the day's promotion and how promotion lists are read. The
 * first two tests load the lobby from LobbyShell against the stub game server and store, and share
 * _host.Server, _lobby and _session. They wait through RunThrough for the offer to arrive, then
 * buy it twice through PaymentFlow and compare the server's balance between the two buys. The last
 * three tests skip the lobby and build the promotions update service on small fakes, or read
 * promotion JSON directly with Newtonsoft.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PersonalOffers.Service;
using Com.Android.Vending.Billing;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;
using PromotionModel = BRITEVEX.Promotions.Model.PromotionModel;
using PromotionsRepository = BRITEVEX.Promotions.Repository.PromotionsRepository;

namespace Renvatra.Tests.Store
{
    // The lobby's load gives the player its personal offer (shown once, on its login, bought once) and the day's promotions.
    [Collection("Android device")]
    public class OfferTests : LobbyShell
    {
        [Fact]
        public void The_lobby_load_shows_the_players_personal_offer_and_holds_the_days_promotion()
        {
            // The server's clock is pinned to one captured instant, so the day promotion the
            // server gives out during the load is the same one that DayPromotion(now) builds in
            // the assertion, even when a day boundary passes mid-test.
            var now = DateTime.UtcNow;
            _host.Server.Clock = () => now;
            LoadTheLobby();
            var offers = _lobby.Resolve<PersonalOffersService>();

            // The offer only appears some time after the load, so the check is repeated through
            // RunThrough instead of being read once.
            Assert.True(RunThrough(() => offers.ActiveOffer != null), "no offer shown");
            Assert.Equal(GameServer.PersonalOfferId, offers.ActiveOffer.Offer.offerId);
            Assert.True(_session.Promotions.IsEnabled((GamePromotion)GameServer.DayPromotion(now)));
        }

        [Fact]
        public void The_once_only_offer_bought_and_paid_is_refused_the_second_time()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var offers = _lobby.Resolve<PersonalOffersService>();
            Assert.True(RunThrough(() => offers.ActiveOffer != null), "no offer shown");
            var offer = offers.ActiveOffer.Offer;
            // The price string is built from the offer's cost, so a cost of 4.99 gives "$4.99",
            // and the offer's own product id is used.
            PlayStore.AddProduct(offer.mobileProductID, "inapp", "$" + offer.offerCoinsCost, "Offer");
            var system = _lobby.Resolve<PaymentSystem>();
            // bought as BuyPersonalOfferController buys it, the store paid each time
            PaymentFlowStatus Buy()
            {
                // Each attempt arms a paid purchase first, so the second refusal can only come
                // from creating the transaction, not from an unpaid store.
                PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
                // The last argument is the factory that creates the offer's transaction on the
                // server, which the second call expects to fail.
                return Run(() => _lobby.Resolve<PaymentFlow>().Buy(PaymentType.PersonalOffer, offer.mobileProductID, offer.offerCoinsCost,
                    () => system.CreateTransactionFromOffer(offer.offerId, offer.mobileProductID, offer.offerCoinsCost))).Status;
            }

            Assert.Equal(PaymentFlowStatus.Completed, Buy());
            // The balance is taken after the first purchase, so the refused second buy must leave
            // it exactly as it was.
            var bought = _host.Server.BalanceOf(UserId);
            Assert.Equal(PaymentFlowStatus.CreateTransactionFailed, Buy());
            Assert.Equal(bought, _host.Server.BalanceOf(UserId));
        }

        /// <summary>
        /// The fake counts its calls and answers with a task that is already complete and holds an
        /// empty list.
        /// </summary>
        private sealed class PromotionsApi : BRITEVEX.Promotions.Api.IPromotionsApi
        {
            public int Calls;
            public Task<IReadOnlyCollection<PromotionModel>> GetAllActivePromotions()
            {
                Calls++;
                return Task.FromResult<IReadOnlyCollection<PromotionModel>>(new PromotionModel[0]);
            }
        }

        /// <summary>
        /// The fake keeps whatever repository it is given; the tests never read it back.
        /// </summary>
        private sealed class PromotionProvider : BRITEVEX.Promotions.Contracts.IPromotionProvider
        {
            public PromotionsRepository Promotions { get; private set; }
            public void UpdateState(PromotionsRepository promotions) { Promotions = promotions; }
        }

        // an update the promotions API answers at once leaves no update running: the next one asks the API again
        [Fact]
        public void Promotions_updated_at_once_are_asked_for_again_on_the_next_update()
        {
            var api = new PromotionsApi();
            // The config JSON sets the refresh delay to zero, so with the fake's finished task
            // both updates can finish before they return.
            var service = new BRITEVEX.Promotions.PromotionsUpdateService(api, new PromotionProvider(),
                Jobs.SmallRulesTests.Config("{\"promotions\":{\"delay_before_refresh_ms\":0}}"));

            Assert.True(service.UpdatePromotions().IsCompleted);
            Assert.True(service.UpdatePromotions().IsCompleted);
            // Two calls prove that the second update went to the API and was not folded into the
            // first one.
            Assert.Equal(2, api.Calls);
        }

        // a promotion the server sends without its data is read as off, and the promotions after it are read still
        [Fact]
        public void A_promotion_without_its_data_is_read_as_off_and_the_next_one_still_read()
        {
            // The first entry has no data key at all, while the second has an empty data object;
            // only the second is expected to count as active.
            var promotions = Newtonsoft.Json.JsonConvert.DeserializeObject<BRITEVEX.Promotions.Model.Promotions>(
                "[{\"id\":1,\"type\":\"MultiplyXp\",\"expiry\":0},{\"id\":8,\"type\":\"TurboSpecialBonus\",\"expiry\":0,\"data\":{}}]");

            Assert.Equal(2, promotions.Count);
            Assert.False(promotions[0].IsActive);
            Assert.True(promotions[1].IsActive);
        }

        // a promotion of a known id that comes without its data is read as inactive, and the rest of the list is read
        [Fact]
        public void A_known_promotion_without_data_is_read_inactive_beside_the_others()
        {
            // The unqualified Promotions is the lobby API model, not the Model type read in the
            // test above, and it exposes a lowercase active field.
            var promotions = Newtonsoft.Json.JsonConvert.DeserializeObject<Promotions>(
                "[{\"id\":1,\"active\":true},{\"id\":1,\"active\":true,\"data\":{\"multiplier\":2}}]");

            Assert.False(promotions[0].active);
            // GetData reads the data object as MultiplyXpData, so {"multiplier":2} gives 2.
            Assert.Equal(2, promotions[1].GetData<MultiplyXpData>().multiplier);
        }
    }
}
