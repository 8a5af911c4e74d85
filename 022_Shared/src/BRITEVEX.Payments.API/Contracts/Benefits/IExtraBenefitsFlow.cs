using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using System.Threading;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using System.Collections.Generic;

namespace BRITEVEX.Payments.API.Contracts.Benefits
{
    /// <summary>
    /// Базовый контракт для любых Бенефитов с возможностью покупом (деньги, голд, второй валюта) + нужен Пейментный Контроллер для создание поянвления Паймент пеңӷй
    /// </summary>
    public interface IExtraBenefitsFlow
    {
        double PurchaseCost { get; }
        string DynamicAssetId { get; }
        bool CanBePurchaseWithSlotoBucks { get; }
        string FormattedCostWithCurrencySign { get; }

        /// <summary>
        /// Покупка в реальны деньги
        /// </summary>
        /// <param name="transactionSourceType">Источник покупки</param>
        /// <param name="paymentType">Тип Payments</param>
        /// <param name="dialogName">Название Паймент Попапа для которого вам нужен Payments Pipeline</param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<PaymentFlowResult> BuyWithMoney(TransactionSourceType transactionSourceType, PaymentType paymentType, string dialogName, CancellationToken token);

        /// <summary>
        /// Покупка через SlotoBucks (минимальный отгрузки оболочки компоненты)
        /// </summary>
        /// <param name="controller">Controller для которого делаете покупка</param>
        /// <param name="transactionSourceType">Источник покупки</param>
        /// <param name="paymentType">Тип Payments</param>
        /// <param name="dialogName">Название Паймент Попапа для которого вам нужен Payments Pipeline</param>
        /// <returns></returns>
        Task<PaymentFlowResult> BuyWithSlotoBucks(IControllerBase controller, TransactionSourceType transactionSourceType, PaymentType paymentType, string dialogName);

        /// <summary>
        /// Просмотр страницы покупок (Gem Store)
        /// </summary>
        /// <param name="type">тип страницы)</param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        Task<bool> GetPaymentPage(PaymentPageType type, KeyValuePair<string, string>[] additionalParameters);
        void TrackImpressionSuccess(string dialogName);
        void TrackUserActionCanceled(string dialogName);

        /// <summary>
        /// Отрисовка GemsBar
        /// </summary>
        /// <param name="containerNode">Контейнер куда вы хотите впихнуть</param>
        /// <param name="ppType"></param>
        void SetupExtraBenefitsBox(ContainerNode containerNode, PaymentPageType ppType);
    }
}
