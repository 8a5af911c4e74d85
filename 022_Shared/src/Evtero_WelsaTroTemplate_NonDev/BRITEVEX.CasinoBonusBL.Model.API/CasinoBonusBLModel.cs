/*
 * Keeps two bonus states: a committed one and a pending one. SetCasinoBonusData starts both from
 * the same data, SetChipsValue and SetMultiplier change only the pending state, and SyncData
 * commits it. Readers always get clones, so changes made outside never reach the stored states.
 */
namespace BRITEVEX.CasinoBonusBL.Model.API
{
    using BRITEVEX.CasinoBonusBL.API.Model;

    public class CasinoBonusBLModel
    {
        private CasinoBonusBLInfoModel _allCasinoBonus;
        private CasinoBonusBLInfoModel _newCasinoBonus;

        public CasinoBonusBLInfoModel CasinoBonus => _allCasinoBonus.Clone();

        public CasinoBonusBLInfoModel NewCasinoBonus => _newCasinoBonus.Clone();

        public void SetCasinoBonusData(CasinoBonusBLDtoModel data)
        {
            var currentModel = new CasinoBonusBLInfoModel();
            currentModel.Multiplier = data.multiplier;
            // chipsScale must be non-null, or this line throws.
            currentModel.Size = data.chipsScale.size;
            _allCasinoBonus = currentModel;
            _newCasinoBonus = currentModel.Clone();
        }

        public void SyncData()
        {
            _allCasinoBonus = _newCasinoBonus.Clone();
        }

        public void SetChipsValue(double dataChipsValue)
        {
            _newCasinoBonus.ChipsValue = dataChipsValue;
        }

        public void SetMultiplier(double dataMultiplier)
        {
            _newCasinoBonus.Multiplier = dataMultiplier;
        }
    }
}
