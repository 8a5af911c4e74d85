/*
 * A booster that also exposes the level last digit from its info's additional data, with zero kept
 * as a named default.
 */
using BRITEVEX.Shared.API.Model.Payments;

namespace BRITEVEX.Shared.Boosters.Models
{
  public class LevelBlastBooster : BoosterBase
  {
    public const int DefaultLastDigit = 0;
    public LevelBlastBooster(BoosterInfo info) : base(info)
    {
    }

    public int LastDigit
    {
      get { return Info.additionalData.levelLastDigit; }
    }
  }
}
