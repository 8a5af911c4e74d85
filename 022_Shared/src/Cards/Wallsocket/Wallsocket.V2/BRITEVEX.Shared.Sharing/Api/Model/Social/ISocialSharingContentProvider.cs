/*
 * Lets a sharing model convert itself into a SocialSharing value.
 */
namespace BRITEVEX.Sharing.API.Model.Social
{
    public interface ISocialSharingContentProvider
    {
        SocialSharing AsSocialSharing();
    }
}
