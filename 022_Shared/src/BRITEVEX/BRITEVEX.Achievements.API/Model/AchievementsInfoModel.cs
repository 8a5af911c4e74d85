/*
 * Holds one achievement's progress on top of the challenge rules model, with a timestamp guard
 * that drops stale updates.
 */
using System.Collections.Generic;

using BRITEVEX.ChallengeRules.API;

namespace BRITEVEX.Achievements.API.Model
{
	public class AchievementsInfoModel : ChallengeRulesModel
	{
		public readonly string Id;

		public readonly string Description;

		private long _lastLastUpdateTs;

		public AchievementsInfoModel(string achievementId, string guid, double progress, int eventsCount, double target, Dictionary<string, double> conditions, long lastUpdateTs = 0)
			: base(guid, progress, eventsCount, target, new string[0], conditions)
		{
			Id = achievementId;
			_lastLastUpdateTs = lastUpdateTs;
		}

		/// <summary>
		/// Applies progress only when updateTs is newer than the last applied one; for example,
		/// after ts 200 has been applied, an update at 150 or at 200 is ignored.
		/// </summary>
		public void UpdateProgress(ChallengeRulesModel progress, long updateTs)
		{
			if (_lastLastUpdateTs < updateTs)
			{
				_lastLastUpdateTs = updateTs;
				UpdateProgress(progress);
			}
		}

		/// <summary>
		/// Shared instance with empty ids and zero progress, events count and target.
		/// </summary>
		public static readonly AchievementsInfoModel Empty = new AchievementsInfoModel(string.Empty, string.Empty, 0, 0, 0, new Dictionary<string, double>());
	}
}
