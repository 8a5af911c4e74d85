/*
 * Struct holding a jackpot token id string, which is null in a default instance.
 */
namespace BRITEVEX.GameNRE.Model
{
    public struct NreJackpot
    {
        public string tokenId;
    }
}
