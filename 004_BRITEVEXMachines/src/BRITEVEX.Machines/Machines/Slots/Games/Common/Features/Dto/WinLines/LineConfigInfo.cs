/*
 * Holds how long and how many times a win line blinks. A float duration is rounded to an int.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines
{
    public class LineConfigInfo
    {
        public readonly int BlinkDuration;
        public readonly int BlinkIterations;

        /// <summary>
        /// Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public LineConfigInfo(float blinkDuration, int blinkIterations) : this((int)System.Math.Round(blinkDuration), blinkIterations)
        {
        }

        public LineConfigInfo(int blinkDuration, int blinkIterations)
        {
            this.BlinkDuration = blinkDuration;
            this.BlinkIterations = blinkIterations;
        }
    }
}
