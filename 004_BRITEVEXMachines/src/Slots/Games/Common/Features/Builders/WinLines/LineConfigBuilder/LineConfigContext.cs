/*
 * Carries two read-only flags, IsFreeSpin and IsIconBatch, set once by the constructor and not
 * changeable afterwards.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder
{
    public class LineConfigContext
    {
        public readonly bool IsFreeSpin;
        public readonly bool IsIconBatch;

        public LineConfigContext(bool isFreeSpin, bool isIconBatch)
        {
            this.IsFreeSpin = isFreeSpin;
            this.IsIconBatch = isIconBatch;
        }
    }
}
