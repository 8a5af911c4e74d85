using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    /// <summary>
    /// The lotto bonus settings' balls counted as a list's Count (LottoBonusPremiumController reads
    /// <c>BallModels.Count</c>; the settings keep them in an array). Declared in the lotto's own namespace so that it is
    /// found before LINQ's Count().
    /// </summary>
    public static class LottoBonusBallModelsExtensions
    {
        extension(LottoBonusBallModel[] ballModels)
        {
            public int Count => ballModels.Length;
        }
    }
}
