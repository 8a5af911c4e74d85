/*
 * Runs recovery logic after a machine error.
 */
namespace BRITEVEX.FeatureMachineCommon.ErrorHandling {
    public interface IMachineErrorInteractor {
        void RunRecoveryLogic();
    }
}
