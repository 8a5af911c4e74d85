using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace BRITEVEX.Payments.API.Contracts.Service
{
    /// <summary>
    /// Процесс покупки
    /// </summary>
    public interface IPaymentFlow
    {
        /// <summary>
        /// Процесс покупки через Деньги (канонический заход в процесс покупки)
        /// </summary>
        /// <param name="paymentType">тип покупки</param>
        /// <param name="mobileProductName">PlayMarket/Appstore id продукта </param>
        /// <param name="cost">цена покупки с учетом скидки</param>
        /// <param name="createTransactionFactory">Фабрика создании транзакции</param>
        /// <param name="token"></param>
        /// <returns>Результат покупки</returns>
        Task<PaymentFlowResult> Buy(PaymentType paymentType, string mobileProductName, double cost, System.Func<Task<CreateTransactionResult>> createTransactionFactory, System.Threading.CancellationToken token);

        /// <summary>
        /// Процесс покупки через Второй валюта
        /// </summary>
        /// <param name="controller">controller для которого делаете покупка</param>
        /// <param name="attributeId">optionPageAttributeId продукта на слотоклубе </param>
        /// <param name="cost">цена покупки с учетом скидки</param>
        /// <param name="sourceType">Источник покупки</param>
        /// <param name="currencyId">Валюта продукта</param>
        /// <param name="openPaymentPageIfNotEnoughMoney">открывать страницы покупок если не хватает второй валюта</param>
        /// <param name="showDefaultErrorPopup">показывать поп ошибка</param>
        /// <param name="resumePurchaseAfterRoog"></param>
        /// <param name="token"></param>
        Task<SecondCurrencySpendingResultType> BuyWithSecondCurrency(IControllerBase controller, long attributeId, double cost, TransactionSourceType sourceType, CurrencyId currencyId, bool openPaymentPageIfNotEnoughMoney = true, bool showDefaultErrorPopup = true, bool resumePurchaseAfterRoog = false, System.Threading.CancellationToken token = new System.Threading.CancellationToken());
        
        /// <summary>
        /// Процесс покупки через Второй валюта в ViewContext
        /// </summary>
        /// <param name="viewContext">viewContext для которого делаете покупка</param>
        /// <param name="attributeId">optionPageAttributeId продукта на слотоклубе </param>
        /// <param name="cost">цена покупки с учетом скидки</param>
        /// <param name="sourceType">Источник покупки</param>
        /// <param name="currencyId">Валюта продукта</param>
        /// <param name="openPaymentPageIfNotEnoughMoney">открывать страницы покупок если не хватает второй валюта</param>
        /// <param name="showDefaultErrorPopup">показывать поп ошибка</param>
        /// <param name="resumePurchaseAfterRoog"></param>
        /// <param name="token"></param>
        Task<SecondCurrencySpendingResultType> BuyWithSecondCurrencyInViewContext(IViewContext viewContext, long attributeId, double cost, TransactionSourceType sourceType, CurrencyId currencyId, bool openPaymentPageIfNotEnoughMoney = true, bool showDefaultErrorPopup = true, bool resumePurchaseAfterRoog = false, System.Threading.CancellationToken token = new System.Threading.CancellationToken());
        
        /// <summary>
        /// Процесс покупки через SlotoBucks контракт
        /// </summary>
        /// <param name="controller">controller для которого делаете покупка</param>
        /// <param name="optionPageAttributeId">optionPageAttributeId продукта на слотоклубе </param>
        /// <param name="paymentType">тип покупки</param>
        /// <param name="mobileProductName">PlayMarket/Appstore id продукта </param>
        /// <param name="cost">цена покупки с учетом скидки</param>
        /// <param name="optionalPrices"></param>
        /// <param name="createTransactionFactory"></param>
        /// <returns>Результат покупки</returns>
        Task<PaymentFlowResult> BuyWithSlotoBucks(IControllerBase controller, long optionPageAttributeId, PaymentType paymentType, string mobileProductName, double cost, Dictionary<CurrencyId, OptionalPrice> optionalPrices, System.Func<Task<CreateTransactionResult>> createTransactionFactory);

        /// <summary>
        /// Процесс покупки через Второй валюта + паймент транзакция
        /// </summary>
        /// <param name="createTransactionFactory"></param>
        /// <param name="cost">цена покупки с учетом скидки</param>
        /// <param name="sourceType">Источник покупки</param>
        /// <param name="currencyId">Валюта продукта</param>
        /// <param name="mobileProductName">PlayMarket/Appstore id продукта </param>
        /// <param name="paymentType">тип покупки</param>
        /// <param name="controller">controller для которого делаете покупка</param>
        /// <param name="handlePurchaseWithRoogOffer"></param>
        Task<SecondCurrencySpendingResultType> BuyWithSecondCurrencyWithTransaction(System.Func<Task<CreateTransactionResult>> createTransactionFactory, double cost, TransactionSourceType sourceType, CurrencyId currencyId, string mobileProductName, PaymentType paymentType, IControllerBase controller, bool handlePurchaseWithRoogOffer = true);
    }
}
