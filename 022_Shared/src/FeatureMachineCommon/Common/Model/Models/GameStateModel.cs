namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing the general game state of feature machine.
    /// </summary>
    public class GameStateModel
    {
        public readonly MachineModel Machine;
        public readonly UserModel User;

        public GameStateModel(MachineModel machineModel, UserModel user)
        {
            Machine = machineModel;
            User = user;
        }
    }
}
