/*
 * Play result: the result type and ids, the win amount, the updated minigame, the progression
 * state, the progression points won and the progression rewards.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
  public class JackpotPlayMinigameResponse
  {
    public string mini_game_result_type;
    public long[] result;
    public double win_amount;
    public JackpotMinigame mini_game;
    public JackpotProgressionInfoResponse progression;
    public double progression_win_points;
    public JackpotProgressionReward[] progression_reward;
  }
}
