/*
 * Progression state copied from a server response, with rewards and win points added when the
 * second constructor is used. The one-argument constructor leaves rewards as an empty array and
 * WinPoints at 0. Empty uses the private constructor, so all its numbers are 0.
 */
namespace BRITEVEX.Jackpot.API.Dto {
  public class JackpotProgressionInfoModel {
    public int Level;
    public long Progress;
    public long LevelLowerBoundary;
    public long LevelUpperBoundary;
    public long LevelReward;
    public JackpotProgressionRewardModel[] JackpotProgressionReward = new JackpotProgressionRewardModel[0];
    public double WinPoints;

    public static readonly JackpotProgressionInfoModel Empty = new JackpotProgressionInfoModel();

    /// <summary>
    /// Dereferences infoResponse, so a null response, like the one JackpotProgressionApiWrapperStub
    /// returns, throws NullReferenceException here.
    /// </summary>
    public JackpotProgressionInfoModel(JackpotProgressionInfoResponse infoResponse) {
      Level = infoResponse.level;
      Progress = infoResponse.progress;
      LevelLowerBoundary = infoResponse.level_lower_boundary;
      LevelUpperBoundary = infoResponse.level_upper_boundary;
      LevelReward = infoResponse.level_reward;
    }

    /// <summary>
    /// Passing null for rewards replaces the empty-array default with null.
    /// </summary>
    public JackpotProgressionInfoModel(JackpotProgressionInfoResponse infoResponse, JackpotProgressionRewardModel[] jackpotProgressionRewards, double winPoints) : this(infoResponse) {
      JackpotProgressionReward = jackpotProgressionRewards;
      WinPoints = winPoints;
    }

    private JackpotProgressionInfoModel() {}
  }
}
