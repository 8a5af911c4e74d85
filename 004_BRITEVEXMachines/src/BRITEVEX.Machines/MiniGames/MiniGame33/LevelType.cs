/*
 * Names the numbered stages of the MiniGame33 levels as byte values starting at 1, so
 * default(LevelType) matches no named member.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public enum LevelType : byte
    {
        DecadePick = 1,
        FirstOnStage = 2,
        SecondOnStage = 3,
        ThirdOnStage = 4,
        FourthOnStage = 5
    }
}
