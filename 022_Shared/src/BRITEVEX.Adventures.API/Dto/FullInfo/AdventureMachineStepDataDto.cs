/*
 * Data for a machine step, holding only the machine id.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class AdventureMachineStepDataDto
    {
        public int machineId;
    }
}

#pragma warning restore 1591
