// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
    /// <summary>
    /// Received rule entry: an item id, its type, and winChips.
    /// </summary>
    public class CasinoBonusBLItemRuleDtoModel
    {
        public string id;
        public string type;
        public double winChips;
    }
}
