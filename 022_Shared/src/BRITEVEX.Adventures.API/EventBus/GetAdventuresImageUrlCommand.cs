/*
 * Parameters for requesting a machine icon URL: the machine id and a token the caller can use to
 * cancel the lookup.
 */
using System.Threading;
using EventBus.Base.Command;
using BRITEVEX.Adventures.API.Dto.ShortInfo;
using BRITEVEX.Adventures.API.EventBus.Responses;
using BRITEVEX.Adventures.API.Dto.FullInfo;

namespace BRITEVEX.Adventures.API.EventBus
{
    public class GetAdventuresMachineIconUrlCommandParams
    {
        public int MachineId;
        public CancellationToken Token;
    }
}
