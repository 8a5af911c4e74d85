/*
 * Server progression state: level, progress, level bounds and level reward.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
  public class JackpotProgressionInfoResponse
  {
    public int level;
    public long progress;
    public long level_lower_boundary;
    public long level_upper_boundary;
    public long level_reward;
  }
}
