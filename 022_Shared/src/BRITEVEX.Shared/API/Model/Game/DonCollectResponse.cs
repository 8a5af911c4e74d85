/*
 * Reply to DON_COLLECT, holding only a balance value.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonCollectResponse
    {
        public double balance;
    }
}
