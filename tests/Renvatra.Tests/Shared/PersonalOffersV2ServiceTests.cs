/*
 * Tests how the personal offers service turns the server's offer into its active offer. A stub API
 * returns whatever offer is stored in its field, and a stub asset service records each asset
 * request as "assetId/name" and answers with a small stream. The test fetches once with a full
 * offer and checks the chosen option, the image request and the change event, then swaps the
 * stored offer for one with id 0 and checks that the active offer and a second change event both
 * become null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.DynamicAssets;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.PersonalOffersV2.Api;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using BRITEVEX.Shared.PersonalOffersV2.Service;
using Xunit;
using LocalizedImagesUrls = BRITEVEX.Payments.API.Model.LocalizedImagesUrls;
using IPersonalOffersService = BRITEVEX.Shared.PersonalOffersV2.Contracts.Service.IPersonalOffersService;

namespace Renvatra.Tests.Shared
{
    public class PersonalOffersV2ServiceTests
    {
        /// <summary>
        /// GetPersonalOffer and Trigger both return the current Offer field, so the test changes
        /// what the server answers by assigning to it between calls; Purchase answers -1 and cancel
        /// answers an empty string.
        /// </summary>
        private sealed class Api : IPersonalOffersV2Api
        {
            public PersonalOfferV2 Offer;
            public Task<PersonalOfferV2> GetPersonalOffer() { return Task.FromResult(Offer); }
            public Task<string> CancelTakeOrLeaveOffer() { return Task.FromResult(string.Empty); }
            public Task<long> Purchase(int attributeId) { return Task.FromResult(-1L); }
            public Task<PersonalOfferV2> Trigger(int triggerId) { return Task.FromResult(Offer); }
            public Task<IDisposable> SubscribeActiveOfferChangedMessage(Func<PersonalOfferV2, Task> handler)
            {
                // A MemoryStream serves only as a disposable subscription handle; the handler is
                // never called, so no pushed messages reach the service here.
                return Task.FromResult<IDisposable>(new MemoryStream());
            }
        }

        private sealed class Assets : IDynamicAssetsService
        {
            public readonly List<string> Asked = new List<string>();
            public Task UpdateAssetsCache(string[] assetsIds) { return Task.CompletedTask; }
            public Task UpdateAssetsCacheIfNeeded(string[] assetsIds) { return Task.CompletedTask; }
            public Task<DynamicAssetsType> GetAssetType(string[] assetsId, string assetName) { return Task.FromResult(default(DynamicAssetsType)); }
            public Task<T> GetAsset<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class
            {
                // Each request appends the first asset id and the asset name joined by "/", which
                // lets the test assert exactly which images the service loaded.
                Asked.Add(assetsIds[0] + "/" + assetName);
                // Returns a three-byte stream cast with as, so for any T that a MemoryStream
                // cannot be cast to the result is null.
                return Task.FromResult(new MemoryStream(new byte[] { 1, 2, 3 }) as T);
            }
            /// <summary>
            /// Cached lookups go through GetAsset as well, so they are recorded the same way;
            /// CheckIfCached always answers false.
            /// </summary>
            public Task<T> GetAssetWithCache<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class { return GetAsset<T>(assetsIds, assetName, token); }
            public bool CheckIfCached(string[] assetsIds) { return false; }
            public string[] GetAssetNames(string[] assetIds) { return new string[0]; }
        }

        /// <summary>
        /// Builds an offer with two options: a 4.99 option first and a 9.99 option flagged as
        /// default whose bundle grants 5000 at a 50% discount from 2500. The test expects the
        /// service to pick the flagged option even though it is listed second.
        /// </summary>
        private static PersonalOfferV2 ServerOffer(long offerId)
        {
            return new PersonalOfferV2
            {
                offerId = offerId,
                timeToFinishInSec = 3600,
                paymentPage = new global::BRITEVEX.Shared.PersonalOffersV2.Model.PaymentPage
                {
                    // Asset id 501 is the id the test expects the background request to use,
                    // giving "501/background".
                    localizedImagesUrls = new LocalizedImagesUrls { assetId = 501 },
                    options = new List<PaymentPageOption>
                    {
                        new PaymentPageOption
                        {
                            cost = 4.99, mobileProductName = "po_small", pageAttributeId = 11,
                            bundle = new Bundle { bundleItems = new List<BundleItem> { new BundleItem { quantity = 1000 } } }
                        },
                        new PaymentPageOption
                        {
                            defaultOption = true, cost = 9.99, mobileProductName = "po_default", pageAttributeId = 77,
                            bundle = new Bundle
                            {
                                bundleItems = new List<BundleItem>
                                {
                                    new BundleItem { quantity = 5000, quantityWithoutDiscount = 2500, discountPercentage = 50 }
                                }
                            }
                        }
                    }
                }
            };
        }

        [Fact]
        public async Task GetActiveOffer_TakesTheServersOfferWithItsDefaultOption_AndDropsItWhenTheServerAnswersNone()
        {
            var api = new Api { Offer = ServerOffer(12) };
            var assets = new Assets();
            var service = new PersonalOffersV2Service(api, assets, new ExecutionStrategies(null, null));
            var changes = new List<PersonalOfferV2>();
            // Collects every value passed to ActiveOfferChanged, including null when the offer is
            // dropped.
            service.ActiveOfferChanged += changes.Add;

            var offer = await service.GetActiveOffer();

            Assert.Same(offer, service.ActiveOfferV2);
            Assert.Same(offer, ((IPersonalOffersService) service).ActiveOffer);
            Assert.Equal(12, offer.offerId);
            // 77 and "po_default" come from the option flagged defaultOption, not from the first
            // option with 11 and "po_small".
            Assert.Equal(77, offer.attributeId);
            Assert.Equal("po_default", offer.Offer.mobileProductID);
            // The coin amount is the bundle item's quantity of 5000, not its
            // quantityWithoutDiscount of 2500.
            Assert.Equal(5000, offer.Offer.offerCoinsAmount);
            // A timeToFinishInSec of 3600 places the end time about an hour after the fetch, so it
            // lies after the current UTC time.
            Assert.True(offer.EndTime > DateTime.UtcNow);
            Assert.Equal(new[] { "501/background" }, assets.Asked);
            Assert.Equal(new[] { offer }, changes);

            // The test expects an offer id of 0 to be taken as no offer: the service returns null,
            // clears ActiveOfferV2 and raises the change event with null.
            api.Offer = new PersonalOfferV2 { offerId = 0 };
            Assert.Null(await service.GetActiveOffer());
            Assert.Null(service.ActiveOfferV2);
            Assert.Equal(2, changes.Count);
            Assert.Null(changes[1]);
        }
    }
}
