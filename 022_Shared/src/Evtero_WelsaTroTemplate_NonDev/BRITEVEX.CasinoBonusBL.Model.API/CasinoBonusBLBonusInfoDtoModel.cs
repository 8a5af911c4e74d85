// ReSharper disable InconsistentNaming
#pragma warning disable 649 // Variable is never assigned to, and will always have its default value

namespace BRITEVEX.CasinoBonusBL.API.Model
{
    /// <summary>
    /// Received bonus info with lower-case fields; CasinoBonusBLBonusInfoModel copies every field
    /// except rules.
    /// </summary>
    public class CasinoBonusBLBonusInfoDtoModel
    {
        public string guid;
        public string featureId;
        public double chipsValue;
        public string gameType;
        public int chipsAmount;
        public double accumulatedWin;
        /// <summary>
        /// Defaults to an empty array, not null.
        /// </summary>
        public CasinoBonusBLItemRuleDtoModel[] rules = new CasinoBonusBLItemRuleDtoModel[0];
    }
}
