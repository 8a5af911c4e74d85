/*
 * Reply that wraps a single DonObject under don_object.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonStartResponse
    {
        public DonObject don_object;
    }
}
