/*
 * Supplies line config info from a blink duration and iteration count fixed at construction. Each
 * Build call returns a new LineConfigInfo made from the same two values.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder.Builders
{

    public class CustomLineConfigInfoBuilder : ILineInfoBuilder
    {
        private readonly int _blinkDuration;
        private readonly int _blinkIterations;

        public CustomLineConfigInfoBuilder(int blinkDuration, int blinkIterations)
        {
            _blinkDuration = blinkDuration;
            _blinkIterations = blinkIterations;
        }

        public LineConfigInfo Build()
        {
            return new LineConfigInfo(_blinkDuration, _blinkIterations);
        }
    }
}
