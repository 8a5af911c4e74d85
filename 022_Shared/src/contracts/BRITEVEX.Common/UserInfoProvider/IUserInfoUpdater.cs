/*
 * Receives the level, progress, experience values and next-level reward in one call.
 */
namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoUpdater {
		void Update(int level, float progress, Experience experience, Experience xpToNextLevel, string nextLevelReward);
	}
}
