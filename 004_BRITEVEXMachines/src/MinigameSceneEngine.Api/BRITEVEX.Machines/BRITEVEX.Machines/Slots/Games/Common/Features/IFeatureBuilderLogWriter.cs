/*
 * Writes log text tagged by feature id; data defaults to null.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IFeatureBuilderLogWriter
    {
        void WriteToLog(string featureId, string logText, object data = null);
    }
}
