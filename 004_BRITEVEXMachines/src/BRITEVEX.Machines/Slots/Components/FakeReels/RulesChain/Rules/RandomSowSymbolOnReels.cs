/*
 * Scatters one symbol id over chosen reels at random gaps. For each listed reel index, a draw with
 * odds 1 in ratio decides whether that reel is sown. A sown reel is walked from the top: each step
 * jumps a random distance and overwrites the next Default-typed symbol at or after that point.
 * This repeats until a jump passes the end of the reel.
 */
using System;
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class RandomSowSymbolOnReels : AbstractRuleReplaceUseRandom
    {
        private readonly IReadOnlyList<int> _sowReels;
        private readonly int _symbolId;
        private readonly int _minDistance;
        private readonly int _maxDistance;
        private readonly int _ratio;
        /// <summary>
        /// Returned by GetNextPosition when no Default symbol lies at or after the jump, which ends
        /// SowReel's loop.
        /// </summary>
        private const int EmptyResult = -1;

        public RandomSowSymbolOnReels(
            IReadOnlyList<int> sowReels,
            int symbolId,
            int minDistance,
            int maxDistance,
            Random random,
            int ratio = 2) : base(random)
        {
            _sowReels = sowReels;
            _symbolId = symbolId;
            _minDistance = minDistance;
            _maxDistance = maxDistance;
            _ratio = ratio;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            PatchReels(model);
        }

        private void PatchReels(IFakeReelSet model)
        {
            foreach (var reelIndex in _sowReels)
            {
                if (Random.Next(0, _ratio) == 0)
                {
                    SowReel(model[reelIndex]);
                }
            }
        }

        private void SowReel(IFakeReel reel)
        {
            for (var i = GetNextPosition(reel, 0); i != EmptyResult; i = GetNextPosition(reel, i + 1))
            {
                reel[i].Id = _symbolId;
            }
        }

        private int GetNextPosition(IFakeReel reel, int offset)
        {
            var result = EmptyResult;
            // Random.Next excludes its upper bound, so the jump is between minDistance and
            // maxDistance minus one. With 2 and 5 from offset 4, the search starts at 6, 7 or 8.
            for (var i = Random.Next(_minDistance, _maxDistance) + offset; i < reel.Count; i++)
            {
                if (reel[i].HasType(SymbolTypes.Default))
                {
                    result = i;
                    break;
                }
            }

            return result;
        }
    }
}
