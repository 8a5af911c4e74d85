/*
 * Adds one spin result to the session stats.
 */
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public interface ISessionStatsStorageMutator {
        void AddSpinResult(SpinResultModel spinResult);
    }
}
