using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using System.Threading.Tasks;

namespace BRITEVEX.Payments.API.Contracts.Command
{/// <summary>
 /// Команда отрывающее страница покупок
 /// </summary>
    public interface IOpenPaymentPageCommand
    {
        /// <summary>
        /// Отркрывания страници покупок
        /// </summary>
        /// <param name="controller">Контроллер для котольрового открываете</param>
        /// <param name="source">Источник открываении страници покупок</param>
        /// <param name="startTab">таб со кторого стартуете</param>
        /// <param name="inAppId">id монетизационного элемента</param>
        /// <returns>результат попытка открывания страници покупок</returns>
        Task<PaymentPageResult> Execute(IControllerBase controller, TransactionSourceType source, PaymentPageTabs startTab = PaymentPageTabs.Coins, string inAppId = "");
    }
}
