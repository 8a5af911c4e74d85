/*
 * Pairs the bonus data with the parameters that identify which bonus game it belongs to.
 */
using BRITEVEX.EventBusExtensions.Params;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
    public class CasinoBonusBLViewDtoModel
    {
        public CasinoBonusBLDataModel casinoBonusData;
        public CasinoBonusGameParams identifier;
    }
}
