/*
 * Combines reading and updating user info with async refresh and level-up, a SetProgress call
 * taking an Experience value, and a LevelChanged event carrying an int and LevelUpRewards.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoService : IUserInfoProvider, IUserInfoUpdater {
		Task Refresh();

		Task<LevelUpRewards> DoLevelUp();

		void SetProgress(float progress, Experience xpToNextLevel);

		event Action<int, LevelUpRewards> LevelChanged;

		bool IsAsyncLevelUpdatesEnabled { get; }
	}
}
