/*
 * Gender values whose numbers matter, because SocialNetworkUser casts another enum into this one
 * through int.
 */
namespace SocialNetwork.Features
{
    public enum Gender
    {
        Other = 0,
        Female = 1,
        Male = 2
    }
}
