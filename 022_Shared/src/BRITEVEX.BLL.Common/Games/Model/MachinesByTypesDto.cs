namespace BRITEVEX.Games.API.Model
{
    // ReSharper disable once InconsistentNaming
    public class MachinesByTypesDto
    {
        public MachineDto[] lobby;
        public MachineDto[] classic;
    }
}
