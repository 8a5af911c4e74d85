/*
 * Builds combination views from the spin response's feature triggers. USER-targeted SPIN triggers
 * define the combinations, and each one is paired with the response icons at its positions.
 * USER-targeted COMBINATION triggers carry the wins, and a win is linked to a combination when its
 * TriggerId equals the combination Id. Nothing is cached, so every call re-filters the response.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using Evtero.Ext;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class CombinationModel : ICombinationModel
    {
        private readonly SpinResponseEx _spinResponseEx;

        public CombinationModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
        }
        
        #region api
        public IEnumerable<CombinationInfo> GetAll()
        {
            // Icons are looked up by the positions listed in each combination, keeping that
            // lookup's order.
            return GetCombinations.Select(p => new CombinationInfo(p, _spinResponseEx.Icons.ByPositions(p.positions).ToList())).ToArrayOrSelf();
        }

        /// <summary>
        /// Sums the coins of win triggers whose TriggerId belongs to one of the combinations with
        /// the given ids. Ids that match no combination add nothing, and passing no ids leaves no
        /// candidates, so the result is 0.
        /// </summary>
        public double GetCoinsByCombinationIds(params int[] combinationIds)
        {
            var filteredCombinations = GetAll().ByCombinationIds(combinationIds);
            return GetCombinationsWithAnyWin.Where(p => filteredCombinations.Any(c => p.TriggerId == c.Id)).GetCoinsValues().Sum();
        }

        /// <summary>
        /// Collects the trigger ids of win triggers of the requested type and returns the
        /// combinations with those ids. The result is empty when no win of that type exists.
        /// </summary>
        public IEnumerable<CombinationInfo> GetAllByWinTypes(FeaturesType winType)
        {
            var combinationIds = GetCombinationsWithAnyWin.ByWinType(winType).Select(p => p.TriggerId).ToArray();

            return GetAll().ByCombinationIds(combinationIds);
        }

        public bool HasCombination { get { return GetCombinations.Any(); } }

        #endregion

        /// <summary>
        /// Only triggers aimed at the user and fired by the spin itself count as combinations.
        /// </summary>
        private IEnumerable<NreCombinationInfo> GetCombinations
        {
            get { return _spinResponseEx.FeaturesTrigger.ByTargetType("USER").ByTriggerType("SPIN").GetCombinationValues(); }
        }

        /// <summary>
        /// Win triggers are the user-targeted ones fired by a combination.
        /// </summary>
        private IEnumerable<NreFeaturesTrigger> GetCombinationsWithAnyWin
        {
            get { return _spinResponseEx.FeaturesTrigger.ByTriggerType("COMBINATION").ByTargetType("USER"); }
        }
    }
}
