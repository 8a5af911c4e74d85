/*
 * Wraps one benefit model for a version-two card, exposing its sku, position and typed data and
 * deciding whether the benefit is shown. IsVisible needs both conditions: the sku must be one of
 * eight listed ids, and the benefit type must be Main or Key. For example, a Main benefit with an
 * unlisted sku stays hidden.
 */
using System;
using System.Linq;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using SkuId = SYDENOR.Common.Model.SkuId;
using BRITEVEX.SkuHandler.API.Model;

namespace PaymentPageTemplate.ViewModel
{
    public class PaymentPageTemplateCardV2BenefitViewModel
    {
        private readonly PaymentPageTemplateBenefitModel _model;

        /// <summary>
        /// Shared placeholder built on the model's Empty instance.
        /// </summary>
        public static readonly PaymentPageTemplateCardV2BenefitViewModel Empty = new PaymentPageTemplateCardV2BenefitViewModel(PaymentPageTemplateBenefitModel.Empty);
        public PaymentPageTemplateBenefitModel BenefitModel => _model;
        public SkuId SkuId => _model.SkuId;
        public int PositionId => _model.PositionId;

        public bool IsVisible => _visibleSkuIds.Contains(_model.SkuId)
                                 && _visibleTypes.Contains(_model.Type);
            
        /// <summary>
        /// Both lookup arrays are instance fields, so each view model allocates its own copy; LINQ
        /// Contains searches them linearly.
        /// </summary>
        private readonly PaymentPageTemplateBenefitType[] _visibleTypes =
        {
            PaymentPageTemplateBenefitType.Main,
            PaymentPageTemplateBenefitType.Key
        };

        private readonly SkuId[] _visibleSkuIds =
        {
            SkuId.Coins,
            SkuId.Gems,
            SkuId.ExtraPicks,
            SkuId.Hints,
            SkuId.DoorsExtraTickets,
            SkuId.SnakesDiceRoll,
            SkuId.SlotoCards,
            SkuId.HiddenObjectTimeBooster
        };

        public PaymentPageTemplateCardV2BenefitViewModel(PaymentPageTemplateBenefitModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Typed data and sku lookups are passed straight to the wrapped model.
        /// </summary>
        public T GetBenefitData<T>() where T : PaymentPageTemplateBenefitDataModelBase
        {
            return _model.GetBenefitData<T>();
        }

        public SkuModel GetSkuModel()
        {
            return _model.GetSkuModel();
        }
    }
}
