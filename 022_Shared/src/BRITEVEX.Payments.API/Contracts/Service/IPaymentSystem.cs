using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace BRITEVEX.Payments.API.Contracts.Service
{
    /// <summary>
    /// Контракт паймент внутренних логики
    /// </summary>
    public interface IPaymentSystem
    {
        /// <summary>
        /// создание транзакции на сервере
        /// </summary>
        /// <param name="paymentType">тип покупки</param>
        /// <param name="mobileProductName">PlayMarket/Appstore id продукта </param>
        /// <param name="cost">цена транзакции</param>
        /// <param name="paymentPageId">paymentPageId</param>
        /// <param name="paymentOptionId">paymentOptionId</param>
        /// <param name="pageAttributeId">pageAttributeId</param>
        /// <param name="transactionSourceType">источник транзакции</param>
        /// <param name="additionalParams">дополнительная информация </param>
        /// <param name="gameId"></param>
        /// <param name="inAppId"></param>
        /// <param name="offerId"></param>
        Task<CreateTransactionResult> CreateTransaction(PaymentType paymentType, string mobileProductName, double cost, int paymentPageId, int paymentOptionId, long pageAttributeId, TransactionSourceType transactionSourceType, KeyValuePair<string, string>[] additionalParams, string gameId = null, string inAppId = "", string offerId = "");
        
        /// <summary>
        /// Создание транзакции на сервере для покупок через Пиггибанк
        /// </summary>
        /// <param name="mobileProductName">PlayMarket/Appstore id продукта </param>
        /// <param name="cost">цена транзакции</param>
        /// <param name="paymentPageId">paymentPageId</param>
        /// <param name="paymentOptionId">paymentOptionId</param>
        /// <param name="pageAttributeId">pageAttributeId</param>
        /// <param name="transactionSourceType">источник транзакции</param>
        /// <param name="stopToken">остановить выполнения, при достижении результата метода</param>
        Task<CreateTransactionResult> CreateTransactionForPiggy(string mobileProductName, double cost, int paymentPageId, int paymentOptionId, long pageAttributeId, System.Threading.CancellationToken stopToken, TransactionSourceType transactionSourceType);

        /// <summary>
        /// Детализирование страница покупок
        /// </summary>
        /// <param name="paymentPageType">тип страницы</param>
        /// <param name="additionalParameters">дополнительная информация</param>
        /// <param name="withSilentReconnect">использовать тихое переподключания для рекуерста</param>
        /// <param name="withSessionCare">использовать подержки сессии</param>
        /// <typeparam name="TSkuData">ансамбль товаров</typeparam>
        Task<PaymentPage<TSkuData>> GetPaymentPage<TSkuData>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters = null, bool withSilentReconnect = true, bool withSessionCare = true);

        /// <summary>
        /// Детализирование страница покупок
        /// </summary>
        /// <param name="paymentPageType">тип страницы</param>
        /// <param name="additionalParameters">дополнительная информация</param>
        /// <param name="numberOfRetries">количество попыток повторения для метода</param>
        /// <typeparam name="TSkuData">ансамбль товаров</typeparam>
        Task<PaymentPage<TSkuData>> GetPaymentPage<TSkuData>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, int numberOfRetries);
        
        /// <summary>
        /// Детализирование страница покупок
        /// </summary>
        /// <param name="paymentPageType">тип страницы</param>
        /// <param name="additionalParameters">дополнительная информация</param>
        /// <param name="viewContext">viewContext для отслеживания жизненного цикла</param>
        /// <param name="stopToken">остановить выполнения, при достижении результата метода</param>
        /// <typeparam name="TSkuData">ансамбль товаров</typeparam>
        Task<PaymentPage<TSkuData>> GetPaymentPage<TSkuData>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, IViewContext viewContext, System.Threading.CancellationToken stopToken);
        
        /// <summary>
        /// Детализирование страницы покупок для Пиггибанка
        /// </summary>
        /// <param name="stopToken">остановить выполнения, при достижении результата метода</param>
        /// <param name="viewContext">viewContext для отслеживания жизненного цикла</param>
        Task<PaymentPage<object>> GetPaymentPageForPiggy(System.Threading.CancellationToken stopToken = default(System.Threading.CancellationToken), IViewContext viewContext = null);
        
        /// <summary>
        /// Детализирование страницы покупок V3
        /// </summary>
        /// <param name="paymentPageType">тип страницы</param>
        /// <param name="additionalParameters">дополнительная информация</param>
        /// <param name="stopToken">остановить выполнения, при достижении результата метода</param>
        Task<PaymentPageV3> GetPaymentPageV3(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, System.Threading.CancellationToken stopToken);
        
        /// <summary>
        /// Отменить транзакцию
        /// </summary>
        /// <param name="transactionId"></param>
        Task CancelTransaction(string transactionId);
    }
}
