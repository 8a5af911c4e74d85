/*
 * Struct holding one jackpot field; assigning the struct copies that field.
 */
namespace BRITEVEX.GameNRE.Model
{
    public struct NreFeaturesInfo
    {
        public NreJackpot jackpot;
    }
}
