/*
 * Groups chips data, bonus info and configuration into one read-only record. Empty holds three
 * nulls, so readers must check each part before using it.
 */
namespace BRITEVEX.CasinoBonusBL.API.Model
{
    using BRITEVEX.CasinoBonusBL.Model.API;
    using BRITEVEX.Chips.Api.Model;

    public class CasinoBonusBLDataModel
    {
        /// <summary>
        /// Its fields are null, not empty objects, so compare against this shared instance to
        /// detect absent data.
        /// </summary>
        public static readonly CasinoBonusBLDataModel Empty = new CasinoBonusBLDataModel(null,null,null);
        public readonly ChipsDtoModel _chipsDtoModel;
        public readonly CasinoBonusBLInfoModel _casinoBonusBlInfoModel;
        public readonly CasinoBonusBLConfigModel _casinoBonusBlConfigModel;

        public CasinoBonusBLDataModel(ChipsDtoModel chipsDtoModel,
            CasinoBonusBLInfoModel casinoBonusBLInfoModel,
            CasinoBonusBLConfigModel casinoBonusBlConfigModel)
        {
            _chipsDtoModel = chipsDtoModel;
            _casinoBonusBlInfoModel = casinoBonusBLInfoModel;
            _casinoBonusBlConfigModel = casinoBonusBlConfigModel;
        }
    }
}
