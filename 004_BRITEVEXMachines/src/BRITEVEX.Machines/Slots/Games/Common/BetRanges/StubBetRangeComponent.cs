/*
 * Single-range IBetRange: every bet maps to range 0, and the only range minimum is the bet
 * manager's MinTotalBet, so code written against IBetRange sees exactly one range.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.BetRanges
{
    public class StubBetRangeComponent : SlotComponentBase, IBetRange
    {
        public const int SingleRangeId = 0;

        private readonly BetManager _betManager;
        private readonly List<double> _betRangeInfos = new List<double>();

        public StubBetRangeComponent(BetManager betManager)
        {
            _betManager = betManager;
        }

        public int CurrentBetRangeId
        {
            get { return SingleRangeId; }
        }

        public IReadOnlyList<double> BetRangeInfos
        {
            get
            {
                // While the list is empty, each read calls Update again, until the bet manager has
                // bet features.
                if (_betRangeInfos.Count == 0)
                {
                    Update();
                }

                return _betRangeInfos;
            }
        }

        public double MinBetRange
        {
            // Returns 0 while the bet manager has no bet features.
            get { return BetRangeInfos.Count > 0 ? BetRangeInfos[0] : 0d; }
        }

        public bool Update()
        {
            // Without bet features, MinTotalBet is not read and the list stays as it was.
            if (_betManager == null || _betManager.BetsFeatures == null || _betManager.BetsFeatures.Length == 0)
            {
                return false;
            }

            double minTotalBet = _betManager.MinTotalBet;
            // Reports no change when the single cached minimum already equals the current one.
            if (_betRangeInfos.Count == 1 && _betRangeInfos[0].Equals(minTotalBet))
            {
                return false;
            }

            _betRangeInfos.Clear();
            _betRangeInfos.Add(minTotalBet);
            return true;
        }

        public int GetRangeIdByTotalBet(double totalBet)
        {
            return SingleRangeId;
        }

        public double GetMinTotalBetByRangeId(int betRangeId)
        {
            return MinBetRange;
        }
    }
}
