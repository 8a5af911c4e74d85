/*
 * Copies one received item result (id, type and coins) into PascalCase fields;
 * CasinoBonusBLResultModel calls this once per entry.
 */
using System;
using BRITEVEX.CasinoBonusBL.API.Model;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.Model.API
{
    public class CasinoBonusBLItemResultModel
    {
        public string Id;
        public string Type;
        public double Coins;

        public void SetCasinoBonusData(CasinoBonusBLItemResultDtoModel data)
        {
            Id = data.id;
            Type = data.type;
            Coins = data.coins;
        }
    }
}
