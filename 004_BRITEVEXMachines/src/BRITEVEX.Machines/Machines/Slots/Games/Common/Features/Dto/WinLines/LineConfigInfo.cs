namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines
{
    public class LineConfigInfo
    {
        public readonly int BlinkDuration;
        public readonly int BlinkIterations;

        public LineConfigInfo(int blinkDuration, int blinkIterations)
        {
            this.BlinkDuration = blinkDuration;
            this.BlinkIterations = blinkIterations;
        }
    }
}
