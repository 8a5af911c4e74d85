/*
 * Wraps a spin response and exposes its win figures as read-only properties. Each property reads
 * the wrapped response again on every access, so the values follow that object. The free-spin
 * properties are derived from the two raw amounts, and the total bet is looked up in an
 * average-total-bet feature state.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class AllWinModel : IAllWinModel
    {
        private readonly SpinResponseEx _spinResponseEx;

        public AllWinModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
        }

        #region api

        public double WinAmount 
        { 
            get
            {
                return _spinResponseEx.WinAmount;
            }
        }

        public double InitialFsWinAmount
        {
            get
            {
                return _spinResponseEx.InitialFsWinAmount;
            }
        }

        public double FreeSpinsAmount
        {
            get
            {
                return _spinResponseEx.FreeSpinsAmount;
            }
        }

        /// <summary>
        /// Adds the initial free-spin win to the free-spin amount, e.g. 2.5 + 10 gives 12.5.
        /// </summary>
        public double FreeSpinAccumulatedWinAmount
        {
            get
            {
                return InitialFsWinAmount + FreeSpinsAmount;
            }
        }

        /// <summary>
        /// True only for a strictly positive amount; zero or a negative amount gives false.
        /// </summary>
        public bool HasFreeSpinsAmount
        {
            get
            {
                return FreeSpinsAmount > 0;
            }
        }

        /// <summary>
        /// Takes the first feature state whose type is "AVERAGE_TOTAL_BET" and whose id matches,
        /// and reads its "TOTAL_BETS_AMOUNT" value as a double. First throws
        /// InvalidOperationException when no state matches.
        /// </summary>
        public double GetTotalBetAmount(int averageTotalBetId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == "AVERAGE_TOTAL_BET" 
														  && feature.FeatureId == averageTotalBetId)
                .Select(feature => feature.GetFeatureStateValue<double>("TOTAL_BETS_AMOUNT", Convert.ToDouble))
                .First();
        }

        #endregion
    }
}
