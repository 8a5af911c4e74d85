/*
 * Enumerates contest lists; HallOfFame is first, so it is the default value.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public enum ContestListType
    {
        HallOfFame,
        Daily,
        Weekly
    }
}
