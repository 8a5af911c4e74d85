// ReSharper disable once CheckNamespace
namespace BRITEVEX.CasinoBonusBL.API.Model
{
    // ReSharper disable InconsistentNaming
#pragma warning disable 649

    public class ChipsScaleDtoModel
    {
        public int size = 77;
        public int[] additionalChips;
    }
#pragma warning restore 649
}
