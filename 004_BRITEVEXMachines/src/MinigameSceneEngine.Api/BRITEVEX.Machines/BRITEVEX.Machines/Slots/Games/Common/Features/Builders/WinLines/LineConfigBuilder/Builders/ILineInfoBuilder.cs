/*
 * Produces a win-line configuration info; Build takes no input at all.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder.Builders
{
    public interface ILineInfoBuilder
    {
        LineConfigInfo Build();
    }
}
