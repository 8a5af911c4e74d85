/*
 * Wire type for a lotto bonus shuffle; it declares no fields.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Shuffle
{
    public class LottoBonusShuffleDto
    {
    }
}
