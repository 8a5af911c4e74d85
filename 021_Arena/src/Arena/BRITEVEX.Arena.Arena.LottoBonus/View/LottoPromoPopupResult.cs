/*
 * Outcome of the lotto promo popup: close, close and share, or close and run the bonus.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    public enum LottoPromoPopupResult
    {
        Close,
        CloseAndShare,
        CloseAndRunLottoBonus
    }
}
