/*
 * Club arena result: Close 0, which is the default, or Unknown 1.
 */
namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public enum SlotoClubArenaResult
    {
        Close,
        Unknown        
    }
}
