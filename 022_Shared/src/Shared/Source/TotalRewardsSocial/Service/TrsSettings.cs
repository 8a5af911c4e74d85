/*
 * Reads the loyalty update timeout from dynamic config once, at construction.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.TotalRewardsSocial.Service {
	public class TrsSettings {
		public int LoyaltyUpdateTimeout;

		public TrsSettings(IDynamicConfig dynamicConfig) {
			LoyaltyUpdateTimeout = dynamicConfig.Get<int>("trs:loyaltyUpdateTimeout");
		}
	}
}
