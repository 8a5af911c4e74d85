/*
 * Runs an async notification-permission trigger check for a controller and a source, and tests a
 * level through IsAppropriateLevel.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.Contracts.Notifications
{
    public enum AllowNotificationsSource
    {
        Login,
        SpecialBonus,
        LottoBonus,
        Purchase,
        Level,
        OSDialog,
        MegaBonus,
        OnBoardingTutorial,
        /// <summary>
        /// Aliases reuse earlier values: PaymentsPurchased is Purchase 3, OnLevelUp is Level 4, and
        /// both AfterLottoFree and LobbyShown are LottoBonus 2.
        /// </summary>
        PaymentsPurchased = Purchase,
        AfterLottoFree = LottoBonus,
        OnLevelUp = Level,
        LobbyShown = LottoBonus
    }

    public interface IAllowNotificationsTrigger
    {
        /// <summary>
        /// context and advancePushEnabledResult default to null; the nullable bool lets a caller
        /// omit a precomputed result entirely.
        /// </summary>
        Task CheckTrigger(IControllerBase controller, AllowNotificationsSource source, IViewContext context = null, bool? advancePushEnabledResult = null);
        bool IsAppropriateLevel(int level);
    }
}
