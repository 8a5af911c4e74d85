/*
 * Supplies line config info from the spin config, reading its BlinkDuration and BlinkIterations
 * each time Build is called rather than at construction.
 */
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder.Builders
{

    public class DefaultLineConfigInfoBuilder : ILineInfoBuilder
    {

        private readonly ISpinConfig _spinConfig;

        public DefaultLineConfigInfoBuilder(ISpinConfig spinConfig)
        {
            _spinConfig = spinConfig;
        }

        public LineConfigInfo Build()
        {
            return new LineConfigInfo(_spinConfig.BlinkDuration, _spinConfig.BlinkIterations);
        }
    }
}
