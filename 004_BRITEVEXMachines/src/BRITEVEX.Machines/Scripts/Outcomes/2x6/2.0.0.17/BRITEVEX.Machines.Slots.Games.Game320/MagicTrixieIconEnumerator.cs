/*
 * Post-processes each reel's win tape before storing it in the base enumerator's `_winTapes`.
 * Values above 16 are collapsed to 13. During free spins, any position listed in the current
 * free-spin response's `RestoredIconsIndexes` gets a random value from 3 to 11, unless that value
 * already maps to a scatter state. Free-spin state is read from the `GameEnvironment` held since
 * construction.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Infra;

    public class MagicTrixieIconEnumerator : DefaultIconEnumerator
    {
        private readonly GameEnvironment _gameEnvironment;
        /// <summary>
        /// A single generator per enumerator, reused for every restored position on every reel.
        /// </summary>
        private readonly Random _random = new Random();

        public MagicTrixieIconEnumerator(int reelCount, int lineCount, GameEnvironment gameEnvironment)
            : base(reelCount, lineCount)
        {
            this._gameEnvironment = gameEnvironment;
        }


        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var result = new List<int>(tapes);
            for (int i = 0; i < result.Count(); i++)
            {
                // This check comes first, so a value above 16 becomes 13 and never reaches the
                // restored-position replacement below.
                if (result[i] > 16)
                {
                    result[i] = 13;
                } else if (_gameEnvironment.SlotState.IsFreespins)
                {
                    if (_gameEnvironment.GameStateMachine.FreeSpin.CurrentResponse
                                        .RestoredIconsIndexes != null)
                    {
                        var restored =
                            _gameEnvironment.GameStateMachine.FreeSpin.CurrentResponse
                                            .RestoredIconsIndexes
                                            .Select(Convert.ToInt32)
                                            .ToList();
                        if (restored != null && restored.Count > 0)
                        {
                            // The flat index is row-major across reels. With a reel count of 5,
                            // row 1 on reel 2 gives 1 * 5 + 2 = 7, which is matched against the
                            // restored indexes.
                            int currentIndex = i * this._reelCount + reel;
                            foreach (var ind in restored)
                            {
                                if (currentIndex == ind && MagicTrixieConstants.GetScatterState(result[i]) == ScatterIcons.None)
                                {
                                    // `Next(3, 12)` excludes its upper bound, so the replacement
                                    // is in the range 3 to 11.
                                    result[i] = this._random.Next(3,12);
                                }
                            }

                        }
                    }

                }
            }

            // Replaces whatever tape was stored for this reel before.
            this._winTapes[reel] = result.ToArray();
        }
    }
}
