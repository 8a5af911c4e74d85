/*
 * A booster whose constructor runs after the base one has set the shared DefaultMultiplier to 10,
 * then sets it to 2.
 */
using BRITEVEX.Shared.API.Model.Payments;

namespace BRITEVEX.Shared.Boosters.Models
{
  public class BonanzaBooster : BoosterBase
  {
    public BonanzaBooster(BoosterInfo info) : base(info)
    {
      BoosterBase.DefaultMultiplier = 2;
    }
  }
}
