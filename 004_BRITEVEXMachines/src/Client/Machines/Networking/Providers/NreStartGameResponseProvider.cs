/*
 * Converts an Nre start-game response into StartGameResponseEx. The last spin result first goes
 * through the shared spin provider, which fills the spin fields and records it as the previous
 * result. Start-game data then overrides or extends those fields: bonus state, reel strips, user
 * status, pay table, scatter-bucks reel data and feature configs.
 */
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class NreStartGameResponseProvider : IProvider<NreStartGameResponse, StartGameResponseEx>
    {
		/// <summary>
		/// Must be the instance registered for Nre spins, so the first spin after this compares
		/// against the started game's last spin.
		/// </summary>
		private readonly NreSpinResponseProvider _nreSpinResponseProvider;

		public NreStartGameResponseProvider(NreSpinResponseProvider nreSpinResponseProvider)
		{
			_nreSpinResponseProvider = nreSpinResponseProvider;
		}

        public StartGameResponseEx ConvertObject(NreStartGameResponse response)
        {
            var resp = new StartGameResponseEx();
            _nreSpinResponseProvider.InitSpinRespone(resp, response.lastSpinResult);
            resp.RawResponse = response;

            // Overrides the bonus flag set from the spin result: true whenever the bonus game is
            // not completed.
            resp.IsBonus = !response.bonusGameCompleted;
            // InitialReels copies viewReels unflipped, while ViewReels was flipped;
            // lastSpinResult, reelsToSpin and freeSpinsReelsToSpin must be non-null.
            resp.InitialReels = response.lastSpinResult.viewReels.Select(p => p.ToList()).ToList();
            resp.SpinedReels = response.reelsToSpin.Select(p => p.ToList()).ToList();
            resp.FreeSpinsReels = response.freeSpinsReelsToSpin.Select(p => p.ToList()).ToList();

            resp.UserStatus = new UserStatus();
            if (response.userStatus != null)
            {
                resp.UserStatus.Balance = response.userStatus.balanceInCoins;
                resp.UserStatus.Experience = response.userStatus.experience;
                resp.UserStatus.PiggyBankBalance = response.userStatus.piggyBankBalance;
            }
            if (response.userLevel != null)
            {
                resp.UserStatus.Level = response.userLevel.level;
                resp.UserStatus.NextLevelExperience = response.userLevel.nextLevelExperience;
                resp.UserStatus.PrevLevelExperience = response.userLevel.prevLevelExperience;
            }

            // A missing multiplier counts as 1.
            resp.ExperienceMultiplier = response.experienceMultiplier ?? 1;
            resp.IsReplayBonusDrop = response.isReplayBonusDrop;
            resp.PayTable = response.payTable;
            // A null at any level gives an empty array, as does a null config list below, where
            // null entries are also dropped.
            resp.ScatterBucksReelInfos = response.scatterBucksFeatureData?.scatterBucksReelInfos?.Select(i => new ScatterBucksReelInfo { IconId = i.iconId, Multipliers = i.multipliers, MultipliersTypes = i.multipliersTypes, ReelId = i.reelId }).ToArray() ?? new ScatterBucksReelInfo[0];
            resp.StartGameConfigs = response.configs?.Where(c => c != null).Select(ToStartGameConfig).ToArray() ?? new StartGameConfig[0];
            resp.ClientConfig = response.clientConfig;
            return resp;
        }

        /// <summary>
        /// values and subConfigs arrive as JSON text; a null string yields an empty dictionary or
        /// array.
        /// </summary>
        private static StartGameConfig ToStartGameConfig(NreStartGameConfig config)
        {
            return new StartGameConfig
            {
                Id = config.id,
                FeatureId = config.featureId,
                FeatureType = config.featureType,
                Values = config.values != null ? Evtero.Json.JsonDeserializer.Deserialize<System.Collections.Generic.Dictionary<string, object>>(config.values) : new System.Collections.Generic.Dictionary<string, object>(),
                SubConfigs = config.subConfigs != null ? Evtero.Json.JsonDeserializer.Deserialize<int[]>(config.subConfigs) : new int[0]
            };
        }
    }
}
