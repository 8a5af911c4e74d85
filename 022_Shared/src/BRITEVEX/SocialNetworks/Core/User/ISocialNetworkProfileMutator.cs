/*
 * Declares one method that receives a SocialNetworkUser and updates the profile from it.
 */
using SocialNetwork.Features;

namespace BRITEVEX.Social.User
{
	public interface ISocialNetworkProfileMutator
	{
		void UpdateProfile(SocialNetworkUser networkProfile);
	}
}
