// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
// ReSharper disable InconsistentNaming
#pragma warning disable 649

    public class CasinoBonusBLItemResultDtoModel
    {
        public string id;
        public string type;
        public double coins;
    }
}

#pragma warning restore 649
