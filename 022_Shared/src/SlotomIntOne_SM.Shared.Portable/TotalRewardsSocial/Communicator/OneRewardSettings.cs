/*
 * Copies the 'trs:' URL and app key from dynamic config and the session's user and session ids
 * once at construction; later session changes do not reach these fields.
 */
using DynamicConfig;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.TotalRewardsSocial.Communicator
{
	public class OneRewardSettings
	{
		public readonly string OneRewardUrl;
		public readonly string AppKey;
		public readonly string UserId;
		public readonly string SessionId;

		public OneRewardSettings(IDynamicConfig dynamicConfig, GameSession gameSession) {
			OneRewardUrl = dynamicConfig.Get<string>("trs:oneRewardUrl");
			AppKey = dynamicConfig.Get<string>("trs:appKey");
			UserId = gameSession.Session.UserId;
			SessionId = gameSession.Session.SessionId;
		}
	}
}
