/*
 * Computes each fast-cash icon's payout as the current bet value times the first multiplier that
 * the start-game response lists for that icon's reel and icon id. OnInitialize has to run before
 * any item is built. It caches the scatter reel multiplier table and the bet manager that
 * CreateFastCashItemInfo and GetIconBaseValue read later.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash
{
    internal class CashSlotFastCashFeatureDataBuilder : FastCashFeatureDataBuilder
    {
        protected BetManager BetManager;

        private ScatterBucksReelInfo[] _scatterBucksReelInfos;

        public CashSlotFastCashFeatureDataBuilder(int gameFieldIndex, params int[] fastCashIconIndexes)
            : base(gameFieldIndex, fastCashIconIndexes)
        {
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // The cast requires the context to be a FeatureInitializeContext; any other
            // implementation throws InvalidCastException here.
            var innerContext = (FeatureInitializeContext)featureInitializeContext;
            _scatterBucksReelInfos = innerContext.StartGameResponse.ScatterBucksReelInfos;
            BetManager = innerContext.BetManager;
        }

        protected override FastCashFeatureItemInfo CreateFastCashItemInfo
            (IReadOnlyList<Line> winLines, ReelLinePositionIconInfo icon)
        {
            // Example: a current bet of 2 and a multiplier list that starts with 5 give a value of
            // 10; any later multipliers in the list are ignored.
            var value = GetIconBaseValue() *
                        GetMultipliers(icon.ReelIndex, icon.IconId).First();

            return new FastCashFeatureItemInfo(icon.IconId, icon.Position, icon, value);
        }

        protected virtual double GetIconBaseValue()
        {
            return BetManager.CurrentBet.Value;
        }

        protected virtual IReadOnlyList<double> GetMultipliers(int reelId, int iconId)
        {
            IReadOnlyList<double> multipliers = null;

            // Linear scan where the first entry matching both reel id and icon id wins; the method
            // returns null when no entry matches.
            for (var i = 0; i < _scatterBucksReelInfos.Length; i++)
            {
                if (_scatterBucksReelInfos[i].ReelId == reelId && _scatterBucksReelInfos[i].IconId == iconId)
                {
                    multipliers = _scatterBucksReelInfos[i].Multipliers;
                    break;
                }
            }

            return multipliers;
        }
    }
}
