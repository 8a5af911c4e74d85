namespace BRITEVEX.Contracts.UserInfo {
	// Sets the player's level state at once (from a spin's answer): level, progress towards the next level (0..1),
	// the experience, what is still needed for the next level and the next level's reward.
	public interface IUserInfoUpdater {
		void Update(int level, float progress, Experience experience, Experience xpToNextLevel, string nextLevelReward);
	}
}
