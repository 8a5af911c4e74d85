/*
 * Write-only game name for sharing targets that need one.
 */
namespace BRITEVEX.GameSharing.API.Model
{
    public interface ISharingWithGameName
    {
        string GameName { set; }
    }
}
