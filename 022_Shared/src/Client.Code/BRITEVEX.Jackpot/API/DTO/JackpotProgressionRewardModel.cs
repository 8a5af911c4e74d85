/*
 * Reward change from a previous level to a new one, with the current and next reward amounts.
 */
namespace BRITEVEX.Jackpot.API.Dto {
  public class JackpotProgressionRewardModel {
    public long PreviousLevel;
    public long NewLevel;
    public double Reward;
    public double NextReward;

    public static readonly JackpotProgressionRewardModel Empty = new JackpotProgressionRewardModel(0);

    public JackpotProgressionRewardModel() { }

    /// <summary>
    /// Only Empty calls this constructor. Its argument is ignored, so every field stays 0.
    /// </summary>
    private JackpotProgressionRewardModel(int val) { }
  }
}
