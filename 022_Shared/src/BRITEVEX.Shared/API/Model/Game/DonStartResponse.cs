namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class DonStartResponse
    {
        public DonObject don_object;
    }
}
