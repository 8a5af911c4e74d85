/*
 * Write-only game id for sharing targets that need one.
 */
namespace BRITEVEX.GameSharing.API.Model
{
    public interface ISharingWithGameId
    {
        int GameId { set; }
    }
}
