/*
 * Answers jackpot questions from two responses. Config triggers from a start-game response give
 * each jackpot's award type, progressive id and multiplier, while the spin response's triggers
 * tell which jackpots were won. The config source is set in the constructor when the given
 * response is a StartGameResponseEx, or later through Update. It must be set before any config
 * lookup runs. A missing config entry is logged and replaced with a fallback: OnlyJackpot, -1 or a
 * multiplier of 1.
 */
using System;
using System.Linq;
using Linq.Extras;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;
using SYDENOR.Common.Logging;
using XLog;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class JackpotModel : IJackpotModel
    {
        #region logging

        private static readonly Logger Log = LogManager.Default.GetLogger("JackpotModel");

        #endregion

        private readonly SpinResponseEx _spinResponseEx;
        /// <summary>
        /// Not readonly, because Update replaces it after construction.
        /// </summary>
        private StartGameResponseEx _startGameResponseEx;

        private NreFeaturesTrigger[] ConfigFeature { get { return _startGameResponseEx.ConfigTriggers; } }

        public JackpotModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
            // A spin response that is really a start-game response supplies its own config, so
            // Update is not needed then.
            var responseEx = spinResponseEx as StartGameResponseEx;
            if (responseEx != null) 
            {
                Update(responseEx);
            }
        }

        #region api

        public void Update(StartGameResponseEx startGameResponseEx)
        {
            _startGameResponseEx = startGameResponseEx;
        }

        /// <summary>
        /// Uses the first award-type value among the JACKPOT triggers for this id. With none, it
        /// logs an error and keeps OnlyJackpot as the type.
        /// </summary>
        public JackpotTypeInfo GetJackpotType(int jackpotId)
        {
            var jackpotAwardTypeFeatures = ConfigFeature.ByTrigger("JACKPOT", jackpotId).ByWinType(FeaturesType.JackpotAwardType).ToArray();

            var jackpotType = JackpotType.OnlyJackpot;
            
            if (jackpotAwardTypeFeatures.Length > 0)
            {
                jackpotType = jackpotAwardTypeFeatures.GetJackPotTypeValues().First();
            }
            else
            {
                Log.Error(LogCategory.Machine, string.Format("Can't evaluate jackpot type for jackpotId '{0}'", jackpotId));                
            }

            return new JackpotTypeInfo(jackpotId, jackpotType);
        }

        /// <summary>
        /// Flattens the values of all JackpotProgressive triggers for the jackpot and converts the
        /// first one to int. It returns -1, after logging, when there are none.
        /// </summary>
        public int GetProgressiveByJackpot(int jackpotId)
        {
            var progressiveId = ConfigFeature.ByTrigger("JACKPOT", jackpotId).ByWinType(FeaturesType.JackpotProgressive)
                .SelectMany(feature => feature.Values)
                .Select(Convert.ToInt32).FirstOrDefault(-1);
            if (progressiveId == -1)
            {
                Log.Error(LogCategory.Machine, string.Format("There is no progressive for jackpotId '{0}'", jackpotId));
            }

            return progressiveId;
        }

        /// <summary>
        /// A missing multiplier shows up as the -1 default and is turned into 1, so callers that
        /// multiply by the result leave amounts unchanged.
        /// </summary>
        public double GetJackpotMultiplier(int jackpotId)
        {
            var multiplierValue = ConfigFeature.ByTrigger("JACKPOT", jackpotId).ToArray().ByWinType(FeaturesType.MultValue)
                .SelectMany(feature => feature.Values)
                .Select(Convert.ToDouble).FirstOrDefault(-1);

            if (multiplierValue.Equals(-1))
            {
                Log.Error(LogCategory.Machine, string.Format("There is no multiplier for jackpotId '{0}'", jackpotId));
                return 1;
            }

            return multiplierValue;
        }

        /// <summary>
        /// An empty array gives false, and the check stops at the first won jackpot.
        /// </summary>
        public bool IsAnyJackpotWon(int[] jackpotIds)
        {
            return jackpotIds.Any(IsJackpotWon);
        }

        /// <summary>
        /// Won ids are the values of every JackpotWon trigger in the spin response, converted to
        /// int. For example, values 2 and 7 make jackpot 7 count as won.
        /// </summary>
        public bool IsJackpotWon(int jackpotId)
        {
            var wonJackpotIds = _spinResponseEx.FeaturesTrigger.ByWinType(FeaturesType.JackpotWon)
                .SelectMany(f => f.Values)
                .Select(Convert.ToInt32);
            return wonJackpotIds.Contains(jackpotId);
        }

        #endregion
    }
}
