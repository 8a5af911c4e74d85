// ReSharper disable InconsistentNaming
#pragma warning disable 649
#pragma warning disable 169
namespace BRITEVEX.CasinoBonusBL.API.Model
{

    /// <summary>
    /// Received bonus data; CasinoBonusBLModel reads multiplier and chipsScale.size from it.
    /// </summary>
    public class CasinoBonusBLDtoModel
    {
        public ChipsScaleDtoModel chipsScale;
        public double multiplier;
    }
}
