namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubModelRepository : ISlotoClubDataModel, ISlotoClubMessageModel, ISlotoClubArenaModel
    {
        bool IsEmpty { get; }
    }
}
