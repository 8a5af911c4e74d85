/*
 * Request to open a bonus by its game guid, bundling the resource id, the appearing flag, bonus
 * info, rule configuration and chips data into one record.
 */
using BRITEVEX.Chips.Api.Model;
using BRITEVEX.CasinoBonusBL.Model.API;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
    public class CasinoBonusBLOpenByGuidDtoModel
    {
        public int resourceId;
        public string gameGuid;
        public bool showAppearing;
        public CasinoBonusBLBonusInfoModel casinoBonusBLBonusInfoModel;
        public CasinoBonusBLConfigModel casinoBonusBLConfigModel;
        public ChipsDtoModel chipsDtoModel;
    }
}
