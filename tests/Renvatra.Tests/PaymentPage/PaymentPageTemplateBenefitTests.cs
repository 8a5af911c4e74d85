/*
 * Turns JSON page config into benefit and card models. Newtonsoft fills the DTOs, and
 * PaymentPageTemplateBenefitModelBuilder, given a list of per-type data builders, produces a
 * benefit model with its typed data and its sku model. In these tests skuId 0 yields coins data,
 * skuId 146 yields pachinko data, and a benefit of type bonus comes back as the shared Empty. The
 * card test stacks the builders: the option builder uses the benefit builder, and the card builder
 * uses both.
 */
using BRITEVEX.SkuHandler.API.Model.Data;
using Newtonsoft.Json;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response;
using PaymentPageTemplate.Model.BenefitData.Builder;
using PaymentPageTemplate.Model.Builder;
using SYDENOR.Common.Model;
using Xunit;

namespace Renvatra.Tests.PaymentPage
{
    public class PaymentPageTemplateBenefitTests
    {
        /// <summary>
        /// Makes a fresh benefit builder on each call, registering only the coins and pachinko data
        /// builders.
        /// </summary>
        private static PaymentPageTemplateBenefitModel Build(string json)
        {
            var dto = JsonConvert.DeserializeObject<PaymentPageTemplateBenefitDto>(json);
            var builder = new PaymentPageTemplateBenefitModelBuilder(new IPaymentPageTemplateBenefitDataModelBuilder[] { new PaymentPageTemplateBenefitCoinsModelBuilder(), new PaymentPageTemplateBenefitDataPachinkoModelBuilder() });
            return builder.Build(dto);
        }

        [Fact]
        public void CoinsBenefitFromPageConfigKeepsAmountDiscountAndSku()
        {
            // wasQuantity 4000 should become WasAmount and percentage 25 should give HasDiscount,
            // while promocodePercentage 0 is expected to give no promo code.
            var benefit = Build("{\"skuId\":0,\"positionId\":2,\"type\":\"main\",\"benefitData\":{\"quantity\":5000,\"discount\":{\"percentage\":25,\"promocodePercentage\":0,\"wasQuantity\":4000}}}");

            Assert.Equal(SkuId.Coins, benefit.SkuId);
            Assert.Equal(PaymentPageTemplateBenefitType.Main, benefit.Type);
            var coins = benefit.GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>();
            Assert.Equal(5000, coins.Amount);
            Assert.Equal(4000, coins.WasAmount);
            Assert.True(coins.HasDiscount);
            Assert.False(coins.HasPromoCode);
            var sku = benefit.GetSkuModel();
            Assert.Equal("0", sku.SkuId);
            Assert.Equal(5000, sku.GetData<SkuDataAmountModel>().Amount);
        }

        [Fact]
        public void PachinkoBenefitWithoutDataStillGivesItsSku()
        {
            // With no benefitData at all, the sku model still carries pachinko data, whose BoardId
            // is an empty string rather than null.
            var sku = Build("{\"skuId\":146,\"positionId\":1,\"type\":\"main\"}").GetSkuModel();

            Assert.Equal("146", sku.SkuId);
            Assert.Equal(string.Empty, sku.GetData<SkuDataPachinkoModel>().BoardId);
        }

        [Fact]
        public void BenefitOfUnknownItemTypeIsDropped()
        {
            // Assert.Same checks that the returned instance is Empty itself, not an equal copy.
            Assert.Same(PaymentPageTemplateBenefitModel.Empty, Build("{\"skuId\":0,\"positionId\":1,\"type\":\"bonus\",\"benefitData\":{\"quantity\":10}}"));
        }

        [Fact]
        public void SingleCardWithoutBundleItemsIsBuiltFromItsOption()
        {
            var benefits = new PaymentPageTemplateBenefitModelBuilder(new IPaymentPageTemplateBenefitDataModelBuilder[] { new PaymentPageTemplateBenefitCoinsModelBuilder() });
            // The option builder reuses the Features fake from the loyalty extender tests; its
            // last argument, like the card builder's, is null.
            var options = new PaymentPageTemplateOptionModelBuilder(benefits, new Renvatra.Tests.Arena.LoyaltyExtenderTests.Features(), null);
            var dto = JsonConvert.DeserializeObject<PaymentPageTemplateCardDto>("{\"type\":\"single\",\"options\":[{\"cost\":4.99,\"currencyId\":104,\"mobileProductName\":\"coins_1\",\"prices\":[]," +
                "\"mainBundleItems\":[{\"skuId\":0,\"positionId\":1,\"type\":\"main\",\"benefitData\":{\"quantity\":5000}}]}]}");

            var card = new PaymentPageTemplateCardModelBuilder(options, benefits, null).Build(dto);

            Assert.Equal(PaymentPageTemplateCardType.Single, card.Type);
            Assert.Equal(4.99, Assert.Single(card.Options).Cost);
        }
    }
}
