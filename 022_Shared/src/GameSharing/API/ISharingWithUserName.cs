/*
 * Write-only user name for sharing targets that need one.
 */
namespace BRITEVEX.GameSharing.API.Model
{
    public interface ISharingWithUserName
    {
        string UserName { set; }
    }
}
