using System;
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoService : IUserInfoProvider, IUserInfoUpdater {
		Task Refresh();

		Task<LevelUpRewards> DoLevelUp();

		// the progress towards the next level (0..1) and what is still needed for it, after experience was added
		void SetProgress(float progress, Experience xpToNextLevel);

		// a new level learnt apart from a spin's answer (the level service's level up), with its rewards
		event Action<int, LevelUpRewards> LevelChanged;

		// true when level ups come through LevelChanged rather than in the spins' answers
		bool IsAsyncLevelUpdatesEnabled { get; }
	}
}
