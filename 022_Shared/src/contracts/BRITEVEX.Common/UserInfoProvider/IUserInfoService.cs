using System.Threading.Tasks;

namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoService : IUserInfoProvider, IUserInfoUpdater {
		Task Refresh();

		Task<LevelUpRewards> DoLevelUp();

		// the progress towards the next level (0..1) and what is still needed for it, after experience was added
		void SetProgress(float progress, Experience xpToNextLevel);
	}
}
