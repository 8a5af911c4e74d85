/*
 * Copies a received bonus info record into PascalCase fields. accumulatedWin is stored twice, in
 * the public field and in the private CoinsWon, while DicesCount and the rules are left untouched.
 */
namespace BRITEVEX.CasinoBonusBL.Model.API
{
    using Model;
    using BRITEVEX.CasinoBonusBL.API.Model;

    public class CasinoBonusBLBonusInfoModel
    {
        public int ChipsAmount;
        public double AccumulatedWin;
        public double ChipsValue;
        public string GameType;
        public string Guid;
        public int DicesCount;
        private double CoinsWon;
        private string FeatureId;

        /// <summary>
        /// Each call overwrites the fields, and a null argument throws.
        /// </summary>
        public void SetCasinoBonusInfo(CasinoBonusBLBonusInfoDtoModel data)
        {
            ChipsAmount = data.chipsAmount;
            AccumulatedWin = data.accumulatedWin;
            ChipsValue = data.chipsValue;
            CoinsWon = data.accumulatedWin;
            Guid = data.guid;
            GameType = data.gameType;
            FeatureId = data.featureId;
        }
    }
}
