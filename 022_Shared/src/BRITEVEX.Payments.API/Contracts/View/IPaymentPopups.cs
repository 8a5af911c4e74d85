using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Contracts.Controller;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Contracts.View
{
    /// <summary>
    /// Визуальное отображения (из-за визуальное в определенных случаях требовать <see cref="IViewContext"/>
    /// </summary>
    public interface IPaymentPopups
    {
        Task ChooseAndShowPurchaseFailedPopup(IControllerBase controller, InAppPurchases.IPayment<PaymentExtra> payment, IViewContext viewContext = null);
        Task ShowGenericPurchaseFailedPopup(IControllerBase controller, string message, IViewContext viewContext = null);
        Task ShowPaymentsRestrictedPopup(IControllerBase controller, IViewContext viewContext = null);
        Task ShowPurchaseFailedPopup(IControllerBase controller, string bottomLineText = "", IViewContext viewContext = null);
        Task ShowSmallGenericPopup(IControllerBase controller, string title, string message, string button, IViewContext viewContext = null);
        Task ShowSmallGenericPopupInViewContext(IViewContext viewContext, string title, string message, string button);
        Task ShowSuccessBoostersPopup(IControllerBase controller, int boosterType, int seconds, double cost, long srPoints, double clubPoints, IViewContext viewContext = null, bool purchaseWithGiftCard = false);
        Task ShowSuccessBoostersPopup(IControllerBase controller, string boosterName, int seconds, double cost, long srPoints, double clubPoints, IViewContext viewContext = null, bool purchaseWithGiftCard = false);
        Task ShowSuccessPopup(IControllerBase controller, double coinsAmount, double cost, long srPoints, double clubPoints, long hintsOfferAmount, IViewContext viewContext = null, bool purchaseWithGiftCard = false, bool purchaseWithStamp = false, long extraPicksPoints = 0, long doorsExtraTickets = 0, double slotoBucks = 0, bool needUpdateCoinsBalance = true);
        /// <summary>
        /// Попап с поздравлениями в удачной покупке (poping up if user InApp payment success)
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        Task ShowSuccessPopupWithoutMainBenefit(PaymentSuccessPopupParameters parameters);
    
        /// <summary>
        /// Попап с поздравлениями в удачной покупке c дополнительной валутой
        /// </summary>
        /// <param name="parameters"></param>
        Task ShowSuccessCoinsAndSecondCurrencyPopup(PaymentSuccessPopupParameters parameters);
        
        /// <summary>
        /// Попап с поздравлениями в удачной покупке с жестом завидным напитком
        /// </summary>
        /// <param name="controller">controller для которого делаете покупка</param>
        Task ShowSuccessPopupWithDrinkOnUs(IControllerBase controller, double coinsAmount, double cost, long srPoints, double clubPoints, double slotoBucks = 0, IViewContext viewContext = null, bool purchaseWithStamp = false);
        
        /// <summary>
        /// Попап с поздравлениями в удачной покупке c дополнительной валутой
        /// </summary>
        /// <param name="parameters"></param>
        Task ShowSuccessCoinsAndSecondCurrencyPopupWithDrinkOnUs(PaymentSuccessPopupParameters parameters);
    
        /// <summary>
        /// Попап с поздравлениями в удачной покупке дополнительной валутой
        /// </summary>
        /// <param name="controller">controller для которого делаете покупка</param>
        /// <param name="secondCurrencyAmount">Количество валюты</param>
        /// <param name="cost">Цена покупки</param>
        /// <param name="srPoints">Очки спинов</param>
        /// <param name="clubPoints">очки клуб</param>
        /// <param name="hintsOfferAmount">офер подсказок</param>
        /// <param name="slotoBucks">сумма слотобаксов</param>
        /// <param name="viewContext"></param>
        /// <param name="purchaseWithGiftCard">Используете ли вы гифт карты</param>
        /// <param name="purchaseWithStamp">Используете ли вы штамп</param>
        /// <param name="extraPicksPoints">спины продвинутый игры</param>
        /// <param name="doorsExtraTickets">спины Двери</param>
        /// <returns></returns>
        Task ShowSuccessSecondCurrencyPopup(IControllerBase controller, double secondCurrencyAmount, double cost, long srPoints, double clubPoints, long hintsOfferAmount, double slotoBucks, IViewContext viewContext = null, bool purchaseWithGiftCard = false, bool purchaseWithStamp = false, long extraPicksPoints = 0, long doorsExtraTickets = 0);

        Task ShowSuccessSecondCurrencyPopup(IControllerBase controller, double secondCurrencyAmount, double cost, long srPoints, double clubPoints, long hintsOfferAmount, IViewContext viewContext, bool purchaseWithGiftCard = false, bool purchaseWithStamp = false, long extraPicksPoints = 0)
        {
            return ShowSuccessSecondCurrencyPopup(controller, secondCurrencyAmount, cost, srPoints, clubPoints, hintsOfferAmount, 0, viewContext, purchaseWithGiftCard, purchaseWithStamp, extraPicksPoints);
        }
    }

    /// <summary>
    /// результат выбора игрока по поводу удачной покупке
    /// </summary>
    public enum SuccessPaymentPopupResult
    {
        Close,
        Ok
    }
}
