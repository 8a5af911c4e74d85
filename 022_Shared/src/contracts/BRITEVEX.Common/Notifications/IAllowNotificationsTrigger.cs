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

        // A purchase in the store, as BuyCoinsResultCommand names it.
        PaymentsPurchased = Purchase,

        // The free lotto bonus collected, as LottoBonusFreeController names it.
        AfterLottoFree = LottoBonus,

        // A level up shown in a machine, as LevelUpPopupComponent names it.
        OnLevelUp = Level,

        // The premium lotto bonus over and the lobby shown again, as LottoBonusPremiumController names it (the popup's
        // lotto bonus page)
        LobbyShown = LottoBonus
    }

    public interface IAllowNotificationsTrigger
    {
        Task CheckTrigger(IControllerBase controller, AllowNotificationsSource source, IViewContext context = null, bool? advancePushEnabledResult = null);
        bool IsAppropriateLevel(int level);
    }
}
