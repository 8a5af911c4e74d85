/*
 * Holds reels-config helpers. ReelsConfigProvider is a deprecated provider that ignores the mode
 * type and always returns the default spin modes. The order rules reshape a list of integer lists:
 * DefaultReelsOrderRule returns its input unchanged, and InvertedReelsOrderRule transposes it.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    [System.Obsolete("Class is deprecated, please use DefaultReelsConfigProvider instead.")]
    public class ReelsConfigProvider : DefaultReelsConfigProvider
    {
        public ReelsConfigProvider(IReelsOrderRule orderReelsRule = null) : base(orderReelsRule)
        {
        }

        /// <summary>
        /// The reelsModeType argument is ignored.
        /// </summary>
        public override int[] GetSpinModesFromConfig(BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig.ReelsModeType reelsModeType)
        {
            return GetDefaultSpinModes();
        }
    }

    public class DefaultReelsOrderRule : IReelsOrderRule
    {
        public virtual System.Collections.Generic.List<System.Collections.Generic.List<int>> Apply(System.Collections.Generic.List<System.Collections.Generic.List<int>> source)
        {
            return source;
        }
    }

    public class InvertedReelsOrderRule : DefaultReelsOrderRule
    {
        /// <summary>
        /// Transposes the table so that row i of the output holds element i of every input list.
        /// Example: [[1,2,3],[4,5,6]] becomes [[1,4],[2,5],[3,6]]. A new table is built and the
        /// source is left unchanged.
        /// </summary>
        public override System.Collections.Generic.List<System.Collections.Generic.List<int>> Apply(System.Collections.Generic.List<System.Collections.Generic.List<int>> source)
        {
            Verify(source);

            // Verify guarantees that every inner list is non-empty and as long as the first one,
            // so source[j][i] stays within range.
            int reelLength = source[0].Count;
            int reelsCount = source.Count;
            System.Collections.Generic.List<System.Collections.Generic.List<int>> outputData = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(reelLength);
            for (int i = 0; i < reelLength; i++)
            {
                outputData.Add(new System.Collections.Generic.List<int>(reelLength));
                for (int j = 0; j < reelsCount; j++)
                {
                    outputData[i].Add(source[j][i]);
                }
            }

            return outputData;
        }

        /// <summary>
        /// A null source, or any null or empty inner list, throws ArgumentNullException. Inner
        /// lists of different lengths throw ArgumentException.
        /// </summary>
        private static void Verify(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.IReadOnlyList<int>> source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source", "Source can not be null!");
            }

            int assertedReelLength = 0;
            for (int i = 0; i < source.Count; i++)
            {
                System.Collections.Generic.IReadOnlyList<int> reel = source[i];
                if (reel == null || reel.Count == 0)
                {
                    throw new System.ArgumentNullException("source", $"Source[{i}] can not be null or have 0 size!");
                }

                if (i == 0)
                {
                    assertedReelLength = reel.Count;
                }
                else if (assertedReelLength != reel.Count)
                {
                    throw new System.ArgumentException("All internal source collections must have same size");
                }
            }
        }
    }
}
