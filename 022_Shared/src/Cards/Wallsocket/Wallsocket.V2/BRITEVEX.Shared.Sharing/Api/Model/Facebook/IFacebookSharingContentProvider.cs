/*
 * Lets a sharing model convert itself into a FacebookSharing value.
 */
namespace BRITEVEX.Sharing.API.Model.Facebook
{
    public interface IFacebookSharingContentProvider
    {
        FacebookSharing AsFacebookSharing();
    }
}
