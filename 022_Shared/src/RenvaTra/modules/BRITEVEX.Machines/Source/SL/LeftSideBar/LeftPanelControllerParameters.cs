/*
 * Constructor arguments for LeftPanelController; the contest id is stored in the field named
 * ContestInfo.
 */
namespace BRITEVEX.LeftSideBar
{
    public class LeftPanelControllerParameters
    {
        public readonly int GameId;
        public readonly long ContestInfo;

        public LeftPanelControllerParameters(int gameId, long contestId)
        {
            GameId = gameId;
            ContestInfo = contestId;
        }
    }
}
