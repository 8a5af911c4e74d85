/*
 * Respin state of a response as counters and before-and-after flags, plus the mode id of the
 * previous respin.
 */
namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface IRespinModel
    {
        int RespinLeft { get; }

        int TotalRespinAmount { get; }
        
        int RespinPassed { get; }

        bool NextSpinWillBeFirstRespin { get; }

        bool WasLastRespin { get; }

        bool WasRespin { get; }
        bool NextSpinWillBeRespin { get; }
        bool IsRespinFinished { get; }
        int PreviousRespinModeId { get; }
        
    }
}
