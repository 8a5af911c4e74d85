/*
 * Receives the current and previous spin responses for analysis.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IAnalyzeResponse
    {
        void AnalyzeResponse(SpinResponseEx current, SpinResponseEx previous);
    }
}
