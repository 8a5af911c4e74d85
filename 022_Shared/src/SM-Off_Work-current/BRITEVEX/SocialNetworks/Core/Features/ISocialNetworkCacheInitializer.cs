/*
 * Declares asynchronous cache initialization from the current SocialNetworkUser.
 */
using System.Threading.Tasks;
using SocialNetwork.Features;

namespace BRITEVEX.Social
{
	public interface ISocialNetworkCacheInitializer
	{
		Task Initialize(SocialNetworkUser currentUser);
	}
}
