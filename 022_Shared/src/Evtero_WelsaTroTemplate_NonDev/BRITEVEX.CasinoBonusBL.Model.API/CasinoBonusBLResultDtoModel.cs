// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
#pragma warning disable 649
// ReSharper disable InconsistentNaming

    public class CasinoBonusBLResultDtoModel
    {
        public CasinoBonusBLItemResultDtoModel[] result;
        public int[] dices;
        public double accumulatedWin;
    }
}
