// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.Model.API
{
    /// <summary>
    /// Mutable bonus state; Clone copies each field so CasinoBonusBLModel can hand out snapshots
    /// without exposing its own instances.
    /// </summary>
    public class CasinoBonusBLInfoModel
    {
        public double ChipsValue;
        public double Multiplier;
        public int Size = 77;

        public CasinoBonusBLInfoModel Clone()
        {
            return new CasinoBonusBLInfoModel
            {
                ChipsValue = ChipsValue,
                Multiplier = Multiplier,
                Size = Size
            };
        }
    }
}
