/*
 * Exposes the user level, experience figures as strings, a float progress and reward text, with a
 * ProgressChanged event.
 */
using System;

namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoProvider {
		int UserLevel { get; }
        string Experience { get; }
        string XpToNextLevel { get; }
		float Progress { get; }
		string NextLevelReward { get; }

		event Action ProgressChanged;
    }
}
