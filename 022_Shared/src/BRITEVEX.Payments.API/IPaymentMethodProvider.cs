using InAppPurchases;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API
{
    /// <summary>
    /// Определение поставщика пейментов по типу покупки
    /// </summary>
    public interface IPaymentMethodProvider
    {
        PaymentMethod GetPaymentMethod(PurchaseType purchaseType);
    }
}
