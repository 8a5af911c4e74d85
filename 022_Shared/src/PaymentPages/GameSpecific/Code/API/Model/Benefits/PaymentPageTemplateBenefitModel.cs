/*
 * Ties an SKU identifier, a position and a benefit type to one benefit data object. Callers read
 * the typed data through GetBenefitData. GetSkuModel builds a SkuModel lazily from the SKU
 * identifier and the data object's GetSkuDataModel, then caches it.
 */
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.SkuHandler.API.Model;
using SYDENOR.Common.Model;
using SkuId = SYDENOR.Common.Model.SkuId;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitModel : PaymentPageTemplateBenefitModelBase
    {
        public static readonly PaymentPageTemplateBenefitModel Empty = new PaymentPageTemplateBenefitModel();

        public readonly SkuId SkuId;
        public readonly int PositionId;
        public PaymentPageTemplateBenefitType Type;

        /// <summary>
        /// Empty holds the base Undefined instance, so GetBenefitData on Empty returns null when
        /// asked for any subclass type.
        /// </summary>
        private readonly PaymentPageTemplateBenefitDataModelBase _benefitData;
        private SkuModel _skuModel = SkuModel.Empty;

        private PaymentPageTemplateBenefitModel()
        {
            SkuId = SkuId.Unknown;
            Type = PaymentPageTemplateBenefitType.Undefined;
            _benefitData = PaymentPageTemplateBenefitDataModelBase.Undefined;
        }

        public PaymentPageTemplateBenefitModel(SkuId skuId, int positionId, PaymentPageTemplateBenefitType type, PaymentPageTemplateBenefitDataModelBase benefitData)
        {
            SkuId = skuId;
            PositionId = positionId;
            Type = type;
            _benefitData = benefitData;
        }

        /// <summary>
        /// Compares SkuId against exactly three identifiers; every other identifier gives false.
        /// </summary>
        public bool IsBooster { get { return SkuId == SkuId.StarDice || SkuId == SkuId.MegaBonanza || SkuId == SkuId.LevelBoom; } }

        public T GetBenefitData<T>() where T : PaymentPageTemplateBenefitDataModelBase
        {
            // Uses as, so asking for the wrong data type returns null instead of throwing.
            return _benefitData as T;
        }

        public SkuModel GetSkuModel()
        {
            // The model is built on the first call and cached. If the built model equals
            // SkuModel.Empty, it is rebuilt on the next call.
            if (_skuModel == SkuModel.Empty)
                _skuModel = new SkuModel(SkuId.ToStringSku(), _benefitData.GetSkuDataModel());
            return _skuModel;
        }
    }
}
