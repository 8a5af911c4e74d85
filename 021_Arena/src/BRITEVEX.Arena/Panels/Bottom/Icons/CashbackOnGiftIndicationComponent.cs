/*
 * Decides which indicator a gift icon shows for the user's bonuses: a golden-bonus mark takes
 * precedence, otherwise a cashback mark appears when the user is in the club and holds an online
 * cashback or a club-type cashback bonus. Initialize must be called with the view first; each
 * CheckBonusIndications call hides both marks and then recomputes from the given array alone.
 */
using System.Linq;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Bonuses.API.Models.Cashback;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.SlotoCards.GoldenBonus;
using BRITEVEX.Shared.Cashback;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class CashbackOnGiftIndicationComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CashbackOnGiftIndicationComponent));
        
        private readonly IUserBonusService _userBonusService;
        private readonly GameSession _gameSession;
        private IGiftIconView _giftIconView;

        /// <summary>
        /// Falls back to a fresh CashbackBonusInfo when the service returns no info, so the
        /// cashbackType check below reads its default instead of failing.
        /// </summary>
        private CashbackBonusInfo GetBonusInfo(UserBonus bonus) =>
            _userBonusService.GetBonusInfo(bonus.BonusType, bonus.BonusId)?.GetBonusInfo<CashbackBonusInfo>() ??
            new CashbackBonusInfo();

        private bool IsBonusType(UserBonus bonus, BRITEVEX.Bonuses.API.Models.BonusTypeId bonusType) =>
            bonus != null && bonus.BonusType == bonusType;

        public CashbackOnGiftIndicationComponent(IUserBonusService userBonusService, GameSession gameSession)
        {
            _userBonusService = userBonusService;
            _gameSession = gameSession;
        }

        public void Initialize(IGiftIconView giftIconView)
        {
            _giftIconView = giftIconView;
            _giftIconView.HideCashBackIndication();
            _giftIconView.HideGoldenBonusIndication();
        }

        public void CheckBonusIndications(UserBonus[] bonuses)
        {
            if (_giftIconView == null)
            {
                Log.Warn($"{nameof(_giftIconView)} is null. Use Initialize()");
                return;
            }

            _giftIconView.HideCashBackIndication();
            _giftIconView.HideGoldenBonusIndication();

            // A null array leaves both marks hidden, the same as an empty one.
            if (bonuses == null) return;

            if (ShowGoldenBonusIfAvailable(bonuses)) return;
            ShowCashbackIfAvailable(bonuses);
        }

        private bool ShowGoldenBonusIfAvailable(UserBonus[] bonuses)
        {
            bool hasGoldenBonus = bonuses.Any(bonus => IsBonusType(bonus, Bonuses.API.Models.BonusTypeId.Golden));

            if (hasGoldenBonus)
            {
                _giftIconView.ShowGoldenBonusIndication();
            }

            return hasGoldenBonus;
        }

        private void ShowCashbackIfAvailable(UserBonus[] bonuses)
        {
            bool hasOnlineCashback = bonuses.Any(bonus => IsBonusType(bonus, Bonuses.API.Models.BonusTypeId.Cashback));

            // A CashbackClub bonus counts only when its info's cashbackType is exactly CLUB or
            // CLUB_VIP; any other value, including the default from GetBonusInfo, is ignored.
            bool hasClubCashback = bonuses
                .Where(bonus => IsBonusType(bonus, Bonuses.API.Models.BonusTypeId.CashbackClub))
                .Select(bonus => GetBonusInfo(bonus).cashbackType)
                .Any(cashbackType => cashbackType == "CLUB" || 
                                     cashbackType == "CLUB_VIP");

            // Club membership is required for either kind of cashback; e.g. a Cashback bonus held
            // by a user outside the club shows no mark.
            if (_gameSession.SlotoClubModelRepository.InClub && (hasOnlineCashback || hasClubCashback))
            {
                _giftIconView.ShowCashBackIndication();
            }
        }
    }

}
