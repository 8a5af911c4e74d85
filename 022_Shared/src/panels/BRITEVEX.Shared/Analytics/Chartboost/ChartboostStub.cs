/*
 * An empty IChartboost implementation with no members of its own.
 */
using Evtero.Ext;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.Analytics
{
    public class ChartboostStub : IChartboost
    {
    }
}
