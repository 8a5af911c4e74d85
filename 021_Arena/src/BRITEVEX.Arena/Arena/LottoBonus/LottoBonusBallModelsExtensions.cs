/*
 * Adds a Count property to LottoBonusBallModel arrays through an extension block; it returns the
 * array's Length.
 */
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    public static class LottoBonusBallModelsExtensions
    {
        extension(LottoBonusBallModel[] ballModels)
        {
            public int Count => ballModels.Length;
        }
    }
}
