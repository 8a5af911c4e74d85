/*
 * Groups a machine-type string, a games repository and optional update options into one parameter
 * object.
 */
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Command.UpdateMachines
{
    public class UpdateMachinesCommandParams
    {
        public string MachineType;
        public IGamesRepository GamesRepository;
        public UpdateMachinesParams AdditionalParameters;
    }
}
