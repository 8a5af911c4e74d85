/*
 * Reward amount paired with the level it belongs to.
 */
namespace BRITEVEX.Jackpot.API.Dto {
  public class JackpotProgressionReward {
    public long level;
    public double reward;
  }
}
